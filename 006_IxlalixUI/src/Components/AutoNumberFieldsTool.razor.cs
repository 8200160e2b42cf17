/*
 * Loads the fields whose flag list includes the Assigned flag from the analysis service and shows
 * them in a Syncfusion grid with checkbox selection. The grid's select and deselect events keep
 * each row's IsChecked flag in sync, and the "Drop Fields" script text is rebuilt from those flags
 * after every change so it can be copied to the clipboard. ReloadFields clears the session cache,
 * fetches the list again and resets the script and status.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Ixlalix.Shared.Model.Extended;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public partial class AutoNumberFieldsTool : ComponentBase
{
    [Parameter] public string CollectorId { get; set; }
    
    [Inject] private SessionState SessionState { get; set; } = null!;
    [Inject] private IAnalysisService AnalysisService { get; set; } = null!;
    [Inject] private IJSRuntime JsRuntime { get; set; } = null!;

    private SfGrid<DropFieldsView> _grid;
    private IEnumerable<DropFieldsView> DropFieldsViewModels;
    
    protected override async Task OnInitializedAsync()
    {
        DropFieldsViewModels = await GetFieldsView();
    }

    private async Task<IEnumerable<DropFieldsView>> GetFieldsView()
    {
        // A field qualifies when any trimmed, non-empty comma-separated entry matches the flag
        // name exactly. For example, "Hidden, Assigned" matches, but "Assigned2" does not.
        string[] targetFlags = [AnalysisFlagType.Assigned.ToString()];
        var flags = await AnalysisService.GetViewAsync<FieldViewModel>(CollectorId);
        
        return flags.Where(item => item.FlagList.Split(',', 
                StringSplitOptions.RemoveEmptyEntries | 
                StringSplitOptions.TrimEntries).Intersect(targetFlags).Any())
            .Select(item => new DropFieldsView
            {
                Field = item.Name, 
                Bytes = item.ByteSize, 
                IsChecked = false
            }).ToList();
    }

    /// <summary>
    /// Message shown after copying; it is cleared by a new selection or a reload.
    /// </summary>
    string status = string.Empty;

    private string CreateFixedDropExpression()
    {
        var target = DropFieldsViewModels.Where(x => x.IsChecked);
        // With no checked rows the script is empty rather than a bare "Drop Fields".
        if (target.Count() == 0) { return string.Empty; }
        var fieldList = string.Join(", ", target.Select(x => $"[{x.Field}]"));
        // For example, checked fields A (10 bytes) and B (20 bytes) give "Drop Fields [A], [B]; //
        // Total 30 bytes drop".
        return $"Drop Fields " + fieldList + $"; // Total {target.Sum(x => x.Bytes)} bytes drop";
    }

    private async Task ReloadFields()
    {
        SessionState.ClearCache();
        DropFieldsViewModels = await GetFieldsView();
        dropScript = string.Empty;
        status = string.Empty;
        // The grid is refreshed because the data source was replaced with fresh, all-unchecked
        // items.
        await _grid.Refresh();
        StateHasChanged();
    }

    string dropScript = string.Empty;
    
    // Copy action.
    async Task CopyToClipboard()
    {
        await JsRuntime.InvokeVoidAsync("navigator.clipboard.writeText", dropScript);
        status = "Copied to clipboard!";
    }

    /// <summary>
    /// A header checkbox click marks every loaded field, not only the clicked row.
    /// </summary>
    private async void gridRowSelected(RowSelectEventArgs<DropFieldsView> args)
    {
        args.Data.IsChecked = true;
        if (args.IsHeaderCheckboxClicked)
        {
            foreach(var item in DropFieldsViewModels)
            {
                item.IsChecked = true;
            }
        }
        dropScript = CreateFixedDropExpression();
        status = string.Empty;
        StateHasChanged();
    }

    private async void gridRowDeselected(RowDeselectEventArgs<DropFieldsView> args)
    {
        // Deselections that the user did not trigger are cancelled, so the rows stay selected and
        // their flags stay set.
        if(!args.IsInteracted)
        {
            args.Cancel = true;
            return;
        }
            
        args.Data.IsChecked = false;
        if (args.IsHeaderCheckboxClicked)
        {
            foreach (var item in DropFieldsViewModels)
            {
                item.IsChecked = false;
            }
        }
        dropScript = CreateFixedDropExpression();
        StateHasChanged();
    }

    /// <summary>
    /// Maps each checked item to its grid row through Field as the primary key, then selects those
    /// rows in a single call.
    /// </summary>
    private async Task HandleValueChange()
    {
        var listclick = new List<int>();
        // DropFieldsViewModels is the datasource.
        foreach (var item in DropFieldsViewModels.Where(x => x.IsChecked))
        {
            // GetRowIndexByPrimaryKeyAsync is the syncfusion method to get the row index by primary key.
            listclick.Add(await _grid.GetRowIndexByPrimaryKeyAsync(item.Field, false));  
            } 
        // SelectRowsAsync is the syncfusion method to select the rows.
        await _grid.SelectRowsAsync(listclick.ToArray());  
    }
    
    private class DropFieldsView
    {
        public string Field { get; set; }
        public long Bytes { get; set; }
        public bool IsChecked { get; set; }
    }
}
