/*
 * Keeps references to the used-list dropdown and the flag column, and builds the flag dropdown's
 * items from the dropdown source that is fetched asynchronously.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Ixlalix.UI.Components.DropdownItems;

namespace Ixlalix.UI.Components;

public partial class FieldsView : SfGridCommon<FieldViewModel>
{
    private SfDropDownList<string, DropdownItem> _gbUsedList;
    private List<DropdownItem> _gbUsedListItems;
    private GridFlagColumn _gbFlag;
    protected override async Task InitDropdownsAsync()
    {
        // The await has to finish before the list is built, so _gbUsedListItems stays null until
        // this method completes and the flag column gets null in the meantime.
        var items = await GetDropdownSource();
        _gbUsedListItems = DropdownListFactory.GetFlagDropdownList(MetaPropertyResources.General_Flag, items);
    }
}
