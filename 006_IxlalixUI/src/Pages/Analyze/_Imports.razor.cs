/*
 * Gives the _Imports component in this folder AnalysisLayout as its layout.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.UI.Shared;

namespace Ixlalix.UI.Pages.Analyze;

[Layout(typeof(AnalysisLayout))]
public partial class _Imports
{
    protected void Execute()
    {
    }
}
