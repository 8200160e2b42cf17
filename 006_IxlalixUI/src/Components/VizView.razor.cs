/*
 * Backs a Syncfusion grid of visualization objects, built on SfGridCommon. When parameters are set
 * after initialization, it refreshes the view first and then rebuilds the dropdown option lists
 * from one shared dataset. It also tracks which rows are expanded, keyed by string, and totals
 * calculation time over the rows currently shown.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Model;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.Shared.Resources;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using VizObject = Ixlalix.Shared.ViewModels.VizObjectViewModel;

namespace Ixlalix.UI.Components;

public partial class VizView : SfGridCommon<VizObjectViewModel>
{
    private bool offlineAnalysis;

    [CascadingParameter(Name = "OfflineAnalysis")]
    public bool OfflineAnalysis
    {
        get => offlineAnalysis;
        set => offlineAnalysis = value;
    }

    private List<DropdownItem>? itemDef;
    private List<DropdownItem>? itemTypes;
    private List<DropdownItem>? itemBooleans;
    private List<DropdownItem>? itemVisibility;
    private List<DropdownItem>? itemStates;
    private SfDropDownList<string, DropdownItem>? ColumnInfo;
    private SfDropDownList<string, DropdownItem>? VisibilityColumn;
    private SfDropDownList<string, DropdownItem>? UnfulfilledColumn;
    private SfDropDownList<string, DropdownItem>? StateColumn;
    private GridFlagColumn? DefColumn;
    /// <summary>
    /// Zero means no visualization is selected; the parameterless VizIdChanged resets to it.
    /// </summary>
    private int VizId = 0;
    private void VizIdChanged(int arg) => VizId = arg;
    private void VizIdChanged() => VizId = 0;

    /// <summary>
    /// Row keys are strings, so the int overload's ToString makes id 5 and key "5" share one
    /// expansion state.
    /// </summary>
    HashSet<string> expandedVisualizations = [];
    private void OnRowExpandCollapseToggled(string arg)
    {
        if(expandedVisualizations.Contains(arg)) expandedVisualizations.Remove(arg);
        else expandedVisualizations.Add(arg);
    }

    private bool IsVizExpanded(string arg) => expandedVisualizations.Contains(arg);
    private void OnRowExpandCollapseToggled(int arg) => OnRowExpandCollapseToggled(arg.ToString());
    protected override async Task OnParametersSetAsync()
    {
        // Skipped before initialization, so the first render does not refresh or rebuild the
        // dropdowns here.
        if (IsInitialized)
        {
            await UpdateView(true);
            await InitDropdownsAsync();
        }
    }

    protected override async Task InitDropdownsAsync()
    {
        // One dataset is fetched and reused by every list except the Boolean one.
        var dataset = await GetDropdownSource();
        itemDef = DropdownListFactory.GetFlagDropdownList("Def", dataset);
        itemTypes = DropdownListFactory.GetDropdownList(nameof(VizObject.Type), dataset);
        // Built from the fixed strings "True" and "False", not from the dataset.
        itemBooleans = DropdownListFactory.GetDropdownList("Boolean", new[] { bool.TrueString, bool.FalseString });
        itemVisibility = DropdownListFactory.GetDropdownList(nameof(VizObject.ItemVisibility), dataset);
        itemStates = DropdownListFactory.GetDropdownList(nameof(VizObject.StateName), dataset);
    }

    /// <summary>
    /// Recomputed on each read; null rows and rows with CalcTime of zero or less are skipped, so
    /// times 2, 0 and 3.5 give 5.5.
    /// </summary>
    private double TotalTime => DataGrid.CurrentViewData.Cast<VizObjectViewModel>().Where(x => x != null && x.CalcTime > 0).Sum(x => x.CalcTime);
}
