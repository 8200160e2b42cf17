/*
 * Supplies dropdown data for a grid of bookmark rows: the init hook builds the flag and published
 * lists from one fetched source, and the clear hook resets the flag column.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components
{
    public partial class BookmarksView : SfGridCommon<BookmarkViewModel>
    {
        private List<DropdownItems.DropdownItem>? _flagSource;
        private DropdownItems.GridFlagColumn? _gridFlagColumn;
        private List<DropdownItems.DropdownItem>? _publishedSource;
        private SfDropDownList<string, DropdownItems.DropdownItem>? _publishedSourceDropdown;

        protected override async Task InitDropdownsAsync()
        {
            var source = await GetDropdownSource();
            _flagSource = DropdownItems.DropdownListFactory.GetFlagDropdownList("Flag", source);
            // Published values become strings and are deduplicated, so rows with true, false, true
            // yield two entries.
            _publishedSource = DropdownItems.DropdownListFactory.GetDropdownList(nameof(BookmarkViewModel.Published), source.Select(item => item.Published.ToString()).Distinct());
        }

        protected override Task ClearDropdownsAsync()
        {
            // While the flag column is unset, the null-conditional call makes this a no-op.
            _gridFlagColumn?.Clear();

            return Task.CompletedTask;
        }
    }
}
