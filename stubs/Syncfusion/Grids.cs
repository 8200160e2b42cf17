// Stand-in for Syncfusion (Syncfusion.Blazor.Grids) written from the product's usages.
// SfGrid renders an HTML table of its DataSource with the registered columns; it filters, sorts, groups,
// pages, selects rows, shows a context menu, a column chooser and detail rows, and exports CSV/Excel files.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>
    /// Settings components such as columns, sort columns, page, selection, edit and group settings
    /// and the events holder receive the grid through a cascading value. When initialized they add
    /// themselves to the grid's lists or properties, and each registration re-renders the grid. On
    /// every render and every query the grid rebuilds its view from DataSource: column filters
    /// first, then the search text, then ordering by group fields and sort columns, then the
    /// current page. Selection, expanded detail rows, the edited row, the open menu and the column
    /// chooser live in the grid's own fields. Actions raise begin and complete callbacks through
    /// the registered GridEvents, and several actions stop when a begin handler sets Cancel.
    /// </summary>
    public enum Action { None, Add, BeginEdit, Cancel, ClearFiltering, ColumnState, Delete, Filtering, Grouping, Paging, Refresh, Reorder, Save, Searching, Sorting, UnGrouping }
    public enum SelectionType { Single = 0, Multiple = 1 }
    public enum TextAlign { Left = 0, Right = 1, Center = 2, Justify = 3 }
    public enum SortDirection { Ascending = 0, Descending = 1 }
    public enum ColumnType { None = 0, String = 1, Number = 2, Boolean = 3, Date = 4, DateOnly = 5, TimeOnly = 6, Integer = 7, DateTime = 8, CheckBox = 9 }
    public enum EditMode { Normal, Dialog, Batch }
    public enum AggregateType { Sum, Average, Max, Min, Count, TrueCount, FalseCount, Custom }

    public class FilterSettings
    {
        public Operator? Operator { get; set; }
    }

    public class GridFilterColumn
    {
        public string? Field { get; set; }
        public Operator Operator { get; set; }
        public object? Value { get; set; }
        public string? Predicate { get; set; } = "and";
    }

    public class GridFilterSettings
    {
        public List<GridFilterColumn> Columns { get; set; } = new();
    }

    public class ContextMenuItemModel
    {
        public string? Text { get; set; }
        public string? Id { get; set; }
        public string? Target { get; set; }
        public string? IconCss { get; set; }
    }

    public class ExcelExportProperties
    {
        public string? FileName { get; set; }
        public List<GridColumn>? Columns { get; set; }
        public bool IncludeTemplateColumn { get; set; }
    }

    public class CaptionTemplateContext
    {
        public object? Key { get; set; }
        public string? Field { get; set; }
        public string? HeaderText { get; set; }
        public int Count { get; set; }
    }

    public class AggregateTemplateContext
    {
        public string? Field { get; set; }
        public string? Sum { get; set; }
        public string? Average { get; set; }
        public string? Min { get; set; }
        public string? Max { get; set; }
        public string? Count { get; set; }
        public string? TrueCount { get; set; }
        public string? FalseCount { get; set; }
        public string? Custom { get; set; }
    }

    public class ActionEventArgs<T>
    {
        public Action RequestType { get; set; }
        public string? CurrentFilteringColumn { get; set; }
        public string? ColumnName { get; set; }
        public bool Cancel { get; set; }
        public T Data { get; set; }
        public T RowData { get; set; }
        public string? SearchString { get; set; }
    }

    public class RowInfo<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
        public int CellIndex { get; set; }
    }

    public class ContextMenuClickEventArgs<T>
    {
        public ContextMenuItemModel Item { get; set; }
        public GridColumn? Column { get; set; }
        public RowInfo<T> RowInfo { get; set; } = new();
    }

    public class ExcelCell { public object? Value { get; set; } }

    public class ExcelQueryCellInfoEventArgs<T>
    {
        public ExcelCell Cell { get; set; } = new();
        public GridColumn Column { get; set; }
        public T Data { get; set; }
    }

    public class RowSelectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public bool IsHeaderCheckboxClicked { get; set; }
        public bool IsInteracted { get; set; }
        public bool Cancel { get; set; }
    }

    public class RowDeselectEventArgs<T> : RowSelectEventArgs<T> { }

    public class BeforeDataBoundArgs<T>
    {
        public int Count { get; set; }
        public IEnumerable<T> Result { get; set; }
    }

    public class GridRow
    {
        internal List<string> Classes { get; } = new();
        public void AddClass(string[] classNames) => Classes.AddRange(classNames);
    }

    public class RowDataBoundEventArgs<T>
    {
        public T Data { get; set; }
        public GridRow Row { get; set; } = new();
    }

    public class DetailsExpandedEventArgs<T> { public T Data { get; set; } }
    public class DetailsCollapsedEventArgs<T> { public T Data { get; set; } }

    public class FilterDialogOpeningEventArgs
    {
        public string? ColumnName { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Parts of a grid that child components register with (cascaded to them).</summary>
    public abstract class SfGridBase : SfBaseComponent
    {
        public List<GridColumn> Columns { get; } = new();
        public GridPageSettings? PageSettings { get; set; }
        public GridSelectionSettings? SelectionSettings { get; set; }
        public GridTemplates? Templates { get; set; }
        public GridGroupSettings? GroupSettings { get; set; }
        public GridEditSettings? EditSettings { get; set; }
        public GridFilterSettings FilterSettings { get; } = new();
        public List<GridSortColumn> SortColumns { get; } = new();
        public List<GridAggregateColumn> AggregateColumns { get; } = new();
        internal object? EventsObject { get; set; }

        internal void Register(Action<SfGridBase> add)
        {
            add(this);
            Refresh();
        }
    }

    public class SfGrid<TValue> : SfGridBase
    {
        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public string? ID { get; set; }
        [Parameter] public IEnumerable<TValue>? DataSource { get; set; }
        [Parameter] public string? Height { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public object? Toolbar { get; set; }
        [Parameter] public bool AllowPaging { get; set; }
        [Parameter] public bool AllowSorting { get; set; }
        [Parameter] public bool AllowMultiSorting { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public bool AllowSelection { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowColumnResizing { get; set; }
        [Parameter] public bool AllowExcelExport { get; set; }
        [Parameter] public bool AllowPdfExport { get; set; }
        [Parameter] public bool AllowGrouping { get; set; }
        [Parameter] public bool AllowReordering { get; set; }
        [Parameter] public bool AllowTextWrap { get; set; }
        [Parameter] public bool AllowVirtualScrolling { get; set; }
        [Parameter] public bool ShowColumnChooser { get; set; }
        [Parameter] public bool ShowColumnMenu { get; set; }
        [Parameter] public bool ShowGroupDropArea { get; set; }
        [Parameter] public bool EnableStickyHeader { get; set; }
        /// <summary>
        /// Virtual scrolling and virtualization are accepted here but ignored, so every row of the
        /// view is rendered. Syncfusion renders only the rows in view when virtualization is on.
        /// </summary>
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public bool EnableAltRow { get; set; }
        [Parameter] public bool EnableHover { get; set; } = true;
        [Parameter] public bool EnableContextMenu { get; set; } = true;
        /// <summary>
        /// EnablePersistence is not read in this stub. Syncfusion saves and restores the grid state
        /// in the browser's local storage when it is set, but here state moves only through
        /// GetPersistDataAsync and SetPersistDataAsync.
        /// </summary>
        [Parameter] public bool EnablePersistence { get; set; }
        [Parameter] public bool AutoFit { get; set; }
        [Parameter] public object? ContextMenuItems { get; set; }

        private readonly List<TValue> _selected = new();
        private readonly HashSet<object> _expanded = new();
        private string? _search;
        private int _page;
        private List<TValue> _lastData = new();
        private bool _dataChanged = true;
        private (TValue Row, GridColumn? Column, int Index, double X, double Y)? _menu;
        private bool _chooserOpen;

        private GridEvents<TValue>? Events => EventsObject as GridEvents<TValue>;

        /// <summary>Rows of the current page after filtering, search and sorting.</summary>
        public IEnumerable<object> CurrentViewData => PageRows().Cast<object>();

        protected override void OnParametersSet()
        {
            var data = DataSource?.ToList() ?? new List<TValue>();
            if (data.Count != _lastData.Count || !data.SequenceEqual(_lastData)) { _lastData = data; _dataChanged = true; _expanded.Clear(); }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            var ev = Events;
            if (firstRender && ev != null)
            {
                // All three load events are raised here only after the first render, whereas
                // Syncfusion raises its load events before the grid first renders.
                await ev.Load.InvokeAsync(null);
                await ev.OnLoad.InvokeAsync(null);
                await ev.Created.InvokeAsync(null);
            }
            if (_dataChanged && ev != null)
            {
                _dataChanged = false;
                var view = FilteredRows();
                await ev.OnDataBound.InvokeAsync(new BeforeDataBoundArgs<TValue> { Count = view.Count, Result = view });
                await ev.DataBound.InvokeAsync(null);
            }
        }

        // ---- the view -------------------------------------------------------------------

        private List<TValue> FilteredRows()
        {
            IEnumerable<TValue> rows = DataSource ?? Enumerable.Empty<TValue>();
            foreach (var f in FilterSettings.Columns.ToList())
                rows = rows.Where(r => SfUtil.Compare(SfUtil.GetValue(r, f.Field), f.Operator, f.Value));
            if (!string.IsNullOrEmpty(_search))
            {
                var cols = Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.Field)).ToList();
                rows = rows.Where(r => cols.Any(c => SfUtil.Compare(SfUtil.GetValue(r, c.Field), Operator.Contains, _search)));
            }
            IOrderedEnumerable<TValue>? sorted = null;
            foreach (var key in GroupFields().Concat(SortColumns.Select(s => (s.Field, s.Direction))))
            {
                Func<TValue, object?> sel = r => SfUtil.GetValue(r, key.Item1);
                var cmp = Comparer<object?>.Create(CompareValues);
                sorted = sorted == null
                    ? (key.Item2 == SortDirection.Descending ? rows.OrderByDescending(sel, cmp) : rows.OrderBy(sel, cmp))
                    : (key.Item2 == SortDirection.Descending ? sorted.ThenByDescending(sel, cmp) : sorted.ThenBy(sel, cmp));
            }
            return (sorted ?? rows).ToList();
        }

        private IEnumerable<(string?, SortDirection)> GroupFields() =>
            AllowGrouping && GroupSettings?.Columns != null ? GroupSettings.Columns.Select(c => ((string?)c, SortDirection.Ascending)) : Enumerable.Empty<(string?, SortDirection)>();

        private static int CompareValues(object? a, object? b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        private int PageSize => AllowPaging && PageSettings != null && PageSettings.PageSize > 0 ? PageSettings.PageSize : (AllowPaging ? 12 : int.MaxValue);

        private List<TValue> PageRows()
        {
            var rows = FilteredRows();
            if (!AllowPaging) return rows;
            _page = Math.Max(0, Math.Min(_page, (rows.Count - 1) / PageSize));
            return rows.Skip(_page * PageSize).Take(PageSize).ToList();
        }

        private List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).ToList();

        // ---- methods the product calls ---------------------------------------------------

        public Task Refresh() => Refresh(true);

        public Task Refresh(bool stateChanged)
        {
            _dataChanged = true;
            _expanded.Clear();
            return InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// matchCase and ignoreAccent are ignored, and the stored predicate is never used, because
        /// FilteredRows joins every column filter with and. Syncfusion honours these arguments and
        /// can join filters with or.
        /// </summary>
        public async Task FilterByColumnAsync(string fieldName, string filterOperator, object filterValue, string predicate = "and", bool? matchCase = null, bool? ignoreAccent = null)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Filtering, CurrentFilteringColumn = fieldName, ColumnName = fieldName };
            await RaiseBegin(args);
            if (args.Cancel) return;
            FilterSettings.Columns.RemoveAll(c => c.Field == fieldName);
            FilterSettings.Columns.Add(new GridFilterColumn { Field = fieldName, Operator = SfUtil.ParseOperator(filterOperator), Value = filterValue, Predicate = predicate });
            _page = 0;
            await Rerender();
            await RaiseComplete(args);
        }

        public async Task ClearFilteringAsync()
        {
            if (FilterSettings.Columns.Count == 0) return;
            var args = new ActionEventArgs<TValue> { RequestType = Action.Filtering };
            await RaiseBegin(args);
            FilterSettings.Columns.Clear();
            await Rerender();
            await RaiseComplete(args);
        }

        public async Task SearchAsync(string searchString)
        {
            _search = searchString;
            _page = 0;
            await Rerender();
            // Search raises only ActionComplete here. Syncfusion also raises ActionBegin with
            // RequestType Searching, which can cancel the search.
            await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.Searching, SearchString = searchString });
        }

        public Task<List<TValue>> GetSelectedRecordsAsync() => Task.FromResult(_selected.ToList());

        public Task<List<TValue>> GetCurrentViewRecordsAsync() => Task.FromResult(PageRows());

        public Task<object> GetFilteredRecordsAsync(bool ignoreGrouping = false) => Task.FromResult<object>(FilteredRows());

        public Task<List<GridColumn>> GetColumnsAsync(bool isRefresh = false) => Task.FromResult(Columns.ToList());

        public Task<int> GetRowIndexByPrimaryKeyAsync(object primaryKey, bool isVirtualIndex = false)
        {
            var key = Columns.FirstOrDefault(c => c.IsPrimaryKey) ?? Columns.FirstOrDefault(c => !string.IsNullOrEmpty(c.Field) && c.Type != ColumnType.CheckBox);
            var rows = PageRows();
            return Task.FromResult(key == null ? -1 : rows.FindIndex(r => Equals(SfUtil.GetValue(r, key.Field), primaryKey)));
        }

        public async Task SelectRowsAsync(int[] rowIndexes)
        {
            var rows = PageRows();
            foreach (var i in rowIndexes.Where(i => i >= 0 && i < rows.Count))
                await Select(rows[i], i, false, false);
            await Rerender();
        }

        public async Task ClearSelectionAsync()
        {
            foreach (var row in _selected.ToList()) await Deselect(row, -1, false, false);
            await Rerender();
        }

        public async Task ExpandCollapseDetailRowAsync(TValue data)
        {
            var ev = Events;
            if (_expanded.Remove(data!)) { if (ev != null) await ev.DetailsCollapsed.InvokeAsync(new DetailsCollapsedEventArgs<TValue> { Data = data }); }
            else { _expanded.Add(data!); if (ev != null) await ev.DetailsExpanded.InvokeAsync(new DetailsExpandedEventArgs<TValue> { Data = data }); }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// showBy and hideBy are ignored: a column matches when either its Field or its HeaderText
        /// is among the names. Syncfusion picks columns by the kind that argument names.
        /// </summary>
        public async Task ShowColumnsAsync(string[] columnNames, string showBy = "Field") => await SetVisible(columnNames, true);

        public async Task HideColumnsAsync(string[] columnNames, string hideBy = "Field") => await SetVisible(columnNames, false);

        private async Task SetVisible(string[] names, bool visible)
        {
            foreach (var c in Columns.Where(c => names.Contains(c.Field) || names.Contains(c.HeaderText))) c.Visible = visible;
            await Rerender();
            await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.ColumnState });
        }

        public Task OpenColumnChooserAsync(double? x = null, double? y = null)
        {
            _chooserOpen = true;
            return Rerender();
        }

        /// <summary>
        /// The persisted JSON holds only column visibility and the sort fields, with ascending
        /// stored in Visible. This is not the state format Syncfusion produces.
        /// </summary>
        public Task<string> GetPersistDataAsync() => Task.FromResult(JsonSerializer.Serialize(new PersistState
        {
            Columns = Columns.Select(c => new PersistColumn { Field = c.Field, Visible = c.Visible }).ToList(),
            Sort = SortColumns.Select(s => new PersistColumn { Field = s.Field, Visible = s.Direction == SortDirection.Ascending }).ToList(),
        }));

        public Task SetPersistDataAsync(string persistData)
        {
            var state = JsonSerializer.Deserialize<PersistState>(persistData) ?? throw new ArgumentException(nameof(persistData));
            foreach (var c in state.Columns ?? new())
                foreach (var col in Columns.Where(x => x.Field == c.Field)) col.Visible = c.Visible;
            if (state.Sort != null)
            {
                SortColumns.Clear();
                SortColumns.AddRange(state.Sort.Select(s => new GridSortColumn { Field = s.Field, Direction = s.Visible ? SortDirection.Ascending : SortDirection.Descending }));
            }
            return Rerender();
        }

        private class PersistColumn { public string? Field { get; set; } public bool Visible { get; set; } }
        private class PersistState { public List<PersistColumn>? Columns { get; set; } public List<PersistColumn>? Sort { get; set; } }

        // ---- editing (GridEditSettings, toolbar items Add/Edit/Delete/Update/Cancel) --------

        private TValue? _editRow;
        private TValue? _editData;
        private bool _editing, _adding;

        public async Task AddRecordAsync()
        {
            if (EditSettings?.AllowAdding != true || _editing) return;
            var args = new ActionEventArgs<TValue> { RequestType = Action.Add };
            await RaiseBegin(args);
            if (args.Cancel) return;
            _editData = Activator.CreateInstance<TValue>();
            foreach (var c in Columns.Where(c => c.DefaultValue != null && !string.IsNullOrEmpty(c.Field))) SetField(_editData, c.Field!, c.DefaultValue);
            (_editRow, _editing, _adding) = (default, true, true);
            await Rerender();
        }

        public async Task StartEditAsync()
        {
            if (EditSettings?.AllowEditing != true || _editing || _selected.Count == 0) return;
            var row = _selected[0];
            var args = new ActionEventArgs<TValue> { RequestType = Action.BeginEdit, Data = row, RowData = row };
            await RaiseBegin(args);
            if (args.Cancel) return;
            _editData = (TValue)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(row, null)!;
            (_editRow, _editing, _adding) = (row, true, false);
            await Rerender();
        }

        /// <summary>Saves the row being edited: ActionBegin(Save) with Data the edited values and RowData the row, which may cancel.</summary>
        public async Task EndEditAsync()
        {
            if (!_editing) return;
            var args = new ActionEventArgs<TValue> { RequestType = Action.Save, Data = _editData!, RowData = _adding ? _editData! : _editRow! };
            await RaiseBegin(args);
            if (args.Cancel) return;
            var row = _adding ? _editData! : _editRow!;
            if (_adding) { if (DataSource is IList<TValue> list) list.Insert(0, row); }
            else foreach (var prop in typeof(TValue).GetProperties().Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0)) prop.SetValue(row, prop.GetValue(_editData));
            (_editing, _adding, _editRow, _editData) = (false, false, default, default);
            await Rerender();
            await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.Save, Data = row, RowData = row });
        }

        public async Task CloseEditAsync()
        {
            if (!_editing) return;
            (_editing, _adding, _editRow, _editData) = (false, false, default, default);
            await Rerender();
            await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.Cancel });
        }

        public async Task DeleteRecordAsync()
        {
            if (EditSettings?.AllowDeleting != true) return;
            foreach (var row in _selected.ToList())
            {
                var args = new ActionEventArgs<TValue> { RequestType = Action.Delete, Data = row, RowData = row };
                await RaiseBegin(args);
                if (args.Cancel) continue;
                _selected.Remove(row);
                if (DataSource is IList<TValue> list) list.Remove(row);
                await Rerender();
                await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.Delete, Data = row, RowData = row });
            }
        }

        private static void SetField(object? target, string field, object? value)
        {
            var prop = target?.GetType().GetProperty(field);
            if (prop != null && prop.CanWrite && SfUtil.TryConvert(value, prop.PropertyType, out var v)) prop.SetValue(target, v);
        }

        /// <summary>
        /// Only these toolbar names do anything here. Built-in Syncfusion items such as
        /// ColumnChooser, PdfExport and Print still render as buttons, but clicking them does
        /// nothing.
        /// </summary>
        private Task ToolbarClick(string item) => item.ToLowerInvariant() switch
        {
            "add" => AddRecordAsync(),
            "edit" => StartEditAsync(),
            "delete" => DeleteRecordAsync(),
            "update" => EndEditAsync(),
            "cancel" => CloseEditAsync(),
            "excelexport" => ExportToExcelAsync(),
            "csvexport" => ExportToCsvAsync(),
            _ => Task.CompletedTask,
        };

        private void BuildEditRow(RenderTreeBuilder b, List<GridColumn> cols, bool hasDetail)
        {
            b.OpenElement(200, "tr");
            b.AddAttribute(201, "class", "e-editedrow");
            if (hasDetail) { b.OpenElement(202, "td"); b.CloseElement(); }
            foreach (var c in cols)
            {
                b.OpenElement(203, "td");
                b.SetKey(c);
                var prop = string.IsNullOrEmpty(c.Field) ? null : typeof(TValue).GetProperty(c.Field);
                if (c.EditTemplate != null) b.AddContent(204, c.EditTemplate, _editData);
                else if (prop == null || !prop.CanWrite || !c.AllowEditing || (c.IsPrimaryKey && !_adding)) b.AddContent(205, SfUtil.Format(SfUtil.GetValue(_editData, c.Field), c.Format));
                else
                {
                    var field = c.Field!;
                    bool isBool = (Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType) == typeof(bool);
                    b.OpenElement(206, "input");
                    b.AddAttribute(207, "class", "e-input");
                    b.AddAttribute(208, "type", isBool ? "checkbox" : "text");
                    if (isBool) b.AddAttribute(209, "checked", SfUtil.GetValue(_editData, field) is true);
                    else b.AddAttribute(210, "value", Convert.ToString(SfUtil.GetValue(_editData, field), CultureInfo.InvariantCulture));
                    b.AddAttribute(211, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetField(_editData, field, e.Value)));
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        public Task ExportToCsvAsync(ExcelExportProperties? properties = null)
        {
            var (cols, rows) = ExportTable(properties);
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", cols.Select(c => Csv(c.HeaderText ?? c.Field))));
            foreach (var row in rows) sb.AppendLine(string.Join(",", row.Select(v => Csv(Convert.ToString(v, CultureInfo.InvariantCulture)))));
            return Download(properties?.FileName ?? "Export.csv", Encoding.UTF8.GetBytes(sb.ToString()));
        }

        public Task ExportToExcelAsync(ExcelExportProperties? properties = null)
        {
            var (cols, rows) = ExportTable(properties);
            var sheet = rows.Select(r =>
            {
                var d = new Dictionary<string, object?>();
                for (int i = 0; i < cols.Count; i++) d[UniqueName(d, cols[i].HeaderText ?? cols[i].Field ?? $"Column{i + 1}")] = r[i];
                return d;
            }).ToList();
            using var ms = new MemoryStream();
            MiniExcelLibs.MiniExcel.SaveAs(ms, sheet);
            return Download(properties?.FileName ?? "Export.xlsx", ms.ToArray());
        }

        private static string UniqueName(Dictionary<string, object?> d, string name)
        {
            var n = name;
            for (int i = 2; d.ContainsKey(n); i++) n = $"{name} {i}";
            return n;
        }

        private static string Csv(string? s) => s == null ? "" : (s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s);

        private (List<GridColumn>, List<object?[]>) ExportTable(ExcelExportProperties? properties)
        {
            var cols = (properties?.Columns ?? Columns).Where(c => c.Visible && !string.IsNullOrEmpty(c.Field)).ToList();
            var handler = Events?.ExcelQueryCellInfoEvent;
            var rows = FilteredRows().Select(r => cols.Select(c =>
            {
                var args = new ExcelQueryCellInfoEventArgs<TValue> { Column = c, Data = r };
                args.Cell.Value = SfUtil.GetValue(r, c.Field);
                handler?.Invoke(args);
                return args.Cell.Value;
            }).ToArray()).ToList();
            return (cols, rows);
        }

        /// <summary>
        /// Both exports hand the file to a JavaScript download function that the page must define,
        /// and Excel files are written through MiniExcel as a plain sheet. Syncfusion builds export
        /// files with its own export library and scripts.
        /// </summary>
        private async Task Download(string fileName, byte[] content) =>
            await JS.InvokeVoidAsync("sfBlazorStandIn.download", fileName, Convert.ToBase64String(content));

        // ---- events -----------------------------------------------------------------------

        private async Task RaiseBegin(ActionEventArgs<TValue> args)
        {
            var ev = Events;
            if (ev == null) return;
            await ev.ActionBegin.InvokeAsync(args);
            await ev.OnActionBegin.InvokeAsync(args);
        }

        private async Task RaiseComplete(ActionEventArgs<TValue> args)
        {
            var ev = Events;
            if (ev == null) return;
            await ev.ActionComplete.InvokeAsync(args);
            await ev.OnActionComplete.InvokeAsync(args);
        }

        private Task Rerender()
        {
            _dataChanged = true;
            return InvokeAsync(StateHasChanged);
        }

        private bool IsSelected(TValue row) => _selected.Contains(row);

        private async Task<bool> Select(TValue row, int index, bool interacted, bool header)
        {
            if (IsSelected(row)) return false;
            var args = new RowSelectEventArgs<TValue> { Data = row, RowIndex = index, IsInteracted = interacted, IsHeaderCheckboxClicked = header };
            var ev = Events;
            if (ev != null) await ev.RowSelecting.InvokeAsync(args);
            if (args.Cancel) return false;
            if (SelectionSettings?.Type == SelectionType.Single) _selected.Clear();
            _selected.Add(row);
            if (ev != null) await ev.RowSelected.InvokeAsync(args);
            return true;
        }

        private async Task<bool> Deselect(TValue row, int index, bool interacted, bool header)
        {
            if (!IsSelected(row)) return false;
            var args = new RowDeselectEventArgs<TValue> { Data = row, RowIndex = index, IsInteracted = interacted, IsHeaderCheckboxClicked = header };
            var ev = Events;
            if (ev != null) await ev.RowDeselecting.InvokeAsync(args);
            if (args.Cancel) return false;
            _selected.Remove(row);
            if (ev != null) await ev.RowDeselected.InvokeAsync(args);
            return true;
        }

        private async Task OnRowClick(TValue row, int index, MouseEventArgs e, bool checkbox)
        {
            _menu = null;
            if (!AllowSelection) return;
            // Shift-click range selection is not supported here, so Ctrl-click, a checkbox click
            // or a grid with a checkbox column toggles rows one at a time. Syncfusion's multiple
            // mode also selects ranges with Shift.
            bool multi = SelectionSettings?.Type == SelectionType.Multiple && (checkbox || e.CtrlKey || Columns.Any(c => c.Type == ColumnType.CheckBox));
            if (IsSelected(row) && (multi || SelectionSettings?.EnableToggle == true)) await Deselect(row, index, true, false);
            else
            {
                if (!multi) foreach (var other in _selected.Where(x => !Equals(x, row)).ToList()) await Deselect(other, -1, true, false);
                await Select(row, index, true, false);
            }
            StateHasChanged();
        }

        private async Task OnHeaderCheckbox()
        {
            var rows = PageRows();
            if (rows.Count == 0) return;
            bool all = rows.All(IsSelected);
            if (all) { var first = rows[0]; await Deselect(first, 0, true, true); foreach (var r in rows.Skip(1)) _selected.Remove(r); }
            else { var first = rows.FirstOrDefault(r => !IsSelected(r))!; await Select(first, rows.IndexOf(first), true, true); foreach (var r in rows) if (!IsSelected(r)) _selected.Add(r); }
            StateHasChanged();
        }

        private async Task OnSort(GridColumn col, MouseEventArgs e)
        {
            // Column-level AllowSorting is not checked, so a column with AllowSorting false still
            // sorts on a header click here, unlike in Syncfusion.
            if (!AllowSorting || string.IsNullOrEmpty(col.Field)) return;
            var args = new ActionEventArgs<TValue> { RequestType = Action.Sorting, ColumnName = col.Field };
            await RaiseBegin(args);
            if (args.Cancel) return;
            var existing = SortColumns.FirstOrDefault(s => s.Field == col.Field);
            if (!(AllowMultiSorting && e.CtrlKey)) SortColumns.RemoveAll(s => s != existing);
            if (existing == null) SortColumns.Add(new GridSortColumn { Field = col.Field, Direction = SortDirection.Ascending });
            else if (existing.Direction == SortDirection.Ascending) existing.Direction = SortDirection.Descending;
            else SortColumns.Remove(existing);
            StateHasChanged();
            await RaiseComplete(args);
        }

        private async Task OnMenuItem(ContextMenuItemModel item)
        {
            if (_menu is not { } m) return;
            _menu = null;
            var args = new ContextMenuClickEventArgs<TValue> { Item = item, Column = m.Column, RowInfo = new RowInfo<TValue> { RowData = m.Row, RowIndex = m.Index, CellIndex = m.Column == null ? -1 : Columns.IndexOf(m.Column) } };
            var ev = Events;
            if (ev != null)
            {
                await ev.ContextMenuClick.InvokeAsync(args);
                await ev.ContextMenuItemClicked.InvokeAsync(args);
                await ev.OnContextMenuClick.InvokeAsync(args);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Strings among the items become plain custom items whose Text and Id are the string
        /// itself. Syncfusion's built-in item names such as Copy or Edit get no built-in action
        /// here, only the click events.
        /// </summary>
        private IEnumerable<ContextMenuItemModel> MenuItems() => ContextMenuItems is IEnumerable items
            ? items.Cast<object>().Select(i => i as ContextMenuItemModel ?? new ContextMenuItemModel { Text = i?.ToString(), Id = i?.ToString() })
            : Enumerable.Empty<ContextMenuItemModel>();

        private Task OnFilterInput(GridColumn col, string? text)
        {
            if (string.IsNullOrEmpty(text))
            {
                FilterSettings.Columns.RemoveAll(c => c.Field == col.Field);
                return FilterSettings.Columns.Count == 0 ? ClearAfterRemove() : Rerender();
            }
            var op = (col.FilterSettings ?? col.Filter)?.Operator ?? Operator.StartsWith;
            return FilterByColumnAsync(col.Field!, op.ToString(), text);
        }

        private async Task ClearAfterRemove()
        {
            await Rerender();
            await RaiseComplete(new ActionEventArgs<TValue> { RequestType = Action.Filtering });
        }

        // ---- rendering --------------------------------------------------------------------

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var cols = VisibleColumns;
            var rows = PageRows();
            var detail = Templates?.DetailTemplate;
            bool hasDetail = detail != null;
            int span = cols.Count + (hasDetail ? 1 : 0);

            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-grid " + CssClass).Trim());
            b.AddAttribute(2, "id", ID);
            b.AddAttribute(3, "style", $"overflow:auto;{(SfUtil.Size(Height) is { } h && h != "100%" ? $"max-height:{h};" : "")}{(SfUtil.Size(Width) is { } w ? $"width:{w};" : "")}");

            b.OpenComponent<CascadingValue<SfGridBase>>(4);
            b.AddComponentParameter(5, "Value", this);
            b.AddComponentParameter(6, "IsFixed", true);
            b.AddComponentParameter(7, "ChildContent", ChildContent);
            b.CloseComponent();

            if (Toolbar is IEnumerable items and not string)
            {
                b.OpenElement(180, "div");
                b.AddAttribute(181, "class", "e-toolbar");
                foreach (var item in items.Cast<object>().Select(x => x?.ToString() ?? ""))
                {
                    if (item.Equals("Search", StringComparison.OrdinalIgnoreCase))
                    {
                        b.OpenElement(182, "input");
                        b.AddAttribute(183, "class", "e-input e-search");
                        b.AddAttribute(184, "placeholder", item);
                        b.AddAttribute(185, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SearchAsync(e.Value?.ToString() ?? "")));
                        b.CloseElement();
                        continue;
                    }
                    b.OpenElement(186, "button");
                    b.AddAttribute(187, "class", "e-btn");
                    b.AddAttribute(188, "onclick", EventCallback.Factory.Create(this, () => ToolbarClick(item)));
                    b.AddContent(189, item);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            if (Templates?.ToolbarTemplate is { } tt) { b.OpenElement(8, "div"); b.AddAttribute(9, "class", "e-toolbar"); b.AddContent(10, tt, this); b.CloseElement(); }
            else if (Templates?.Toolbar is { } tb) { b.OpenElement(11, "div"); b.AddAttribute(12, "class", "e-toolbar"); b.AddContent(13, tb, this); b.CloseElement(); }

            if (_chooserOpen)
            {
                b.OpenElement(14, "div");
                b.AddAttribute(15, "class", "e-ccdlg e-popup");
                foreach (var c in Columns.Where(c => c.ShowInColumnChooser && !string.IsNullOrEmpty(c.Field)))
                {
                    b.OpenElement(16, "label");
                    b.SetKey(c);
                    b.OpenElement(17, "input");
                    b.AddAttribute(18, "type", "checkbox");
                    b.AddAttribute(19, "checked", c.Visible);
                    // Each checkbox change applies at once through SetVisible, and the OK button
                    // only closes the popup. Syncfusion's column chooser applies its changes on
                    // OK.
                    b.AddAttribute(20, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetVisible(new[] { c.Field! }, e.Value is true)));
                    b.CloseElement();
                    b.AddContent(21, " " + (c.HeaderText ?? c.Field));
                    b.CloseElement();
                }
                b.OpenElement(22, "button");
                b.AddAttribute(23, "onclick", EventCallback.Factory.Create(this, () => _chooserOpen = false));
                b.AddContent(24, "OK");
                b.CloseElement();
                b.CloseElement();
            }

            b.OpenElement(25, "table");
            b.AddAttribute(26, "class", "e-table" + (AllowTextWrap ? " e-wrap" : ""));
            b.OpenElement(27, "thead");
            b.OpenElement(28, "tr");
            if (hasDetail) { b.OpenElement(29, "th"); b.CloseElement(); }
            foreach (var c in cols)
            {
                b.OpenElement(30, "th");
                b.SetKey(c);
                b.AddAttribute(31, "style", ColumnStyle(c));
                b.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnSort(c, e)));
                if (c.Type == ColumnType.CheckBox)
                {
                    b.OpenElement(33, "input");
                    b.AddAttribute(34, "type", "checkbox");
                    b.AddAttribute(35, "checked", rows.Count > 0 && rows.All(IsSelected));
                    b.AddAttribute(36, "onclick", EventCallback.Factory.Create(this, OnHeaderCheckbox));
                    b.AddEventStopPropagationAttribute(37, "onclick", true);
                    b.CloseElement();
                }
                else if (c.HeaderTemplate != null) b.AddContent(38, c.HeaderTemplate, c);
                else b.AddContent(39, c.HeaderText ?? c.Field);
                var sort = SortColumns.FirstOrDefault(s => s.Field == c.Field && c.Field != null);
                if (sort != null) b.AddContent(40, sort.Direction == SortDirection.Ascending ? " \u25B2" : " \u25BC");
                b.CloseElement();
            }
            b.CloseElement();
            if (AllowFiltering)
            {
                b.OpenElement(41, "tr");
                b.AddAttribute(42, "class", "e-filterbar");
                if (hasDetail) { b.OpenElement(43, "th"); b.CloseElement(); }
                foreach (var c in cols)
                {
                    b.OpenElement(44, "th");
                    b.SetKey(c);
                    if (c.FilterUi != null) b.AddContent(45, c.FilterUi, c);
                    else if (!string.IsNullOrEmpty(c.Field) && c.AllowFiltering && c.Type != ColumnType.CheckBox)
                    {
                        b.OpenElement(46, "input");
                        b.AddAttribute(47, "class", "e-input");
                        b.AddAttribute(48, "value", FilterSettings.Columns.FirstOrDefault(f => f.Field == c.Field)?.Value?.ToString());
                        b.AddAttribute(49, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnFilterInput(c, e.Value?.ToString())));
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();

            b.OpenElement(50, "tbody");
            if (_editing && _adding) BuildEditRow(b, cols, hasDetail);
            object? groupKey = null;
            // Only the first group field gets caption rows, and further group fields only order
            // the rows. Syncfusion nests a caption level for each grouped column and also lets
            // users change grouping by drag and drop, which this stub does not.
            var groupField = GroupFields().Select(g => g.Item1).FirstOrDefault();
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                int index = i;
                if (groupField != null)
                {
                    var key = SfUtil.GetValue(row, groupField);
                    if (i == 0 || !Equals(key, groupKey))
                    {
                        groupKey = key;
                        b.OpenElement(51, "tr");
                        b.AddAttribute(52, "class", "e-groupcaptionrow");
                        b.OpenElement(53, "td");
                        b.AddAttribute(54, "colspan", span);
                        var ctx = new CaptionTemplateContext { Key = key, Field = groupField, HeaderText = Columns.FirstOrDefault(c => c.Field == groupField)?.HeaderText, Count = rows.Count(r => Equals(SfUtil.GetValue(r, groupField), key)) };
                        if (GroupSettings?.CaptionTemplate != null) b.AddContent(55, GroupSettings.CaptionTemplate, ctx);
                        else b.AddContent(56, $"{ctx.HeaderText ?? groupField}: {key} ({ctx.Count})");
                        b.CloseElement();
                        b.CloseElement();
                    }
                }
                if (_editing && !_adding && Equals(row, _editRow)) { BuildEditRow(b, cols, hasDetail); continue; }
                var bound = new RowDataBoundEventArgs<TValue> { Data = row };
                Events?.RowDataBound?.Invoke(bound);
                b.OpenElement(57, "tr");
                b.AddAttribute(58, "class", string.Join(" ", new[] { "e-row", IsSelected(row) ? "e-active" : null, EnableAltRow && i % 2 == 1 ? "e-altrow" : null }.Concat(bound.Row.Classes).Where(x => x != null)));
                b.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnRowClick(row, index, e, false)));
                if (EditSettings?.AllowEditing == true) b.AddAttribute(190, "ondblclick", EventCallback.Factory.Create(this, async () => { if (!IsSelected(row)) await OnRowClick(row, index, new MouseEventArgs(), false); await StartEditAsync(); }));
                if (hasDetail)
                {
                    b.OpenElement(60, "td");
                    b.AddAttribute(61, "class", "e-detailrowcollapse");
                    b.AddAttribute(62, "onclick", EventCallback.Factory.Create(this, () => ExpandCollapseDetailRowAsync(row)));
                    b.AddEventStopPropagationAttribute(63, "onclick", true);
                    b.AddContent(64, _expanded.Contains(row!) ? "\u25BE" : "\u25B8");
                    b.CloseElement();
                }
                foreach (var c in cols)
                {
                    b.OpenElement(65, "td");
                    b.SetKey(c);
                    b.AddAttribute(66, "style", ColumnStyle(c));
                    if (EnableContextMenu && ContextMenuItems != null)
                    {
                        b.AddAttribute(67, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, e => _menu = (row, c, index, e.ClientX, e.ClientY)));
                        b.AddEventPreventDefaultAttribute(68, "oncontextmenu", true);
                    }
                    if (c.Type == ColumnType.CheckBox)
                    {
                        b.OpenElement(69, "input");
                        b.AddAttribute(70, "type", "checkbox");
                        b.AddAttribute(71, "checked", IsSelected(row));
                        b.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnRowClick(row, index, e, true)));
                        b.AddEventStopPropagationAttribute(73, "onclick", true);
                        b.CloseElement();
                    }
                    else if (c.CellTemplate is { } t) b.AddContent(74, t, row);
                    else b.AddContent(75, SfUtil.Format(SfUtil.GetValue(row, c.Field), c.Format));
                    b.CloseElement();
                }
                b.CloseElement();
                if (hasDetail && _expanded.Contains(row!))
                {
                    b.OpenElement(76, "tr");
                    b.AddAttribute(77, "class", "e-detailrow");
                    b.OpenElement(78, "td");
                    b.AddAttribute(79, "colspan", span);
                    b.AddContent(80, detail!, row);
                    b.CloseElement();
                    b.CloseElement();
                }
            }
            b.CloseElement();

            if (AggregateColumns.Count > 0)
            {
                var all = FilteredRows();
                b.OpenElement(81, "tfoot");
                b.OpenElement(82, "tr");
                if (hasDetail) { b.OpenElement(83, "td"); b.CloseElement(); }
                foreach (var c in cols)
                {
                    b.OpenElement(84, "td");
                    b.SetKey(c);
                    b.AddAttribute(85, "style", ColumnStyle(c));
                    var agg = AggregateColumns.FirstOrDefault(a => a.Field == c.Field && c.Field != null);
                    if (agg != null)
                    {
                        var ctx = Aggregate(agg, all);
                        // In the default footer, TrueCount, FalseCount and Custom fall back to the
                        // sum, and Custom is never computed. Syncfusion shows each aggregate type
                        // and runs custom aggregates through a user function.
                        if (agg.FooterTemplate != null) b.AddContent(86, agg.FooterTemplate, ctx);
                        else b.AddContent(87, agg.Type switch { AggregateType.Average => ctx.Average, AggregateType.Min => ctx.Min, AggregateType.Max => ctx.Max, AggregateType.Count => ctx.Count, _ => ctx.Sum });
                    }
                    b.CloseElement();
                }
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();

            // The pager shows only previous and next buttons. PageSizes and PageCount are not
            // read, so there is no page-size dropdown or numbered page list as in Syncfusion.
            if (AllowPaging)
            {
                int count = FilteredRows().Count, pages = Math.Max(1, (count + PageSize - 1) / PageSize);
                b.OpenElement(88, "div");
                b.AddAttribute(89, "class", "e-pager");
                b.OpenElement(90, "button");
                b.AddAttribute(91, "disabled", _page == 0);
                b.AddAttribute(92, "onclick", EventCallback.Factory.Create(this, () => _page--));
                b.AddContent(93, "\u2039");
                b.CloseElement();
                b.AddContent(94, $" {_page + 1} / {pages} ({count}) ");
                b.OpenElement(95, "button");
                b.AddAttribute(96, "disabled", _page >= pages - 1);
                b.AddAttribute(97, "onclick", EventCallback.Factory.Create(this, () => _page++));
                b.AddContent(98, "\u203A");
                b.CloseElement();
                b.CloseElement();
            }

            if (_menu is { } m)
            {
                b.OpenElement(99, "ul");
                b.AddAttribute(100, "class", "e-contextmenu e-popup");
                b.AddAttribute(101, "style", FormattableString.Invariant($"position:fixed;left:{m.X}px;top:{m.Y}px;"));
                foreach (var item in MenuItems())
                {
                    b.OpenElement(102, "li");
                    b.AddAttribute(103, "onclick", EventCallback.Factory.Create(this, () => OnMenuItem(item)));
                    b.AddContent(104, item.Text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private static string ColumnStyle(GridColumn c) =>
            $"text-align:{(c.TextAlign == TextAlign.Justify ? "justify" : c.TextAlign.ToString().ToLowerInvariant())};"
            + (SfUtil.Size(c.Width) is { } w ? $"width:{w};" : "") + (SfUtil.Size(c.MinWidth) is { } mw ? $"min-width:{mw};" : "");

        private static AggregateTemplateContext Aggregate(GridAggregateColumn agg, List<TValue> rows)
        {
            var values = rows.Select(r => SfUtil.GetValue(r, agg.Field)).ToList();
            var nums = values.Select(v => double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (double?)d : null).Where(d => d.HasValue).Select(d => d!.Value).ToList();
            string F(double v) => SfUtil.Format(v, agg.Format);
            return new AggregateTemplateContext
            {
                Field = agg.Field,
                Sum = F(nums.Sum()),
                Average = nums.Count > 0 ? F(nums.Average()) : "",
                Min = nums.Count > 0 ? F(nums.Min()) : "",
                Max = nums.Count > 0 ? F(nums.Max()) : "",
                Count = values.Count.ToString(CultureInfo.CurrentCulture),
                TrueCount = values.Count(v => v is true).ToString(CultureInfo.CurrentCulture),
                FalseCount = values.Count(v => v is false).ToString(CultureInfo.CurrentCulture),
            };
        }
    }

    /// <summary>Base of the grid's settings components: they register with the cascaded grid.</summary>
    public abstract class GridChildBase : SfBaseComponent
    {
        [CascadingParameter] public SfGridBase? Grid { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class GridColumns : GridChildBase { }
    public class GridSortSettings : GridChildBase { }
    public class GridSortColumns : GridChildBase { }
    public class GridAggregates : GridChildBase { }
    public class GridAggregate : GridChildBase { }
    public class GridAggregateColumns : GridChildBase { }

    public class GridColumn : GridChildBase, IDisposable
    {
        [Parameter] public string? Field { get; set; }
        [Parameter] public string? HeaderText { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? MinWidth { get; set; }
        [Parameter] public string? MaxWidth { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        /// <summary>
        /// HeaderTextAlign and MaxWidth are ignored, so headers take the cells' TextAlign.
        /// Syncfusion aligns headers by HeaderTextAlign when it is set.
        /// </summary>
        [Parameter] public TextAlign? HeaderTextAlign { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string? Format { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public bool IsIdentity { get; set; }
        [Parameter] public bool AutoFit { get; set; }
        [Parameter] public bool AllowFiltering { get; set; } = true;
        [Parameter] public bool AllowSorting { get; set; } = true;
        [Parameter] public bool AllowEditing { get; set; } = true;
        [Parameter] public bool ShowInColumnChooser { get; set; } = true;
        [Parameter] public string? LinkedPropertyName { get; set; }
        [Parameter] public object? DefaultValue { get; set; }
        [Parameter] public FilterSettings? FilterSettings { get; set; }
        [Parameter] public FilterSettings? Filter { get; set; }
        [Parameter] public RenderFragment<object>? Template { get; set; }
        [Parameter] public RenderFragment<object>? HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object>? FilterTemplate { get; set; }
        [Parameter] public RenderFragment<object>? DisplayTemplate { get; set; }
        [Parameter] public RenderFragment<object>? EditTemplate { get; set; }

        // A column given a DisplayTemplate (the product's dropdown columns) shows it in its cells and its Template in the filter bar.
        internal RenderFragment<object>? CellTemplate => DisplayTemplate ?? Template;
        internal RenderFragment<object>? FilterUi => FilterTemplate ?? (DisplayTemplate != null ? Template : null);

        private bool? _lastVisible;

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            // Visibility changed by the column chooser or ShowColumns/HideColumns outlives re-renders
            // that pass the same Visible as before.
            var visible = Visible;
            await base.SetParametersAsync(parameters);
            var given = Visible;
            if (_lastVisible == given) Visible = visible;
            _lastVisible = given;
        }

        protected override void OnInitialized()
        {
            Grid?.Register(g => g.Columns.Add(this));
        }

        public void Dispose() => Grid?.Columns.Remove(this);
    }

    public class GridSortColumn : GridChildBase
    {
        [Parameter] public string? Field { get; set; }
        [Parameter] public SortDirection Direction { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.SortColumns.Add(this));
    }

    public class GridAggregateColumn : GridChildBase
    {
        [Parameter] public string? Field { get; set; }
        [Parameter] public AggregateType Type { get; set; }
        [Parameter] public string? Format { get; set; }
        [Parameter] public RenderFragment<object>? FooterTemplate { get; set; }
        /// <summary>
        /// GroupFooterTemplate and GroupCaptionTemplate are never rendered in this stub. Syncfusion
        /// shows them in group footers and group captions.
        /// </summary>
        [Parameter] public RenderFragment<object>? GroupFooterTemplate { get; set; }
        [Parameter] public RenderFragment<object>? GroupCaptionTemplate { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.AggregateColumns.Add(this));
    }

    public class GridPageSettings : GridChildBase
    {
        [Parameter] public int PageSize { get; set; } = 12;
        [Parameter] public object? PageSizes { get; set; }
        [Parameter] public int PageCount { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.PageSettings = this);
    }

    public class GridSelectionSettings : GridChildBase
    {
        [Parameter] public SelectionType Type { get; set; }
        [Parameter] public SelectionType SelectionType { get => Type; set => Type = value; }
        [Parameter] public bool EnableToggle { get; set; }
        /// <summary>
        /// CheckboxOnly and PersistSelection are not read here, so a click anywhere in a row
        /// selects it. Syncfusion's CheckboxOnly lets only the checkbox select.
        /// </summary>
        [Parameter] public bool CheckboxOnly { get; set; }
        [Parameter] public bool PersistSelection { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.SelectionSettings = this);
    }

    public class GridTemplates : GridChildBase
    {
        [Parameter] public RenderFragment<object>? Toolbar { get; set; }
        [Parameter] public RenderFragment<object>? ToolbarTemplate { get; set; }
        [Parameter] public RenderFragment<object>? DetailTemplate { get; set; }
        /// <summary>
        /// EmptyRecordTemplate is not used: with no rows the table body stays empty. Syncfusion
        /// shows this template, or a no-records message, instead.
        /// </summary>
        [Parameter] public RenderFragment? EmptyRecordTemplate { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.Templates = this);
    }

    public class GridEditSettings : GridChildBase
    {
        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
        /// <summary>
        /// Mode is ignored here: editing happens in an inline row of text and checkbox inputs.
        /// Syncfusion's Dialog and Batch modes edit in a dialog or cell by cell.
        /// </summary>
        [Parameter] public EditMode Mode { get; set; }
        /// <summary>
        /// Neither confirm setting is read, so Delete and Save go ahead without the confirmation
        /// dialog Syncfusion shows when these are set.
        /// </summary>
        [Parameter] public bool ShowDeleteConfirmDialog { get; set; }
        [Parameter] public bool ShowConfirmDialog { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.EditSettings = this);
    }

    public class GridGroupSettings : GridChildBase
    {
        [Parameter] public string[]? Columns { get; set; }
        [Parameter] public bool ShowDropArea { get; set; } = true;
        [Parameter] public bool ShowGroupedColumn { get; set; }
        [Parameter] public RenderFragment<object>? CaptionTemplate { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.GroupSettings ??= this);
    }

    public class GridEvents<TValue> : GridChildBase
    {
        [Parameter] public EventCallback<ActionEventArgs<TValue>> ActionBegin { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionBegin { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> ActionComplete { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionComplete { get; set; }
        [Parameter] public EventCallback<ContextMenuClickEventArgs<TValue>> ContextMenuClick { get; set; }
        [Parameter] public EventCallback<ContextMenuClickEventArgs<TValue>> ContextMenuItemClicked { get; set; }
        [Parameter] public EventCallback<ContextMenuClickEventArgs<TValue>> OnContextMenuClick { get; set; }
        [Parameter] public EventCallback<object> Load { get; set; }
        [Parameter] public EventCallback<object> OnLoad { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }
        [Parameter] public EventCallback<BeforeDataBoundArgs<TValue>> OnDataBound { get; set; }
        [Parameter] public Action<RowDataBoundEventArgs<TValue>>? RowDataBound { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelecting { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }
        [Parameter] public EventCallback<RowDeselectEventArgs<TValue>> RowDeselecting { get; set; }
        [Parameter] public EventCallback<RowDeselectEventArgs<TValue>> RowDeselected { get; set; }
        [Parameter] public EventCallback<DetailsExpandedEventArgs<TValue>> DetailsExpanded { get; set; }
        [Parameter] public EventCallback<DetailsCollapsedEventArgs<TValue>> DetailsCollapsed { get; set; }
        /// <summary>
        /// FilterDialogOpening is never raised here, because this stub has only the filter bar and
        /// no filter dialogs.
        /// </summary>
        [Parameter] public EventCallback<FilterDialogOpeningEventArgs> FilterDialogOpening { get; set; }
        [Parameter] public Action<ExcelQueryCellInfoEventArgs<TValue>>? ExcelQueryCellInfoEvent { get; set; }

        protected override void OnInitialized() => Grid?.Register(g => g.EventsObject = this);
    }
}
