/*
 * Specializes SfGridCommon for KeyViewModel items and takes the enclosing PageAnalysis from a
 * cascade.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Pages.Analyze;

namespace Ixlalix.UI.Components
{
    public partial class KeysView : SfGridCommon<KeyViewModel>
    {
        /// <summary>
        /// Blazor assigns this from an ancestor cascading value of type PageAnalysis; without one
        /// it stays null.
        /// </summary>
        [CascadingParameter] public PageAnalysis PageAnalysis { get; set; }
    }
}
