/*
 * Renders a grid of SheetViewModel rows with a loading placeholder, a filter bar, per-row tables
 * of sheet objects and an optional item-detail dialog. Flag data runs from each sheet's ChildFlags
 * through BuildFlagFilter and FilterChildFlags into two places: the ChildFlagsCount values set in
 * UpdateView and the severity bars of the flag column. Both read the license check and the
 * selected flag types at the moment they run. Rendering is split across helper methods and
 * template factories that share one set of builder sequence numbers, all kept distinct. Three
 * column filters use dropdown templates that hand this component and the grid context to small
 * state objects.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public partial class SheetsView : SfGridCommon<SheetViewModel>
{
    /// <summary>
    /// Distinct Published values offered by the Published filter dropdown; null until
    /// InitDropdownsAsync has run.
    /// </summary>
    private List<DropdownItem>? publishedDropdownItems;
    /// <summary>
    /// Reference to the Published filter dropdown, assigned by CapturePublishedDropdown when it
    /// renders; null before that.
    /// </summary>
    private SfDropDownList<string, DropdownItem>? publishedDropdown;

    /// <summary>
    /// Supplies ApplicationState.SelectedFlagTypes for the flag filter; every read goes through
    /// null-conditional operators, so a null service or state counts as no selection.
    /// </summary>
    [Inject]
    private IApplicationStateService? log { get; set; }

    /// <summary>
    /// Fills publishedDropdownItems from the base class's dropdown source, one item per distinct
    /// string form of Published, so two sheets with the same value add a single entry.
    /// </summary>
    protected override async Task InitDropdownsAsync()
    {
        var source = await GetDropdownSource();
        publishedDropdownItems = DropdownListFactory.GetDropdownList(nameof(SheetViewModel.Published),
            source.Select(item => item.Published.ToString()).Distinct());
    }

    /// <summary>
    /// Returns the active flag-type filter set, or null if no filter should be applied
    /// (i.e. flag injection is disabled or no flags are selected).
    /// </summary>
    private HashSet<string>? BuildFlagFilter()
    {
        // Flag filtering is gated by the license level named AnalysisFlagInjection; without it
        // every flag counts, whatever the user selected.
        var flagInjectionEnabled = StateStore.GetLicenseLevels().Any(
            l => l.Name == "AnalysisFlagInjection");
        if (!flagInjectionEnabled)
        {
            return null;
        }

        var types = log?.ApplicationState?.SelectedFlagTypes;
        // Copies the selection into a new HashSet for fast Contains lookups; an empty selection
        // returns null, so selecting nothing shows all flags rather than none.
        return types is { Count: > 0 } ? [.. types] : null;
    }

    /// <summary>
    /// Narrows a sheet's flags to those whose key is in filterSet, where a custom flag is keyed by
    /// CustomLabel and a built-in flag by Type; a null set passes every flag through, and a null or
    /// empty list yields an empty sequence.
    /// </summary>
    private IEnumerable<AnalysisFlagMiniViewModel> FilterChildFlags(
        List<AnalysisFlagMiniViewModel>? childFlags,
        HashSet<string>? filterSet)
    {
        if (childFlags is null || childFlags.Count == 0)
        {
            return [];
        }

        if (filterSet is not null)
        {
            // The result is a deferred query, evaluated each time a caller enumerates it. E.g.
            // filterSet {"X"} keeps a custom flag labelled X and a built-in flag of type X, and
            // drops the rest.
            return childFlags.Where(f =>
                filterSet.Contains(f.IsCustomFlag ? f.CustomLabel : f.Type));
        }

        // With no filter the caller gets the same list object back, not a copy.
        return childFlags;
    }

    /// <summary>
    /// Runs the base update first so Meta holds the refreshed or filtered rows before
    /// UpdateSheetFlagCounts recomputes their counts from it.
    /// </summary>
    public override async Task UpdateView(bool filter = true)
    {
        await base.UpdateView(filter);
        UpdateSheetFlagCounts();
    }

    /// <summary>
    /// Updates the <see cref="SheetViewModel.ChildFlagsCount"/> for all <see cref="Meta"/> sheets.
    /// Must be called whenever <see cref="Meta"/> changes (full load or filtered result),
    /// so the live count reflects the current grid filter and flag-type filter.
    /// </summary>
    private void UpdateSheetFlagCounts()
    {
        // Nothing to count before the first load; counts are set on a later UpdateView once Meta
        // exists.
        if (Meta is null)
        {
            return;
        }

        // The filter is built once and reused for every sheet, so all counts in one pass share the
        // same license check and flag selection.
        var filterSet = BuildFlagFilter();
        foreach (var sheet in Meta)
        {
            // Count() enumerates the filtered sequence; e.g. flags of types A, B, A with selection
            // {A} give 2, and with no active filter give 3.
            sheet.ChildFlagsCount = FilterChildFlags(sheet.ChildFlags, filterSet).Count();
        }
    }

    /// <summary>
    /// Builds an HTML summary showing flag counts
    /// broken down by severity level (Critical, Major, Minor).
    /// Returns an empty string if there are no flags.
    /// </summary>
    private string BuildFlagSummaryTooltip(List<AnalysisFlagMiniViewModel>? childFlags)
    {
        // Sheets without flags return before any filter is built, so the flag column shows nothing
        // for them.
        if (childFlags is null || childFlags.Count == 0)
        {
            return string.Empty;
        }

        var filterSet = BuildFlagFilter();
        var filtered = FilterChildFlags(childFlags, filterSet);

        // Each flag is mapped to a severity: custom flags by their label, built-in flags by
        // parsing Type into AnalysisFlagType. A Type that does not parse falls back to Minor. This
        // is a deferred query, so each RenderTooltipBar call below re-runs the grouping over
        // filtered.
        var levelCounts = filtered
            .GroupBy(f =>
                f.IsCustomFlag
                    ? AnalysisServiceInjected.GetCustomFlagLevel(f.CustomLabel)
                    : Enum.TryParse<AnalysisFlagType>(f.Type, out var t)
                        ? AnalysisServiceInjected.GetFlagLevel(t)
                        : AnalysisFlagLevel.Minor)
            .Select(g => new
            {
                Level = g.Key,
                Count = g.Count()
            });

        // Bars are appended in the fixed order Critical, Major, Minor, and every level gets a bar
        // even when its count is zero. E.g. two Critical flags and one Minor flag give bars
        // reading 2, 0 and 1, with the Major bar dimmed.
        string tooltip = string.Empty;
        tooltip += RenderTooltipBar(AnalysisFlagLevel.Critical);
        tooltip += RenderTooltipBar(AnalysisFlagLevel.Major);
        tooltip += RenderTooltipBar(AnalysisFlagLevel.Minor);
        return tooltip;

        // Renders a single row of the summary for one severity level.
        string RenderTooltipBar(AnalysisFlagLevel level)
        {
            // A level absent from the grouping has no entry, so FirstOrDefault yields null and the
            // count becomes 0.
            var count = levelCounts.FirstOrDefault(x => x.Level == level)?.Count ?? 0;

            // The default arm yields no colour class; the three calls above pass only the named
            // levels.
            string colorClass = level switch
            {
                AnalysisFlagLevel.Critical => "bg-danger",
                AnalysisFlagLevel.Major => "bg-warning",
                AnalysisFlagLevel.Minor => "bg-info",
                _ => string.Empty
            };

            var barClass = colorClass;
            // A zero count keeps the bar but adds opacity-25, so empty levels stay in place and
            // look faded.
            if (count == 0)
            {
                barClass += " opacity-25";
            }

            // The resource key is FlagLevel_ followed by the enum member name, e.g.
            // FlagLevel_Critical, and the count fills its format placeholder to make the bar's
            // title text.
            var description = string.Format(PageAnalysis
                .ResourceManager.GetString("FlagLevel_" + level), count);

            // The description and count are placed into the HTML as they are; FlagSummaryTemplate
            // emits the result as raw markup.
            return $"<div class=\"flag-tooltip-column {barClass}\" title=\"{description}\">{count}</div>";
        }
    }

    /// <summary>
    /// Builds the component tree by hand. The integer passed with each frame is its Blazor sequence
    /// number, which the renderer's diff uses to match frames between renders. Numbers continue
    /// through the helper methods and templates below, so any new frame needs a number unused
    /// elsewhere in this component and tied to its position.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Until the base class reports initialization and Meta is loaded, only the loading message
        // renders, so the grid never binds to a null data source.
        if (!IsInitialized || Meta is null)
        {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
            return;
        }

        __builder.OpenComponent<FilterBar>(1);
        // The filter bar clears filters through ClearFilters and reloads through RefreshData when
        // a layer is removed.
        __builder.AddComponentParameter(2, "ClearAction", (Func<Task>)(ClearFilters));
        __builder.AddComponentParameter(3, "OnLayerRemoved", EventCallback.Factory.Create(this, RefreshData));
        __builder.CloseComponent();

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "id", "parentContainer");
        __builder.AddAttribute(6, "class", "col-lg-12 col-xl-12 px-0 mb-2");
        // DataGrid
        __builder.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<Ixlalix.Shared.ViewModels.SheetViewModel>>(7);
        __builder.AddComponentParameter(8, "ID", "Grid");
        // The grid binds directly to Meta, the same list whose ChildFlagsCount values
        // UpdateSheetFlagCounts writes.
        __builder.AddComponentParameter(9, nameof(DataGrid.DataSource), Meta);
        __builder.AddComponentParameter(10, nameof(DataGrid.Height), "100%");
        __builder.AddComponentParameter(11, nameof(DataGrid.AllowSorting), true);
        __builder.AddComponentParameter(12, nameof(DataGrid.AllowFiltering), true);
        __builder.AddComponentParameter(13, nameof(DataGrid.ShowColumnChooser), true);
        __builder.AddComponentParameter(14, nameof(DataGrid.AllowResizing), true);
        __builder.AddComponentParameter(15, nameof(DataGrid.AllowExcelExport), true);
        __builder.AddComponentParameter(16, nameof(DataGrid.AllowPaging), true);
        __builder.AddComponentParameter(17, nameof(DataGrid.AllowTextWrap), true);
        __builder.AddComponentParameter(18, nameof(DataGrid.ShowGroupDropArea), true);
        __builder.AddComponentParameter(19, nameof(DataGrid.AllowGrouping), false);
        __builder.AddComponentParameter(20, nameof(DataGrid.AllowReordering), true);
        __builder.AddComponentParameter(21, nameof(DataGrid.ContextMenuItems), GridContextMenuItems);
        __builder.AddComponentParameter(22, nameof(DataGrid.ShowColumnMenu), true);
        __builder.AddComponentParameter(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(BuildGridContent));
        // Stores the rendered grid in DataGrid so base-class members can reach it after render;
        // the field stays unset until the first render completes.
        __builder.AddComponentReferenceCapture(295, (object __value) => { DataGrid = (Syncfusion.Blazor.Grids.SfGrid<Ixlalix.Shared.ViewModels.SheetViewModel>)__value; });
        __builder.CloseComponent();
        __builder.CloseElement();
        // The detail dialog exists only while DetailMetaIds is set, so setting or clearing that
        // value decides whether it renders; OnCloseItemDetail handles its close event.
        if (DetailMetaIds is not null)
        {
            __builder.OpenComponent<ViewItemDetail>(296);
            __builder.AddComponentParameter(297, "MetaIds", DetailMetaIds);
            __builder.AddComponentParameter(298, "OnClose", EventCallback.Factory.Create(this, new System.Action(OnCloseItemDetail)));
            __builder.AddComponentReferenceCapture(299, (object __value) => { ItemDetailsDialog = (ViewItemDetail)__value; });
            __builder.CloseComponent();
        }
    }

    /// <summary>
    /// Supplies the grid's child configuration: multiple row selection, event handlers, an initial
    /// sort, the detail and toolbar templates, paging and the column list.
    /// </summary>
    private void BuildGridContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridSelectionSettings>(24);
        __builder.AddComponentParameter(25, "SelectionType", Syncfusion.Blazor.Grids.SelectionType.Multiple);
        __builder.CloseComponent();
        __builder.AddMarkupContent(26, "\r\n    ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<Ixlalix.Shared.ViewModels.SheetViewModel>>(27);
        // Context menu, load and action events are routed to handlers outside this method;
        // ActionBegin and ActionComplete carry SheetViewModel rows.
        __builder.AddAttribute(28, "ContextMenuClick", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<SheetViewModel>>(this, OnContextMenuClick));
        __builder.AddAttribute(29, "OnLoad", EventCallback.Factory.Create<object>(this, GridOnLoad));
        __builder.AddAttribute(30, "ActionComplete", EventCallback.Factory.Create<ActionEventArgs<SheetViewModel>>(this, ActionCompletedHandler));
        __builder.AddAttribute(31, "ActionBegin", EventCallback.Factory.Create<ActionEventArgs<SheetViewModel>>(this, ActionBeginHandler));
        __builder.CloseComponent();
        __builder.AddMarkupContent(32, "\r\n\r\n    ");
        // The initial sort is Name ascending; users can re-sort since AllowSorting is on.
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridSortSettings>(33);
        __builder.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
        {
            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridSortColumns>(35);
            __builder3.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
            {
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridSortColumn>(37);
                __builder4.AddComponentParameter(38, "Field", "Name");
                __builder4.AddComponentParameter(39, "Direction", Syncfusion.Blazor.Grids.SortDirection.Ascending);
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(40, "\r\n\r\n    ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridTemplates>(41);
        // Detail row template: one table row per entry of the sheet's SheetObjects, showing name,
        // calculation time, column count, row count and the master visualization value.
        __builder.AddAttribute(42, "DetailTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) =>
        {
            // The context is cast with as and then dereferenced with !, so the template depends on
            // the grid passing a SheetViewModel row; any other object throws when SheetObjects is
            // read.
            var sheet = context as SheetViewModel;
            __builder3.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(43);
            __builder3.AddAttribute(44, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
            {
                __builder4.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(45);
                __builder4.AddAttribute(46, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                {
                    __builder5.OpenElement(47, "table");
                    __builder5.AddAttribute(48, "class", "table table-hover table-striped table-sm table-responsive");
                    __builder5.OpenElement(49, "thead");
                    __builder5.OpenElement(50, "tr");
                    __builder5.OpenElement(51, "th");
                    __builder5.OpenComponent<IxlalixGridHeader>(52);
                    __builder5.AddComponentParameter(53, "IxlalixResourceKey", "ObjectNameLabel");
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                    __builder5.AddMarkupContent(54, "\r\n                ");
                    __builder5.OpenElement(55, "th");
                    __builder5.AddAttribute(56, "class", "text-start");
                    __builder5.OpenComponent<IxlalixGridHeader>(57);
                    __builder5.AddComponentParameter(58, "IxlalixResourceKey", "ObjectCalcTimeLabel");
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                    __builder5.AddMarkupContent(59, "\r\n                ");
                    __builder5.OpenElement(60, "th");
                    __builder5.AddAttribute(61, "class", "text-end");
                    __builder5.OpenComponent<IxlalixGridHeader>(62);
                    __builder5.AddComponentParameter(63, "IxlalixResourceKey", "ObjectColumnsLabel");
                    __builder5.AddComponentParameter(64, "TextAlign", "text-end");
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                    __builder5.AddMarkupContent(65, "\r\n                ");
                    __builder5.OpenElement(66, "th");
                    __builder5.AddAttribute(67, "class", "text-end");
                    __builder5.OpenComponent<IxlalixGridHeader>(68);
                    __builder5.AddComponentParameter(69, "IxlalixResourceKey", "ObjectRowsLabel");
                    __builder5.AddComponentParameter(70, "TextAlign", "text-end");
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                    __builder5.AddMarkupContent(71, "\r\n                ");
                    __builder5.OpenElement(72, "th");
                    __builder5.AddAttribute(73, "class", "text-center");
                    __builder5.OpenComponent<IxlalixGridHeader>(74);
                    __builder5.AddComponentParameter(75, "IxlalixResourceKey", "ObjectMeasureLabel");
                    __builder5.AddComponentParameter(76, "TextAlign", "text-center");
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                    __builder5.CloseElement();
                    __builder5.CloseElement();
                    __builder5.AddMarkupContent(77, "\r\n\r\n            ");
                    __builder5.OpenElement(78, "tbody");
                    // A sheet with an empty SheetObjects renders only the header row.
                    foreach (var obj in sheet!.SheetObjects)
                    {
                        __builder5.OpenElement(79, "tr");
                        __builder5.OpenElement(80, "td");
                        __builder5.AddContent(81, obj.Name);
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(82, "\r\n                    ");
                        __builder5.OpenElement(83, "td");
                        __builder5.AddAttribute(84, "class", "text-end");
                        __builder5.AddContent(85, obj.CalcTime);
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(86, "\r\n                    ");
                        __builder5.OpenElement(87, "td");
                        __builder5.AddAttribute(88, "class", "text-end");
                        __builder5.AddContent(89, obj.NumOfColumns);
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(90, "\r\n                    ");
                        __builder5.OpenElement(91, "td");
                        __builder5.AddAttribute(92, "class", "text-end");
                        __builder5.AddContent(93, obj.NumOfRows);
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(94, "\r\n                    ");
                        __builder5.OpenElement(95, "td");
                        __builder5.AddAttribute(96, "class", "text-center");
                        __builder5.AddContent(97, obj.IsMasterVisualization);
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                    }
                    __builder5.CloseElement();
                    __builder5.CloseElement();
                }));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();
        }));
        // The toolbar template ignores its context and always renders the same toolbar.
        __builder.AddAttribute(98, "Toolbar", (Microsoft.AspNetCore.Components.RenderFragment<object>)(BuildToolbar));
        __builder.CloseComponent();
        __builder.AddMarkupContent(101, @"
    
    <!-- Default to 20 entries per page (See index.tsx) -->
    ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(102);
        // PageSize sets the initial page size and ViewGlobals.PageSizes the choices offered to the
        // user.
        __builder.AddComponentParameter(103, "PageSize", PageSize);
        __builder.AddComponentParameter(104, "PageSizes", (object)ViewGlobals.PageSizes);
        __builder.CloseComponent();
        __builder.AddMarkupContent(105, "\r\n\r\n    ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(106);
        __builder.AddAttribute(107, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(BuildGridColumns));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Adapts RenderToolbar to the RenderFragment&lt;object&gt; shape the grid expects; context is
    /// unused.
    /// </summary>
    private RenderFragment BuildToolbar(object context) => RenderToolbar;

    private void RenderToolbar(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<IxlalixGridToolbar<Ixlalix.Shared.ViewModels.SheetViewModel>>(99);
        // Passes this component, not the Syncfusion grid, so the toolbar works through
        // SfGridCommon members.
        __builder.AddComponentParameter(100, "Grid", this);
        __builder.CloseComponent();
    }

    /// <summary>
    /// Declares the columns. Field values are SheetViewModel property names written as strings, so
    /// renaming a property needs the matching string changed here. Name, ObjectCount, CalcTime,
    /// Published, OwnerName and IsMasterVisualization start visible. The rest start hidden and can
    /// be shown through the column chooser, except FlagTypeCounts, which is left out of it.
    /// </summary>
    private void BuildGridColumns(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(108);
        __builder.AddComponentParameter(109, "Field", "Name");
        __builder.AddComponentParameter(110, "MinWidth", "200");
        __builder.AddComponentParameter(111, "FilterSettings", ViewGlobals.Contains);
        __builder.AddComponentParameter(112, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Name_Label);
        // The visible header comes from IxlalixGridHeader with a resource key, while HeaderText is
        // still set from MetaPropertyResources.
        __builder.AddAttribute(113, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(114);
            __builder2.AddComponentParameter(115, "IxlalixResourceKey", "SheetNameLabel");
            __builder2.CloseComponent();
        }));
        // The Name cell is drawn by NameTemplate instead of the plain field value.
        __builder.AddAttribute(116, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)(NameTemplate));
        __builder.CloseComponent();
        __builder.AddMarkupContent(129, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(130);
        __builder.AddComponentParameter(131, "Field", "ObjectCount");
        __builder.AddComponentParameter(132, "Width", "100");
        __builder.AddComponentParameter(133, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(134, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_ObjectCount_Label);
        __builder.AddAttribute(135, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(136);
            __builder2.AddComponentParameter(137, "IxlalixResourceKey", "ObjectsLabel");
            __builder2.AddComponentParameter(138, "TextAlign", "text-center");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(139, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(140);
        __builder.AddComponentParameter(141, "Field", "CalcTime");
        __builder.AddComponentParameter(142, "Width", "100");
        __builder.AddComponentParameter(143, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(144, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_CalcTime_Label);
        __builder.AddAttribute(145, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(146);
            __builder2.AddComponentParameter(147, "IxlalixResourceKey", "CalcTimeLabel");
            __builder2.AddComponentParameter(148, "TextAlign", "text-center");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(149, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(150);
        __builder.AddComponentParameter(151, "Field", "Published");
        __builder.AddComponentParameter(152, "Width", "120");
        __builder.AddComponentParameter(153, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(154, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Published_Label);
        __builder.AddAttribute(155, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(156);
            __builder2.AddComponentParameter(157, "IxlalixResourceKey", "PublishedLabel");
            __builder2.AddComponentParameter(158, "TextAlign", "text-center");
            __builder2.CloseComponent();
        }));
        // The Published, IsMasterVisualization and StateName columns replace the default filter UI
        // with the dropdown templates built below.
        __builder.AddAttribute(159, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)(PublishedFilterTemplate));
        __builder.CloseComponent();
        __builder.AddMarkupContent(172, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(173);
        __builder.AddComponentParameter(174, "Field", "OwnerName");
        __builder.AddComponentParameter(175, "MinWidth", "150");
        __builder.AddComponentParameter(176, "FilterSettings", ViewGlobals.Contains);
        __builder.AddComponentParameter(177, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_OwnerName_Label);
        __builder.AddAttribute(178, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(179);
            __builder2.AddComponentParameter(180, "IxlalixResourceKey", "OwnerNameLabel");
            __builder2.AddComponentParameter(181, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(182, "\r\n\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(183);
        __builder.AddComponentParameter(184, "Field", "IsMasterVisualization");
        __builder.AddComponentParameter(185, "Width", "130");
        __builder.AddComponentParameter(186, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(187, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Meta_ItemVisibility_Label);
        __builder.AddAttribute(188, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(189);
            __builder2.AddComponentParameter(190, "IxlalixResourceKey", "MasterVisualizationLabel");
            __builder2.AddComponentParameter(191, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(192, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)(VisibilityFilterTemplate));
        __builder.CloseComponent();
        __builder.AddMarkupContent(204, "\r\n\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(205);
        // Visible false only sets the initial state of this and the following hidden columns.
        __builder.AddComponentParameter(206, "Visible", false);
        __builder.AddComponentParameter(207, "Field", "Id");
        __builder.AddComponentParameter(208, "FilterSettings", ViewGlobals.Contains);
        __builder.AddComponentParameter(209, "MinWidth", "200");
        __builder.AddComponentParameter(210, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Id_Label);
        __builder.AddAttribute(211, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(212);
            __builder2.AddComponentParameter(213, "IxlalixResourceKey", "IdLabel");
            __builder2.AddComponentParameter(214, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(215, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(216);
        __builder.AddComponentParameter(217, "Visible", false);
        __builder.AddComponentParameter(218, "Field", "Description");
        __builder.AddComponentParameter(219, "FilterSettings", ViewGlobals.Contains);
        __builder.AddComponentParameter(220, "MinWidth", "200");
        __builder.AddComponentParameter(221, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Description_Label);
        __builder.AddAttribute(222, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(223);
            __builder2.AddComponentParameter(224, "IxlalixResourceKey", "DescriptionLabel");
            __builder2.AddComponentParameter(225, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(226, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(227);
        __builder.AddComponentParameter(228, "Visible", false);
        __builder.AddComponentParameter(229, "Field", "Rank");
        __builder.AddComponentParameter(230, "Width", "100");
        __builder.AddComponentParameter(231, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(232, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Rank_Label);
        __builder.AddAttribute(233, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(234);
            __builder2.AddComponentParameter(235, "IxlalixResourceKey", "RankLabel");
            __builder2.AddComponentParameter(236, "TextAlign", "text-center");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(237, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(238);
        __builder.AddComponentParameter(239, "Visible", false);
        __builder.AddComponentParameter(240, "Field", "StateName");
        __builder.AddComponentParameter(241, "Width", "130");
        __builder.AddComponentParameter(242, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
        __builder.AddComponentParameter(243, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_StateName_Label);
        __builder.AddAttribute(244, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(245);
            __builder2.AddComponentParameter(246, "IxlalixResourceKey", "StateLabel");
            __builder2.AddComponentParameter(247, "TextAlign", "text-center");
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(248, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)(StateFilterTemplate));
        __builder.CloseComponent();
        __builder.AddMarkupContent(261, "\r\n\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(262);
        __builder.AddComponentParameter(263, "Visible", false);
        __builder.AddComponentParameter(264, "Field", "FlagTypeCounts");
        __builder.AddComponentParameter(265, "Width", "150");
        __builder.AddComponentParameter(266, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_FlagTypeCounts_Label);
        __builder.AddComponentParameter(267, "ShowInColumnChooser", false);
        __builder.AddAttribute(268, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(269);
            __builder2.AddComponentParameter(270, "IxlalixResourceKey", "FlagsLabel");
            __builder2.AddComponentParameter(271, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        // An empty filter template leaves this column's filter UI with no content.
        __builder.AddAttribute(272, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
        }));
        // Cells show the severity bars from FlagSummaryTemplate instead of the raw FlagTypeCounts
        // value.
        __builder.AddAttribute(273, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)(FlagSummaryTemplate));
        __builder.CloseComponent();
        __builder.AddMarkupContent(277, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(278);
        __builder.AddComponentParameter(279, "Visible", false);
        __builder.AddComponentParameter(280, "Field", "Thumbnail");
        __builder.AddComponentParameter(281, "FilterSettings", ViewGlobals.Contains);
        __builder.AddComponentParameter(282, "MinWidth", "200");
        __builder.AddComponentParameter(283, "HeaderText", Ixlalix.Shared.Resources.MetaPropertyResources.Sheet_Thumbnail_Label);
        __builder.AddAttribute(284, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder2) =>
        {
            __builder2.OpenComponent<IxlalixGridHeader>(285);
            __builder2.AddComponentParameter(286, "IxlalixResourceKey", "ThumbnailLabel");
            __builder2.AddComponentParameter(287, "TextAlign", "text-start");
            __builder2.CloseComponent();
        }));
        // Thumbnail cells link out only when a usable value is present; see ThumbnailTemplate.
        __builder.AddAttribute(288, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)(ThumbnailTemplate));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Renders two links in the Name cell. The first has no text and opens the in-page detail for
    /// the sheet's MetaId. The second shows the name and opens GetSheetUrl for the sheet's Id in a
    /// new tab.
    /// </summary>
    private RenderFragment NameTemplate(object context) => (__builder3) =>
    {
        var sheet = context as SheetViewModel;
        __builder3.OpenElement(117, "span");
        __builder3.OpenElement(118, "a");
        __builder3.AddAttribute(119, "class", "sheets-detail-link");
        __builder3.AddAttribute(120, "title", "Show details");
        __builder3.AddAttribute(121, "href", string.Empty);
        // The click lambda captures this row's sheet, so each row opens details for its own
        // MetaId.
        __builder3.AddAttribute(122, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowItemDetail(sheet!.MetaId)));
        // Preventing the default action stops the empty href from navigating, so only
        // ShowItemDetail runs.
        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder3, 123, "onclick", true);
        __builder3.CloseElement();
        __builder3.OpenElement(124, "a");
        __builder3.AddAttribute(125, "href", GetSheetUrl(sheet!.Id));
        __builder3.AddAttribute(126, "target", "_blank");
        __builder3.AddAttribute(127, "title", PageAnalysis.OpenAppSheet);
        __builder3.AddContent(128, sheet.Name);
        __builder3.CloseElement();
        __builder3.CloseElement();
    };

    /// <summary>
    /// Each call creates a fresh state object holding this component and the cell context, and
    /// returns its RenderFilterTemplate method as the fragment, so every filter render keeps its
    /// own context.
    /// </summary>
    private RenderFragment PublishedFilterTemplate(object context)
    {
        var state = new ColumnRenderState();
        state.owner = this;
        state.context = context;
        return state.RenderFilterTemplate;
    }

    /// <summary>
    /// Dropdown children for a filter: ValueChange goes to DropdownChangedEquals, and each
    /// DropdownItem's NameString serves as both the shown text and the value.
    /// </summary>
    private void BuildPublishedDropdownContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(165);
        __builder.AddAttribute(166, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>(this, DropdownChangedEquals));
        __builder.CloseComponent();
        __builder.AddMarkupContent(167, "\r\n            ");
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(168);
        __builder.AddComponentParameter(169, "Text", "NameString");
        __builder.AddComponentParameter(170, "Value", "NameString");
        __builder.CloseComponent();
    }

    /// <summary>
    /// Reference-capture callback; the direct cast throws InvalidCastException if it is handed
    /// anything other than this dropdown type.
    /// </summary>
    private void CapturePublishedDropdown(object value)
    {
        publishedDropdown = (SfDropDownList<string, DropdownItem>)value;
    }

    /// <summary>
    /// Same pattern as PublishedFilterTemplate, but builds a PublishedDropdownState object.
    /// </summary>
    private RenderFragment VisibilityFilterTemplate(object context)
    {
        var state = new PublishedDropdownState();
        state.owner = this;
        state.context = context;
        return state.RenderFilterTemplate;
    }

    /// <summary>
    /// Mirrors BuildPublishedDropdownContent with its own sequence numbers, so both can appear in
    /// one render without clashing.
    /// </summary>
    private void BuildVisibilityDropdownContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(198);
        __builder.AddAttribute(199, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>(this, DropdownChangedEquals));
        __builder.CloseComponent();
        __builder.AddMarkupContent(200, "\r\n            ");
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(201);
        __builder.AddComponentParameter(202, "Text", "NameString");
        __builder.AddComponentParameter(203, "Value", "NameString");
        __builder.CloseComponent();
    }

    /// <summary>
    /// Same pattern again, with a StateDropdownState object.
    /// </summary>
    private RenderFragment StateFilterTemplate(object context)
    {
        var state = new StateDropdownState();
        state.owner = this;
        state.context = context;
        return state.RenderFilterTemplate;
    }

    /// <summary>
    /// Unlike the two dropdown builders above, ValueChange here goes to DropdownChanged rather than
    /// DropdownChangedEquals.
    /// </summary>
    private void BuildStateDropdownContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(255);
        __builder.AddAttribute(256, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>(this, DropdownChanged));
        __builder.CloseComponent();
        __builder.AddMarkupContent(257, "\r\n            ");
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(258);
        __builder.AddComponentParameter(259, "Text", "NameString");
        __builder.AddComponentParameter(260, "Value", "NameString");
        __builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the HTML from BuildFlagSummaryTooltip in a span. Casting to MarkupString makes Blazor
    /// insert it as elements instead of encoded text. The summary is rebuilt, including the license
    /// and selection check, each time the cell renders.
    /// </summary>
    private RenderFragment FlagSummaryTemplate(object context) => (__builder2) =>
    {
        var sheet = context as SheetViewModel;
        __builder2.OpenElement(274, "span");
        __builder2.AddAttribute(275, "class", "flag-tooltip-columns");
        __builder2.AddContent(276, (Microsoft.AspNetCore.Components.MarkupString)(BuildFlagSummaryTooltip(sheet!.ChildFlags)));
        __builder2.CloseElement();
    };

    private RenderFragment ThumbnailTemplate(object context) => (__builder2) =>
    {
        var sheet = context as SheetViewModel;
        // A link renders only for a non-empty value other than the literal text NULL; otherwise
        // the raw value is written as plain text, and a null value renders empty.
        if (!string.IsNullOrEmpty(sheet!.Thumbnail) && sheet.Thumbnail != "NULL")
        {
            __builder2.OpenElement(289, "span");
            __builder2.OpenElement(290, "a");
            __builder2.AddAttribute(291, "href", GetThumbnailUrl(sheet.Thumbnail));
            __builder2.AddAttribute(292, "target", "_blank");
            __builder2.AddContent(293, sheet.Thumbnail);
            __builder2.CloseElement();
            __builder2.CloseElement();
            return;
        }
        __builder2.AddContent(294, sheet.Thumbnail);
    };

    private sealed partial class ColumnRenderState
    {
        /// <summary>
        /// Grid context given by the factory method that created this object.
        /// </summary>
        public object? context;
        /// <summary>
        /// Component that created this object; set right after construction, not through a
        /// constructor.
        /// </summary>
        public SheetsView? owner;
    }

    private sealed partial class PublishedDropdownState
    {
        /// <summary>
        /// Grid context given by VisibilityFilterTemplate.
        /// </summary>
        public object? context;
        /// <summary>
        /// Component that created this object; set right after construction.
        /// </summary>
        public SheetsView? owner;
    }

    private sealed partial class StateDropdownState
    {
        /// <summary>
        /// Grid context given by StateFilterTemplate.
        /// </summary>
        public object? context;
        /// <summary>
        /// Component that created this object; set right after construction.
        /// </summary>
        public SheetsView? owner;
    }
}
