/*
 * Builds the grid filter and edit-template drop-downs of several views through one helper, so each
 * list is an SfDropDownList over DropdownItem with the same placeholder. Each caller supplies
 * three things: the item list, mostly looked up by column key through the owning view's
 * GetDropdownList, the child content the view builds, and sometimes a callback that keeps the
 * rendered list instance on the view.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Components.DropdownItems;
using Syncfusion.Blazor.DropDowns;

// The grid cell and filter templates of the views: a filter is a drop-down list of the column's
// values whose content (events, field settings) each view builds itself.
namespace Ixlalix.UI.Components
{
    internal static class FilterDropdown
    {
        /// <summary>
        /// Emits one drop-down component into the builder; capture is optional and, when given,
        /// receives the component instance once it exists.
        /// </summary>
        public static void Render(RenderTreeBuilder builder, IEnumerable<DropdownItem> items, RenderFragment content, Action<object> capture = null)
        {
            // Sequence numbers 0 to 4 are fixed literals, which render tree diffing needs in order
            // to match parameters between renders.
            builder.OpenComponent<SfDropDownList<string, DropdownItem>>(0);
            // Text shown while nothing is selected, so an unfiltered column reads All.
            builder.AddComponentParameter(1, "Placeholder", "All");
            builder.AddComponentParameter(2, "DataSource", items);
            builder.AddComponentParameter(3, "ChildContent", content);
            // The reference capture is emitted only when a callback exists; leaving out sequence 4
            // in that case is allowed because sequence numbers only need to stay stable for each
            // position.
            if (capture != null)
            {
                builder.AddComponentReferenceCapture(4, capture);
            }
            builder.CloseComponent();
        }
    }

    public partial class ActionsView
    {
        private sealed partial class ColumnRenderState
        {
            public void RenderTypeCell(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, Owner.GetDropdownList("Type"), Owner.RenderTypeDropdownContent);
        }
    }

    public partial class FieldsView
    {
        private sealed partial class ColumnRenderState
        {
            /// <summary>
            /// Passes a stored list rather than a keyed lookup, and casts the captured instance
            /// back to the drop-down type so the view can later reach the list through _gbUsedList.
            /// </summary>
            public void BuildEditTemplate(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, Owner._gbUsedListItems, Owner.BuildUsedDropdownContent, value => Owner._gbUsedList = (SfDropDownList<string, DropdownItem>)value);
        }
    }

    public partial class SheetsView
    {
        private sealed partial class ColumnRenderState
        {
            /// <summary>
            /// Hands over the published items and the view's own capture method, so this filter's
            /// instance is kept as well.
            /// </summary>
            public void RenderFilterTemplate(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, owner!.publishedDropdownItems, owner.BuildPublishedDropdownContent, owner.CapturePublishedDropdown);
        }

        private sealed partial class PublishedDropdownState
        {
            public void RenderFilterTemplate(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, owner!.GetDropdownList("ItemVisibility"), owner.BuildVisibilityDropdownContent);
        }

        private sealed partial class StateDropdownState
        {
            public void RenderFilterTemplate(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, owner!.GetDropdownList("StateName"), owner.BuildStateDropdownContent);
        }
    }

    public partial class ExpressionsView
    {
        private sealed partial class LocationCellState
        {
            public void BuildFilter(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, Owner.GetDropdownList("MetaLocation"), Owner.LocationFilterDropdownSettings);
        }

        private sealed partial class MasterMeasureCellState
        {
            public void BuildFilter(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, Owner.GetDropdownList("InMasterLibrary"), Owner.MasterMeasureFilterDropdownSettings);
        }

        private sealed partial class ItemVisibilityCellState
        {
            public void BuildFilter(RenderTreeBuilder builder) =>
                FilterDropdown.Render(builder, Owner.GetDropdownList("ItemVisibility"), Owner.ItemVisibilityFilterDropdownSettings);
        }
    }

    public partial class DimensionsView
    {
        private void RenderTypeFilter(RenderTreeBuilder builder, object context) =>
            FilterDropdown.Render(builder, GetDropdownList("DimensionType"), TypeFilterOptions);

        /// <summary>
        /// This filter and the next two share EqualsFilterOptions as content; only the type filter
        /// uses TypeFilterOptions.
        /// </summary>
        private void RenderMasterFilter(RenderTreeBuilder builder, object context) =>
            FilterDropdown.Render(builder, GetDropdownList("IsMasterDimension"), EqualsFilterOptions);

        private void RenderVisibilityFilter(RenderTreeBuilder builder, object context) =>
            FilterDropdown.Render(builder, GetDropdownList("ItemVisibility"), EqualsFilterOptions);

        private void RenderGroupingFilter(RenderTreeBuilder builder, object context) =>
            FilterDropdown.Render(builder, GetDropdownList("Grouping"), EqualsFilterOptions);
    }
}
