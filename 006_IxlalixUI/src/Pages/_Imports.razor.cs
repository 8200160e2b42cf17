/*
 * Holds the admin layout attribute and an empty Execute method.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.UI.Shared;

namespace Ixlalix.UI.Pages
{
    [Layout(typeof(AdminLayout))]
    public class _Imports
    {
        protected void Execute()
        {
        }
    }
}
