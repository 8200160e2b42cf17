/*
 * Base Blazor component that drives a Syncfusion grid of one view-model type T for one collector.
 * Initialization loads the collector, fills Meta from the analysis service and then lets derived
 * classes fill their dropdowns. Later grid events (filtering, sorting, column changes, context
 * menu picks and dropdown changes) route back through UpdateView and SelectFromRows.
 * SelectFromRows turns rows into meta ids, expands them through the analysis service and stores
 * them in SessionState as a global selection keyed by TypeCommonName. The grid layout is saved per
 * type name in the user's preferences and restored when the grid loads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Helpers;
using Ixlalix.UI.Model;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Text;
using Action = Syncfusion.Blazor.Grids.Action;

namespace Ixlalix.UI.Components;

/// <summary>
/// Many members call DataGrid without a null check, such as ClearFilters, GridOnLoad and
/// PersistGridSettings, so the derived markup must have bound the grid reference before they run.
/// </summary>
public abstract class SfGridCommon<T> : ComponentBase
{
    #region Private Fields

    private IJSRuntime _jsRuntime;
    private IProfileService _profileService;
    private SessionState _stateStore;
    private IAnalysisService _analysisService;
    private string _collectorId;
    private Preferences _preferences;
    private SfGrid<T> _dataGrid;
    /// <summary>
    /// Rows currently shown by the grid; UpdateView replaces this on every reload.
    /// </summary>
    private IEnumerable<T>? _meta;
    /// <summary>
    /// Unfiltered view loaded on first use by GetDropdownSource and reused from then on.
    /// </summary>
    private IEnumerable<T>? _dropdownSource;
    private ViewItemDetail _itemDetailsDialog;
    private T _detailItem;
    private MetaIdViewModel[] _detailMetaIds;
    private CollectorViewModel _collector;
    /// <summary>
    /// Sorted field names of the columns visible when the grid first loaded, captured before any
    /// saved layout is applied; this is the baseline for HasCustomColumns and ResetColumns.
    /// </summary>
    private string[] _initialColumns;
    private bool _isInitialized = false;

    // Cached dropdown data per field — prevents re-evaluation on every render
    private readonly Dictionary<string, List<DropdownItem>> _dropdownCache = new();

    #endregion Private Fields

    #region Injectables

    [Inject] protected IJSRuntime JSRuntime { get => _jsRuntime; set => _jsRuntime = value; }
    [Inject] protected IProfileService ProfileServiceInjected { get => _profileService; set => _profileService = value; }
    [Inject] internal SessionState StateStore { get => _stateStore; set => _stateStore = value; }
    [Inject] protected IAnalysisService AnalysisServiceInjected { get => _analysisService; set => _analysisService = value; }

    #endregion Injectables

    #region Parameters

    [Parameter]
    public string CollectorId { get => _collectorId; set => _collectorId = value; }

    [CascadingParameter]
    public Preferences Preferences { get => _preferences; set => _preferences = value; }

    public SfGrid<T> DataGrid { get => _dataGrid; set => _dataGrid = value; }
    public IEnumerable<T> Meta { get => _meta; set => _meta = value; }
    public ViewItemDetail ItemDetailsDialog { get => _itemDetailsDialog; set => _itemDetailsDialog = value; }
    public T DetailItem { get => _detailItem; set => _detailItem = value; }
    public MetaIdViewModel[] DetailMetaIds { get => _detailMetaIds; set => _detailMetaIds = value; }
    public CollectorViewModel Collector => _collector;

    #endregion Parameters

    #region Protected Accessors

    protected bool IsInitialized { get => _isInitialized; set => _isInitialized = value; }
    /// <summary>
    /// Falls back to 500 rows when no Preferences value is cascaded.
    /// </summary>
    protected int PageSize => Preferences?.PageSize ?? 500;
    /// <summary>
    /// Paging turns on only when the rows exceed one page: with the default page size, 600 rows
    /// gives true and exactly 500 gives false.
    /// </summary>
    protected bool AllowPaging => Meta != null && Meta.Count() > PageSize;

    #endregion Protected Accessors

    #region Lifecycle

    public async Task InitAsync()
    {
        // GetSheetUrl and GetThumbnailUrl return an empty string until this has set the collector.
        _collector = await AnalysisServiceInjected.GetCollector(CollectorId);
    }

    /// <summary>
    /// Called after UpdateView in OnInitializedAsync.
    /// Override in derived classes that need to populate dropdown sources.
    /// </summary>
    protected virtual Task InitDropdownsAsync() => Task.CompletedTask;

    /// <summary>
    /// Override in derived classes that have dropdowns to clear.
    /// </summary>
    protected virtual Task ClearDropdownsAsync() => Task.CompletedTask;

    protected override async Task OnInitializedAsync()
    {
        // The collector is loaded first, then the rows, then the dropdowns; IsInitialized becomes
        // true only after all three have finished.
        await InitAsync();
        await UpdateView();
        await InitDropdownsAsync();
        IsInitialized = true;
    }

    #endregion Lifecycle

    #region Dropdown

    public async Task<IEnumerable<T>> GetDropdownSource()
    {
        // The service is called with false for the filter flag, unlike UpdateView's default of
        // true, and the result is cached; a null result is fetched again on the next call.
        return _dropdownSource ??= await AnalysisServiceInjected.GetViewAsync<T>(CollectorId, false);
    }

    #endregion Dropdown

    #region Filter display

    /// <summary>
    /// Builds readable text from the grid's active column filters, e.g. two filters give the first
    /// clause after an empty separator and the second after " and ", each as the localized column
    /// name followed by the operator and the value.
    /// </summary>
    public string GetFilterDisplay()
    {
        var filter = new StringBuilder();
        var filterColumns = DataGrid?.FilterSettings?.Columns;
        var criterion = Localize($"{TypeCommonName}Column");
        // A trailing space is added only when the localized prefix is not empty, so a missing key
        // adds no extra space.
        criterion = criterion.Length > 0 ? $"{criterion} " : criterion;

        if (filterColumns != null && filterColumns.Count > 0)
        {
            string sep = string.Empty;
            foreach (var pair in filterColumns)
            {
                filter.Append($" {sep} {criterion}{Localize($"{TypeCommonName} {pair.Field}Column")} {pair.Operator} {pair.Value}");
                sep = " and ";
            }
        }

        return filter.ToString();
    }

    #endregion Filter display

    #region View refresh

    /// <summary>
    /// (Re-)populates the view model.
    /// The <see cref="filter"/> parameter indicates whether the data needs to be filtered/calculated.
    /// </summary>
    public virtual async Task UpdateView(bool filter = true)
    {
        // Collector grids load the collector list, which does not depend on CollectorId, and skip
        // the filter flag and the grid refresh.
        if (typeof(T) == typeof(CollectorViewModel))
        {
            Meta = await AnalysisServiceInjected.GetCollectorsView() as IEnumerable<T>;
        }
        else
        {
            // ConfigureAwait(true) resumes on the renderer context, so the grid refresh below
            // runs on the renderer's thread.
            var data = await AnalysisServiceInjected.GetViewAsync<T>(CollectorId, filter).ConfigureAwait(true);

            // Function rows are merged by name before display, so each function appears once.
            if (data is IEnumerable<FunctionViewModel> functions)
            {
                data = Distinct(functions.ToList()) as IEnumerable<T>;
            }

            Meta = data;
            // Before the grid reference is bound, as during the first initialization, this awaits
            // a completed task instead of refreshing.
            await (DataGrid?.Refresh(stateChanged: false) ?? Task.CompletedTask);
        }
    }

    /// <summary>
    /// Refreshes the data in the datagrid with the filter expression.
    /// </summary>
    public async Task RefreshData()
    {
        // When the session state reports filtered ids for this type, the grid's own filters are
        // cleared before the reload.
        if (StateStore?.GetFilteredIds($"{TypeCommonName}") ?? false)
        {
            await DataGrid.ClearFilteringAsync();
        }

        await UpdateView();
        DataGrid?.Refresh(stateChanged: false);
    }

    /// <summary>
    /// Removes all filters from the datagrid.
    /// </summary>
    public async Task ClearFilters()
    {
        // Clears the grid filters, then this type's global ids, then reloads, so the reload runs
        // without either filter.
        await DataGrid.ClearFilteringAsync();
        StateStore?.RemoveGlobalIds($"{TypeCommonName}");
        await UpdateView();
        DataGrid?.Refresh(stateChanged: false);
    }

    #endregion View refresh

    #region Dropdown events

    /// <summary>
    /// Dropdowns bound here filter with an exact match; the overload below uses a prefix match.
    /// </summary>
    public async Task DropdownChangedEquals(ChangeEventArgs<string, DropdownItem> args)
    {
        await DropdownChanged(args, "Equals");
    }

    public async Task DropdownChanged(ChangeEventArgs<string, DropdownItem> args)
    {
        await DropdownChanged(args, "Starts With");
    }

    public async Task DropdownChanged(ChangeEventArgs<string, DropdownItem> args, string filterOp)
    {
        if (args.Value == null)
        {
            return;
        }

        // Changes not made by the user are ignored, so setting the dropdown value from code does
        // not filter the grid.
        if (!args.IsInteracted)
        {
            return;
        }

        // "None" removes every filter and the global selection; any other value replaces existing
        // filters with a single filter on the chosen item's Fieldname.
        if (args.Value == null || args.Value == "None")
        {
            await ClearFilters();
        }
        else
        {
            await DataGrid.ClearFilteringAsync();
            await DataGrid.FilterByColumnAsync(args?.ItemData.Fieldname, filterOp, args.Value, "And");
        }
    }

    #endregion Dropdown events

    #region Distinct

    private List<FunctionViewModel> Distinct(List<FunctionViewModel> functions)
    {
        // Example: three rows named "Sum" with UseCount 2, 3 and 4 become one row with UseCount 9
        // and a MetaIdCollection holding the three ids; other properties keep their defaults, and
        // groups follow the order in which each name first appears.
        var q = from function in functions
                group function by function.Name into functionGroup
                select new FunctionViewModel()
                {
                    Name = functionGroup.Key,
                    UseCount = functionGroup.Sum(x => x.UseCount),
                    MetaIdCollection = functionGroup.Select(x => x.MetaId.Id).ToList()
                };

        return q.ToList();
    }

    #endregion Distinct

    #region OnActionBegin / OnActionComplete

    public async Task ActionCompletedHandler(ActionEventArgs<T> args)
    {
        // A filter on a column turns the filtered rows into the global selection, labeled with the
        // filter text; a filtering action with no current column means the filter was removed, so
        // all filters are cleared.
        if (args.RequestType == Action.Filtering)
        {
            if (args.CurrentFilteringColumn != null)
            {
                if (StateStore != null)
                {
                    var label = GetFilterDisplay();
                    await SelectFromRows(await GetFilteredRowsAsync(), label);
                }
            }
            else
            {
                await ClearFilters();
            }
        }

        // Column, sort and filter changes are written to the preferences after handling.
        if (args.RequestType == Action.ColumnState || args.RequestType == Action.Sorting || args.RequestType == Action.Filtering)
        {
            await PersistGridSettings();
        }
    }

    /// <summary>
    /// Reads the preferences, replaces the layout stored under T's type name, and saves them back.
    /// </summary>
    private async Task PersistGridSettings()
    {
        if (ProfileServiceInjected != null)
        {
            var grid = await DataGrid.GetPersistDataAsync();
            var preferences = await ProfileServiceInjected.GetPreferences();
            preferences.SaveGridSettings(typeof(T).Name, grid);
            await ProfileServiceInjected.SavePreferences(preferences);
        }
    }

    private async Task<List<T>> GetFilteredRowsAsync()
    {
        // The grid may return plain records or grouped records, so both forms are reduced to a
        // flat list of T.
        var result = await DataGrid.GetFilteredRecordsAsync(false);

        return result is IEnumerable<T> typed
            ? typed.ToList()
            : Flatten(result as System.Collections.IEnumerable).ToList();
    }

    /// <summary>
    /// Yields items of type T directly, recurses into Group&lt;T&gt; nodes through their Items, and
    /// skips any other object.
    /// </summary>
    private IEnumerable<T> Flatten(System.Collections.IEnumerable source)
    {
        foreach (var item in source)
        {
            if (item is T typed)
            {
                yield return typed;
            }
            else if (item is Group<T> group)
            {
                foreach (var child in Flatten(group.Items))
                {
                    yield return child;
                }
            }
        }
    }

    public async Task ActionBeginHandler(ActionEventArgs<T> args)
    {
        if (args.RequestType == Action.Filtering)
        {
            // Before the grid applies a filter, Meta is reloaded with the filter flag false, so
            // the grid's filter runs on that data.
            await UpdateView(filter: false);
        }
    }

    #endregion OnActionBegin / OnActionComplete

    #region Grid state

    public async Task GridOnLoad()
    {
        // Recorded before the saved layout is applied, so it holds the columns the markup declares
        // as visible.
        _initialColumns = DataGrid.Columns.Where(x => x.Visible == true).Select(x => x.Field).OrderBy(x => x).ToArray();
        if (ProfileServiceInjected != null)
        {
            var preferences = await ProfileServiceInjected.GetPreferences();
            string grid = preferences.GetGridSettings(typeof(T).Name);
            if (grid != null)
            {
                try
                {
                    await DataGrid.SetPersistDataAsync(grid);
                }
                catch (Exception)
                {
                    // If the saved layout cannot be applied, all grid settings are removed from a
                    // freshly fetched preferences object.
                    var resetPreferences = await ProfileServiceInjected.GetPreferences();
                    resetPreferences.RemoveAllGridSettings();
                }
            }
        }
    }

    /// <summary>
    /// Removes the saved grid settings and restores the initially visible columns
    /// </summary>
    public async Task ResetColumns()
    {
        // Stored settings for this type are removed, then every column is hidden and only the
        // initial columns shown; a NullReferenceException, such as one raised before the grid is
        // bound, ends the reset silently.
        try
        {
            if (ProfileServiceInjected != null)
            {
                var preferences = await ProfileServiceInjected.GetPreferences();
                preferences.RemoveGridSettings(typeof(T).Name);
                await ProfileServiceInjected.SavePreferences(preferences);
            }

            if (_initialColumns != null)
            {
                await DataGrid.HideColumnsAsync(DataGrid.Columns.Select(x => x.Field).ToArray(), "Clear");
                await DataGrid.ShowColumnsAsync(_initialColumns, "Clear");
            }

            await DataGrid.Refresh(stateChanged: false);
        }
        catch (NullReferenceException)
        {
        }
    }

    public bool HasCustomColumns()
    {
        // Both lists are sorted, so reordering columns does not count as a change: initial [A, B]
        // with current [B, A] gives false, while hiding B gives a length mismatch and true.
        var columns = DataGrid?.Columns?.Where(x => x.Visible).Select(y => y.Field).OrderBy(x => x).ToArray();

        if (_initialColumns?.Length != columns.Length)
        {
            return true;
        }

        for (int i = 0; i < columns.Length; i++)
        {
            if (columns[i] != _initialColumns[i])
            {
                return true;
            }
        }

        return false;
    }

    #endregion Grid state

    #region Export

    /// <summary>
    /// In Excel export, Location and ChartObjectId cells of dimension and expression rows get
    /// descriptive text in place of the stored value; every other cell keeps the grid's value.
    /// </summary>
    public void ExcelQueryCellInfoHandler(ExcelQueryCellInfoEventArgs<T> args)
    {
        string? s = null;

        switch (args.Data)
        {
            case DimensionViewModel dimension when args.Column.Field == "Location":
                s = dimension.LocationDescription;
                break;

            case DimensionViewModel dimension when args.Column.Field == "ChartObjectId":
                s = dimension.ChartObject;
                break;

            case ExpressionViewModel expression when args.Column.Field == "Location":
                s = expression.LocationDescription;
                break;

            case ExpressionViewModel expression when args.Column.Field == "ChartObjectId":
                s = expression.ChartObject;
                break;

            default:
                break;
        }

        if (s != null)
        {
            args.Cell.Value = s;
        }
    }

    #endregion Export

    /// <summary>
    /// Each listed type name maps to itself and any other type maps to an empty string; the result
    /// is the session-state key, the localization prefix and the type name in the selection label.
    /// </summary>
    public string TypeCommonName => typeof(T).Name switch
    {
        nameof(FieldViewModel) => nameof(FieldViewModel),
        "SystemFieldViewModel" => "SystemFieldViewModel",
        nameof(VariableViewModel) => nameof(VariableViewModel),
        nameof(ExpressionViewModel) => nameof(ExpressionViewModel),
        nameof(DimensionViewModel) => nameof(DimensionViewModel),
        "MeasureViewModel" => "MeasureViewModel",
        nameof(TableViewModel) => nameof(TableViewModel),
        nameof(FunctionViewModel) => nameof(FunctionViewModel),
        nameof(BookmarkViewModel) => nameof(BookmarkViewModel),
        "VisualizationViewModel" => "VisualizationViewModel",
        "AlertViewModel" => "AlertViewModel",
        nameof(CollectorViewModel) => nameof(CollectorViewModel),
        _ => string.Empty,
    };

    public void ShowItemDetail(MetaIdViewModel metaId)
    {
        // The detail dialog always receives a single-item array; Show is called only if the dialog
        // reference is bound.
        DetailMetaIds = [metaId];
        ItemDetailsDialog?.Show();
    }

    public void OnCloseItemDetail()
    {
        DetailItem = default;
        DetailMetaIds = null;
    }

    public string GetSheetUrl(string sheetId)
    {
        return _collector != null ? ViewUtil.GetSheetUrl(_collector, sheetId) : string.Empty;
    }

    public string GetThumbnailUrl(string path)
    {
        return _collector != null ? ViewUtil.GetThumbnailUrl(_collector, path) : string.Empty;
    }

    /// <summary>
    /// Returns a cached (or newly computed) dropdown list for the given field name.
    /// Caching prevents the dropdown list from being recomputed on every render cycle.
    /// </summary>
    public List<DropdownItem> GetDropdownList(string fieldname)
    {
        // Each field's list is built once and served from the cache afterwards; building it the
        // first time waits on GetDropdownSource synchronously.
        if (_dropdownCache.TryGetValue(fieldname, out var cached))
            return cached;

        var result = DropdownListFactory.GetDropdownList<T>(fieldname, GetDropdownSource().Result);
        _dropdownCache.Add(fieldname, result);
        return result;
    }

    #region ContextMenu

    public List<object>? GridContextMenuItems
    {
        get
        {
            // A new list is built on each access; the Ids must match the strings tested in
            // OnContextMenuClick.
            var contextMenuItems = new List<object>();

            contextMenuItems.Add(new ContextMenuItemModel() { Text = Localize("Copy value"), Id = "CopyValue" });
            contextMenuItems.Add(new ContextMenuItemModel() { Text = Localize("Filter rows"), Id = "SelectedRows" });
            contextMenuItems.Add(new ContextMenuItemModel() { Text = Localize("All filtered rows"), Id = "FilteredRows" });

            return contextMenuItems;
        }
    }

    private static string Localize(string key)
    {
        return LocalizeHelper.GetString(key);
    }

    /// <summary>
    /// "CopyValue" reads the clicked cell's property and sends it to the JavaScript function
    /// copyToClipboard, ignoring any error; the two row options make the current view's rows or the
    /// selected rows the global selection.
    /// </summary>
    public virtual async void OnContextMenuClick(ContextMenuClickEventArgs<T> args)
    {
        if (args.Item.Id == "CopyValue")
        {
            try
            {
                object val = Util.GetPropertyValue(args.RowInfo.RowData, (args.Column).Field);
                if (JSRuntime != null)
                {
                    await JSRuntime.InvokeVoidAsync("copyToClipboard", new object[] { val });
                }
            }
            catch
            {
                // IGNORE ERROR
            }
        }
        else if (args.Item.Id == "FilteredRows" || args.Item.Id == "SelectedRows")
        {
            List<T>? recs;
            if (args.Item.Id == "FilteredRows")
            {
                recs = await DataGrid.GetCurrentViewRecordsAsync();
            }
            else
            {
                recs = await DataGrid.GetSelectedRecordsAsync();
            }

            await SelectFromRows(recs);
        }
    }

    #endregion ContextMenu

    #region Selection

    /// <summary>
    /// Applies a global selection from the given rows
    /// </summary>
    public async Task SelectFromRows(List<T> recs, string? label = null)
    {
        // An empty list leaves the selection and the view unchanged.
        if (recs.Count > 0)
        {
            // True only when T is TableViewModel, since the list's runtime type is List<T>.
            bool isTable = recs is List<TableViewModel>;

            // Function rows contribute every id gathered by Distinct; all other row types are read
            // through IMetaBaseViewModel.
            var metaIds = recs is List<FunctionViewModel> ?
                recs.SelectMany(x => (x as FunctionViewModel).MetaIdCollection) :
                recs.Select(x => (x as IMetaBaseViewModel).MetaId.Id);

            var ids = await AnalysisServiceInjected.ExpandSelect(CollectorId, metaIds, isTable);

            // Without a label, the localized "Filtered by" text is formatted with the row count
            // and type name, e.g. 3 and "FieldViewModel".
            label ??= Formatter.FormatString(Localize("Filtered by"), new object[] { recs.Count, TypeCommonName });
            // The expanded ids are stored under this type's key before the reload, so UpdateView
            // fetches data that reflects the new selection.
            StateStore.SetGlobalIds($"{TypeCommonName}", label, string.Empty, ids);

            await UpdateView();
            DataGrid?.Refresh(stateChanged: false);
        }
    }

    #endregion Selection
}
