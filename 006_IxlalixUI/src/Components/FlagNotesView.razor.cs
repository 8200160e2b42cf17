/*
 * Loads the collector's flags through the analysis service and turns each flag's status notes into
 * one row per note. It then shows those rows newest first in a sortable, groupable grid under a
 * filter bar. UpdateView fetches the flags, replaces Meta with the flattened rows, re-renders, and
 * then refreshes the grid once it has been captured. The render method binds that same Meta list
 * as the grid's data source, so Meta is the state the two share. Until the component reports
 * initialization and Meta is set, only a loading message is drawn. Grid events, the context menu,
 * the toolbar and filter clearing go to inherited members.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

/// <summary>
/// Timeline / log view showing all flag status change history across all flags in an analysis.
/// </summary>
public class FlagNotesView : SfGridCommon<FlagNotesView.FlagNoteRow>
{
    /// <summary>
    /// One grid row per status note: the note's own time, user, change and text, plus copies of its
    /// parent flag's fields, so each row can be sorted, grouped and filtered without looking up the
    /// flag.
    /// </summary>
    public class FlagNoteRow : MetaBaseViewModel
    {
        public DateTime Timestamp { get; set; }
        public string Username { get; set; }
        public string StatusChange { get; set; }
        public string Note { get; set; }
        public string Category { get; set; }
        public string FlagLabel { get; set; }
        public string TypeKey { get; set; }
        public string RefMetaName { get; set; }
        public string RefMetaLocation { get; set; }
        /// <summary>
        /// Id of the parent flag, so every row that came from the same flag carries the same value
        /// here and the same MetaId.
        /// </summary>
        public int FlagId { get; set; }
    }

    [Inject]
    IAnalysisService AnalysisService { get; set; }

    /// <summary>
    /// Rebuilds the whole row list from the service on every call instead of merging into the old
    /// one, so notes that vanished server-side also vanish here.
    /// </summary>
    public override async Task UpdateView(bool filter = true)
    {
        // Materialised into a list so FlattenFlags can take a List and enumerate the service
        // result just once.
        var flags = (await AnalysisService.GetViewAsync<AnalysisFlagViewModel>(CollectorId)).ToList();
        Meta = FlattenFlags(flags);
        // The re-render comes first so the grid receives the new Meta as its DataSource. Refresh
        // then runs only if the render has already captured DataGrid; before the grid exists, the
        // re-render alone draws it.
        StateHasChanged();
        if (DataGrid != null)
            await DataGrid.Refresh();
    }

    /// <summary>
    /// Flattens flags into note rows, newest first. A null flags list gives an empty list through
    /// the trailing ?? []. Flags whose StatusNotes is null or empty add nothing. Example: flag A
    /// with notes at 10:00 and 12:00 and flag B with one at 11:00 give three rows ordered 12:00
    /// (A), 11:00 (B), 10:00 (A).
    /// </summary>
    private static List<FlagNoteRow> FlattenFlags(List<AnalysisFlagViewModel> flags)
    {
        return flags?
            .Where(f => f.StatusNotes is { Count: > 0 })
            .SelectMany(f => f.StatusNotes.Select(n => new FlagNoteRow
            {
                MetaId = f.MetaId,
                Timestamp = n.Timestamp,
                Username = n.Username,
                StatusChange = n.StatusChange,
                Note = n.Note,
                Category = f.Category.ToString(),
                FlagLabel = f.Label,
                TypeKey = f.TypeKey,
                RefMetaName = f.RefMetaName,
                RefMetaLocation = f.RefMetaLocation,
                FlagId = f.Id
            }))
            .OrderByDescending(r => r.Timestamp)
            .ToList() ?? [];
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Meta stays null until the first UpdateView assigns it, so this branch covers the first
        // load.
        if (!IsInitialized || Meta == null)
        {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
            return;
        }

        __builder.OpenComponent<FilterBar>(1);
        __builder.AddComponentParameter(2, "ClearAction", (Func<Task>)ClearFilters);
        // The layer-removed callback is created against this component so the event triggers its
        // re-render after RefreshData.
        __builder.AddComponentParameter(3, "OnLayerRemoved", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, RefreshData));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "grid-container");
        __builder.AddAttribute(7, "tabindex", -1);
        // The grid is inside a focusable container that tabindex -1 keeps out of the tab order.
        __builder.OpenComponent<SfGrid<FlagNotesView.FlagNoteRow>>(8);
        __builder.AddComponentParameter(9, "ID", "grid");
        // The same list instance that UpdateView replaces; a new assignment reaches the grid on
        // the next render.
        __builder.AddComponentParameter(10, "DataSource", Meta);
        __builder.AddComponentParameter(11, "Height", "100%");
        __builder.AddComponentParameter(12, "AllowSelection", true);
        __builder.AddComponentParameter(13, "AllowSorting", true);
        __builder.AddComponentParameter(14, "AllowGrouping", true);
        // Virtual scrolling renders only the visible rows, which keeps long note histories
        // responsive.
        __builder.AddComponentParameter(15, "AllowVirtualScrolling", true);
        __builder.AddComponentParameter(16, "AllowReordering", true);
        __builder.AddComponentParameter(17, "AllowResizing", true);
        __builder.AddComponentParameter(18, "AllowMultiSorting", true);
        __builder.AddComponentParameter(19, "EnableContextMenu", true);
        __builder.AddComponentParameter(20, "ShowColumnChooser", false);
        __builder.AddComponentParameter(21, "EnableHover", true);
        __builder.AddComponentParameter(22, "ContextMenuItems", GridContextMenuItems);
        __builder.AddComponentParameter(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<GridSelectionSettings>(24);
            __builder2.AddComponentParameter(25, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(26, "\r\n    ");
            __builder2.OpenComponent<GridEvents<FlagNotesView.FlagNoteRow>>(27);
            // Context-menu clicks, grid load and action begin/complete are all routed to handlers
            // inherited from the base grid component, with this component as the event receiver so
            // it re-renders after each one.
            __builder2.AddComponentParameter(28, "ContextMenuItemClicked", (Microsoft.AspNetCore.Components.EventCallback<ContextMenuClickEventArgs<FlagNotesView.FlagNoteRow>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ContextMenuClickEventArgs<FlagNotesView.FlagNoteRow>>((object)this, OnContextMenuClick));
            __builder2.AddComponentParameter(29, "OnLoad", (Microsoft.AspNetCore.Components.EventCallback<object>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, GridOnLoad));
            __builder2.AddComponentParameter(30, "ActionComplete", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FlagNotesView.FlagNoteRow>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ActionEventArgs<FlagNotesView.FlagNoteRow>>((object)this, ActionCompletedHandler));
            __builder2.AddComponentParameter(31, "ActionBegin", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FlagNotesView.FlagNoteRow>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ActionEventArgs<FlagNotesView.FlagNoteRow>>((object)this, ActionBeginHandler));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(32, "\r\n    ");
            __builder2.OpenComponent<GridSortSettings>(33);
            __builder2.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<GridSortColumns>(35);
                __builder3.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The initial sort on Timestamp descending matches the order FlattenFlags
                    // already produces, so the first view and the grid's sort indicator agree.
                    __builder4.OpenComponent<GridSortColumn>(37);
                    __builder4.AddComponentParameter(38, "Field", "Timestamp");
                    __builder4.AddComponentParameter(39, "Direction", Syncfusion.Blazor.Grids.SortDirection.Descending);
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(40, "\r\n    ");
            __builder2.OpenComponent<GridPageSettings>(41);
            // Page size comes from the base component and the selectable sizes from the shared
            // view globals.
            __builder2.AddComponentParameter(42, "PageSize", PageSize);
            __builder2.AddComponentParameter(43, "PageSizes", (object)ViewGlobals.PageSizes);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(44, "\r\n    ");
            __builder2.OpenComponent<IxlalixGridToolbar<FlagNotesView.FlagNoteRow>>(45);
            // The toolbar is given this component, not the raw grid, so it can reach the
            // base-class helpers.
            __builder2.AddComponentParameter(46, "Grid", this);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(47, "\r\n    ");
            __builder2.OpenComponent<GridColumns>(48);
            __builder2.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<GridColumn>(50);
                __builder3.AddComponentParameter(51, "Field", "Timestamp");
                __builder3.AddComponentParameter(52, "HeaderText", "Timestamp");
                // Displays minutes only, so notes within the same minute show identical times even
                // though the sort still orders them by full timestamp.
                __builder3.AddComponentParameter(53, "Format", "yyyy-MM-dd HH:mm");
                __builder3.AddComponentParameter(54, "Type", (Syncfusion.Blazor.Grids.ColumnType)8);
                __builder3.AddComponentParameter(55, "Width", "165");
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(56, "\r\n        ");
                __builder3.OpenComponent<GridColumn>(57);
                __builder3.AddComponentParameter(58, "Field", "Username");
                __builder3.AddComponentParameter(59, "HeaderText", "Who");
                __builder3.AddComponentParameter(60, "Width", "140");
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(61, "\r\n        ");
                __builder3.OpenComponent<GridColumn>(62);
                __builder3.AddComponentParameter(63, "Field", "Note");
                __builder3.AddComponentParameter(64, "HeaderText", "Note");
                // The Note, Category and Ref Object columns all set the same filter operator.
                __builder3.AddComponentParameter(65, "FilterSettings", new FilterSettings { Operator = (Syncfusion.Blazor.Operator)5 });
                __builder3.AddAttribute(66, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                {
                    // The template context arrives as object. A failed cast leaves data null, and
                    // the null-conditional reads then render an empty cell rather than throwing.
                    var data = context as FlagNotesView.FlagNoteRow;
                    __builder4.OpenElement(67, "div");
                    __builder4.AddAttribute(68, "class", "text-container");
                    __builder4.AddContent(69, data?.Note);
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(70, "\r\n        ");
                __builder3.OpenComponent<GridColumn>(71);
                __builder3.AddComponentParameter(72, "Field", "StatusChange");
                __builder3.AddComponentParameter(73, "HeaderText", "Change");
                __builder3.AddAttribute(74, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                {
                    var data = context as FlagNotesView.FlagNoteRow;
                    // The icon is chosen from the text before the first newline only. For
                    // "Solved\nverified" the key is "Solved" and the check icon is used. A null or
                    // unmatched value adds no icon, but the full text is still written below.
                    var targetStatus = data?.StatusChange?.Split('\n')[0];
                    switch (targetStatus)
                    {
                        case "Ignored":
                            __builder4.AddMarkupContent(75, "<MudIcon Icon=\"@Icons.Material.Filled.NotificationsOff\" Color=\"Color.Transparent\" Class=\"icon-warning\" />");
                            break;
                        case "NotApplicable":
                            __builder4.AddMarkupContent(76, "<MudIcon Icon=\"@Icons.Material.Filled.WorkOff\" Color=\"Color.Transparent\" Class=\"icon-warning\" />");
                            break;
                        case "Solved":
                            __builder4.AddMarkupContent(77, "<MudIcon Icon=\"@Icons.Material.Filled.Check\" Color=\"Color.Transparent\" Class=\"icon-success\" />");
                            break;
                        case "Soft":
                            __builder4.AddMarkupContent(78, "<MudIcon Icon=\"@Icons.Material.Filled.BookmarkAdded\" Color=\"Color.Transparent\" Class=\"icon-info\" />");
                            break;
                    }
                    __builder4.OpenElement(79, "div");
                    __builder4.AddAttribute(80, "class", "text-container");
                    __builder4.AddContent(81, data?.StatusChange);
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(82, "\r\n        ");
                __builder3.OpenComponent<GridColumn>(83);
                __builder3.AddComponentParameter(84, "Field", "Category");
                __builder3.AddComponentParameter(85, "HeaderText", "Category");
                __builder3.AddComponentParameter(86, "FilterSettings", new FilterSettings { Operator = (Syncfusion.Blazor.Operator)5 });
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(87, "\r\n        ");
                __builder3.OpenComponent<GridColumn>(88);
                __builder3.AddComponentParameter(89, "Field", "RefMetaName");
                __builder3.AddComponentParameter(90, "HeaderText", "Ref Object");
                __builder3.AddComponentParameter(91, "FilterSettings", new FilterSettings { Operator = (Syncfusion.Blazor.Operator)5 });
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        // Stores the rendered grid instance in DataGrid, which UpdateView needs before it can call
        // Refresh.
        __builder.AddComponentReferenceCapture(92, (__value) => DataGrid = (SfGrid<FlagNotesView.FlagNoteRow>)__value);
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
