/*
 * Extends the shared grid for table view models with a flag dropdown and a context-menu item that
 * opens a sample-statement dialog for the clicked row. Every other menu item falls through to the
 * base handler.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;

using Ixlalix.UI.Components.DropdownItems;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations.Internal;
using Syncfusion.Blazor.Popups;

using Sf = Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public partial class TablesView : SfGridCommon<TableViewModel>
{
    /// <summary>
    /// Holds the clicked row's name. It is assigned before the dialog is shown.
    /// </summary>
    private string _tableName;
    private SfDialog _sampleTableStatementSfDialog;
    private List<DropdownItem> _flagDropdownItems;

    private const string SampleTableStatementContextMenuId = "SampleTableStatement";

    protected override async Task InitDropdownsAsync()
    {
        var source = await GetDropdownSource();
        // The flag list is built from the awaited source together with a resource label.
        _flagDropdownItems = DropdownListFactory.GetFlagDropdownList(MetaPropertyResources.Table_HasLabel, source);
    }

    public override async void OnContextMenuClick(ContextMenuClickEventArgs<TableViewModel> args)
    {
        if (args.Item.Id == SampleTableStatementContextMenuId)
        {
            try
            {
                _tableName = args.RowInfo.RowData.Name;
                await _sampleTableStatementSfDialog.ShowAsync();
            }
            catch
            {
            }
            // Returning here keeps the base handler from also handling this item.
            return;
        }

        base.OnContextMenuClick(args);
    }
}
