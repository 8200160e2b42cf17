/*
 * Builds a text script of LOAD blocks for a collector's tables and lets the user pick tables from
 * a checkbox grid. LoadAsync fetches table-field and field views through AnalysisService and
 * groups them into one LoadTableView per table. SelectTables pushes the IsChecked flags into the
 * grid's selection. Row select and deselect events write back to IsChecked and regenerate
 * loadStatement through BuildLoadStatement. Copy hands the current text to a JavaScript clipboard
 * helper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;


namespace Ixlalix.UI.Components
{
    public partial class LoadStatementTool
    {
        [Inject]
        private SessionState Loading { get; set; }

        [Inject]
        private IAnalysisService AnalysisService { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Parameter]
        public string CollectorId { get; set; }

        [Parameter]
        public string Table { get; set; }

        private string loadStatement = string.Empty;

        private string copyMessage = string.Empty;

        private List<LoadTableView> _items;
        private SfGrid<LoadTableView> _grid;

        /// <summary>
        /// Read by BuildLoadStatement; when false, unused fields are left out instead of being
        /// written as commented-out lines.
        /// </summary>
        public bool includeUnusedFields = true;

        protected override async Task OnInitializedAsync()
        {
            _items = await LoadAsync();
        }

        private async Task<List<LoadTableView>> LoadAsync()
        {
            IEnumerable<TableFieldView> tableFieldQuery = await AnalysisService.GetViewAsync<TableFieldView>(CollectorId);
            // A null or empty Table keeps the fields of every table.
            if (!String.IsNullOrEmpty(Table))
            {
                tableFieldQuery = tableFieldQuery.Where(x => x.TableName == Table);
            }

            var fieldQuery = await AnalysisService.GetViewAsync<FieldViewModel>(CollectorId);
            // Maps a field name to TotalBytes minus Cardinal, so 1000 and 200 give 800. A name
            // missing from the lookup yields an empty sequence, and FirstOrDefault then gives 0.
            // With duplicate names, the first value is used.
            var sizes = fieldQuery.ToLookup(x => x.Name, x => x.TotalBytes - x.Cardinal);

            // Only the table whose name equals the Table parameter starts out checked, so with an
            // empty Table nothing is checked.
            var statement = tableFieldQuery
                .GroupBy(x => x.TableName)
                .Select(x => new LoadTableView
                {
                    Table = x.Key,
                    Fields = x.Select(y => new LoadField
                    {
                        Table = y.FieldName,
                        Bytes = sizes[y.FieldName].FirstOrDefault(),
                        IsUsed = y.IsUsed
                    }),
                    IsChecked = x.Key == Table // Pre-check the matching table
                })
                .ToList();

            return statement;
        }

        private async Task Reload()
        {
            Loading.bsp();
            _items = await LoadAsync();
            loadStatement = string.Empty;
            copyMessage = string.Empty;
            // The grid is refreshed after _items is replaced so it shows the new list.
            await _grid.Refresh();
            StateHasChanged();
        }

        private async Task SelectTables()
        {
            var rows = new List<int>();
            foreach (var x in _items.Where(x => x.IsChecked))
            {
                // Each checked item's row is found using its Table value as the primary key.
                rows.Add(await _grid.GetRowIndexByPrimaryKeyAsync(x.Table));
            }
            await _grid.SelectRowsAsync(rows.ToArray());
        }

        /// <summary>
        /// Builds one LOAD ... FROM block per checked table, separated by ";;". The lines
        /// after LOAD list the table's fields. Returns an empty string when no table is checked.
        /// </summary>
        private string BuildLoadStatement()
        {
            var query = _items.Where(x => x.IsChecked);
            var statement = string.Empty;
            foreach (var tableView in query)
            {
                var tableStatement = "LOAD" + Environment.NewLine;

                // The comma goes before a field only after a used field has been written. Unused
                // fields get "//" in front of that delimiter. For sorted fields A (unused), B and
                // C, this gives "//A", "B" and ",C", so the live list stays valid.
                var delimiter = string.Empty;
                foreach (var field in tableView.Fields.OrderBy(x => x.Table))
                {
                    if (this.includeUnusedFields || field.IsUsed)
                    {
                        tableStatement += $"\t{(!field.IsUsed ? "//" : string.Empty)}{delimiter}{field.Table}{Environment.NewLine}";
                        if (field.IsUsed)
                        {
                            delimiter = ",";
                        }
                    }
                }
                statement += tableStatement + $"FROM {tableView.Table};;{Environment.NewLine}";
            }
            return statement;
        }

        /// <summary>
        /// Reads the current includeUnusedFields value, not args, and rebuilds the text.
        /// </summary>
        private void OnIncludeUnusedFieldsChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            loadStatement = BuildLoadStatement();
            StateHasChanged();
        }

        /// <summary>
        /// Marks the row as checked, or every item when the header checkbox was used, before
        /// rebuilding the text.
        /// </summary>
        private async void OnRowSelected(Syncfusion.Blazor.Grids.RowSelectEventArgs<LoadTableView> args)
        {
            // Check current row
            args.Data.IsChecked = true;
            // If header checkbox was clicked, check all rows
            if (args.IsHeaderCheckboxClicked)
            {
                foreach (var item in this._items)
                {
                    item.IsChecked = true;
                }
            }

            loadStatement = BuildLoadStatement();
            copyMessage = string.Empty;
            StateHasChanged();
        }

        /// <summary>
        /// Only deselections the user makes clear IsChecked. Any other deselection is cancelled, so
        /// the grid keeps those rows selected.
        /// </summary>
        private async void OnRowDeselected(Syncfusion.Blazor.Grids.RowDeselectEventArgs<LoadTableView> args)
        {
            if (args.IsInteracted)
            {
                // Uncheck current row
                args.Data.IsChecked = false;
                // If header checkbox was clicked, uncheck all rows
                if (args.IsHeaderCheckboxClicked)
                {
                    foreach (var item in this._items)
                    {
                        item.IsChecked = false;
                    }
                }

                loadStatement = BuildLoadStatement();
                StateHasChanged();
            }
            else
            {
                args.Cancel = true;
            }
        }

        private async Task Copy()
        {
            await JS.InvokeVoidAsync("blazorHelpers.copyToClipboard", loadStatement);
            // This message is cleared again on row selection and on Reload.
            copyMessage = "Copied to clipboard: ";
        }

        private class LoadTableView
        {
            public string Table { get; set; }
            public bool IsChecked { get; set; }
            public long Bytes { get; set; }
            /// <summary>
            /// The count and byte totals are recomputed from Fields on every read.
            /// </summary>
            public int UsedFieldCount => Fields.Count(x => x.IsUsed);
            public int UnUsedFieldCount => Fields.Count(x => !x.IsUsed);
            public long UsedBytes => Fields.Where(x => x.IsUsed).Sum(x => x.Bytes);
            public long UnUsedBytes => Fields.Where(x => !x.IsUsed).Sum(x => x.Bytes);
            /// <summary>
            /// Pairs the used-field count with its byte total as formatted by Formatter.ToMBString.
            /// </summary>
            public string Used => $"{UsedFieldCount} {Formatter.ToMBString(UsedBytes)}";
            public string UnUsed => $"{UnUsedFieldCount} {Formatter.ToMBString(UnUsedBytes)}";
            public IEnumerable<LoadField> Fields { get; set; }
        }

        /// <summary>
        /// Table holds the field's name, copied from FieldName in LoadAsync. Bytes holds the
        /// looked-up size, or 0 when the field has none.
        /// </summary>
        private struct LoadField
        {
            public string Table { get; set; }
            public long Bytes { get; set; }
            public bool IsUsed { get; set; }
        }
    }
}
