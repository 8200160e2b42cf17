/*
 * Lets the user try out changed table row counts and field cardinalities for one collector and see
 * the storage sizes those changes would give. Open loads table and field views, builds the two-way
 * field/table membership maps, fills the row lists with current values and runs
 * RecalculateAdjustedSizes. Every edit, commit, cancel and reset writes an adjusted value and then
 * calls that method again, which redoes fields before tables because table bytes are built from
 * field pointer bits. Sorting reorders the row lists on header clicks, and starting an edit sets a
 * flag that focuses the input after the next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Dialogs
{
    public partial class AppSizerDialog : ComponentBase
    {
        [Inject]
        private IAnalysisService AnalysisService { get; set; }

        /// <summary>
        /// Passed unchanged to both view queries in LoadDataAsync, so it picks which collector's
        /// tables and fields are sized.
        /// </summary>
        [CascadingParameter]
        public string CollectorId { get; set; }

        /// <summary>
        /// Each row keeps the loaded Current values beside the user's Adjusted values;
        /// RecalculateAdjustedSizes rewrites the derived Adjusted sizes from them.
        /// </summary>
        private List<AppSizerTableRow> tableRows = [];
        private List<AppSizerFieldRow> fieldRows = [];

        /// <summary>
        /// Open and Close dereference this with !, so they rely on it being assigned before either
        /// runs.
        /// </summary>
        private SfDialog? dialogRef;
        private bool isVisible;
        private ElementReference editInputRef;
        /// <summary>
        /// Set when an edit starts and cleared in OnAfterRenderAsync, so focus is moved only once
        /// per edit.
        /// </summary>
        private bool focusEditInput;
        /// <summary>
        /// The Current totals are set once per load; the Adjusted totals are set at the end of
        /// every recalculation.
        /// </summary>
        private long totalMetaBytes;
        private long totalAdjustedMetaBytes;
        private long totalDataBytes;
        private long totalAdjustedDataBytes;
        private long totalIndexBytes;
        private long totalAdjustedIndexBytes;

        // Table to field mapping, built during LoadDataAsync.
        private Dictionary<string, HashSet<string>> fieldToTables = [];
        /// <summary>
        /// Holds an entry for every loaded table, even one with no fields (an empty set), while
        /// fieldToTables only has fields that appear in some table.
        /// </summary>
        private Dictionary<string, HashSet<string>> tableToFields = [];

        // Sort state for tables table
        private string tableSortColumn = nameof(AppSizerTableRow.Name);
        /// <summary>
        /// A click on a new column starts ascending; a click on the same column flips the
        /// direction.
        /// </summary>
        private bool tableSortAscending = true;

        // Sort state for fields table
        private string fieldSortColumn = nameof(AppSizerFieldRow.Name);
        private bool fieldSortAscending = true;

        /// <summary>
        /// PreEditRows is the snapshot restored on cancel; EditingRows stays null until the input
        /// has a value.
        /// </summary>
        private sealed class AppSizerTableRow
        {
            public string Name { get; set; }
            public long CurrentRows { get; set; }
            public long AdjustedRows { get; set; }
            public long CurrentBytes { get; set; }
            public long AdjustedBytes { get; set; }
            /// <summary>
            /// Copied from the view with 0 when the view has none; the size recalculation does not
            /// read it.
            /// </summary>
            public int CurrentRowPointerBits { get; set; }
            public bool IsEditing { get; set; }
            public long PreEditRows { get; set; }
            public long? EditingRows { get; set; }
        }

        /// <summary>
        /// HasNull and TableNames come from the table views rather than the field view.
        /// </summary>
        private sealed class AppSizerFieldRow
        {
            public string Name { get; set; }
            public List<string> TableNames { get; set; } = [];
            public long CurrentCardinal { get; set; }
            public long AdjustedCardinal { get; set; }
            /// <summary>
            /// Bytes per symbol, multiplied by the adjusted cardinal to estimate the symbol table
            /// size.
            /// </summary>
            public decimal SymbolWidth { get; set; }
            public long CurrentByteSize { get; set; }
            public int CurrentPointerBits { get; set; }
            public long CurrentIndexBytes { get; set; }
            public long CurrentTotalBytes { get; set; }
            public long AdjustedByteSize { get; set; }
            public long AdjustedIndexBytes { get; set; }
            public long AdjustedTotalBytes { get; set; }
            /// <summary>
            /// True when any table reports nulls for this field; it adds one to the symbol count
            /// used for pointer bits.
            /// </summary>
            public bool HasNull { get; set; }
            public int AdjustedPointerBits { get; set; }
            public bool IsEditing { get; set; }
            public long PreEditCardinal { get; set; }
            public long? EditingCardinal { get; set; }
        }

        /// <summary>
        /// The edit input only exists after the editing state has rendered, so focus waits until
        /// then; the flag is cleared before the await so later renders do not refocus.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (focusEditInput)
            {
                focusEditInput = false;
                await editInputRef.FocusAsync();
            }
        }

        /// <summary>
        /// Data is loaded before the dialog is shown so it opens with fresh values.
        /// </summary>
        public async Task Open()
        {
            await LoadDataAsync();
            await dialogRef!.ShowAsync(false);
        }

        public async Task Close()
        {
            await dialogRef!.HideAsync();
        }

        /// <summary>
        /// Each call rebuilds both maps and both row lists from the service, so any earlier
        /// adjustments are lost.
        /// </summary>
        private async Task LoadDataAsync()
        {
            var tableViewModels = (await AnalysisService.GetViewAsync<TableViewModel>(CollectorId)).ToList();
            var fieldViewModels = (await AnalysisService.GetViewAsync<FieldViewModel>(CollectorId)).ToList();

            // Cleared so a reload does not keep memberships from the previous collector.
            fieldToTables.Clear();
            tableToFields.Clear();
            var fieldHasNull = new HashSet<string>();

            foreach (var table in tableViewModels)
            {
                var fieldsInTable = new HashSet<string>();

                if (table.TableFields != null)
                {
                    foreach (var tf in table.TableFields)
                    {
                        fieldsInTable.Add(tf.FieldName);

                        if (!fieldToTables.ContainsKey(tf.FieldName))
                        {
                            fieldToTables[tf.FieldName] = [];
                        }
                        // A set, so a field listed twice in one table records that table only
                        // once.
                        fieldToTables[tf.FieldName].Add(table.Name);

                        if (tf.HasNull)
                        {
                            fieldHasNull.Add(tf.FieldName);
                        }
                    }
                }

                // Assignment by name: if two tables share a name, the later table's field set
                // replaces the earlier one.
                tableToFields[table.Name] = fieldsInTable;
            }

            // Adjusted values start equal to Current, so nothing counts as changed until the user
            // edits.
            tableRows = tableViewModels
                .Select(t => new AppSizerTableRow
                {
                    Name = t.Name,
                    CurrentRows = t.NoOfRows,
                    AdjustedRows = t.NoOfRows,
                    CurrentBytes = t.TotalBytes,
                    CurrentRowPointerBits = t.RowPointerBits ?? 0
                })
                .OrderBy(t => t.Name)
                .ToList();

            // System fields get no row, so they have no entry in the pointer-bit lookup used for
            // table sizes.
            fieldRows = fieldViewModels
                .Where(f => !f.IsSystem)
                .Select(f => new AppSizerFieldRow
                {
                    Name = f.Name,
                    CurrentCardinal = f.Cardinal,
                    AdjustedCardinal = f.Cardinal,
                    SymbolWidth = f.SymbolWidth,
                    CurrentByteSize = f.ByteSize,
                    CurrentPointerBits = f.PointerBits,
                    CurrentIndexBytes = f.IndexBytes,
                    CurrentTotalBytes = f.TotalBytes,
                    HasNull = fieldHasNull.Contains(f.Name),
                    TableNames = fieldToTables.ContainsKey(f.Name) ? [.. fieldToTables[f.Name]] : []
                })
                .OrderBy(f => f.Name)
                .ToList();

            totalDataBytes = fieldRows.Sum(f => f.CurrentTotalBytes);
            totalMetaBytes = fieldRows.Sum(f => f.CurrentByteSize);
            totalIndexBytes = fieldRows.Sum(f => f.CurrentIndexBytes);
            // With nothing changed yet, this copies every Current size into the matching Adjusted
            // size.
            RecalculateAdjustedSizes();

            isVisible = true;
        }

        /// <summary>
        /// Runs in two passes: fields first, then tables, since table bytes sum the adjusted
        /// pointer bits of their fields.
        /// </summary>
        private void RecalculateAdjustedSizes()
        {
            // Build lookup: table name → adjusted rows (for fast lookup during field pointer recalc)
            var tableRowLookup = tableRows.ToDictionary(t => t.Name, t => t.AdjustedRows);

            // Tables whose row count has been changed (triggers field recalc when any field lives in one).
            var tablesChanged = new HashSet<string>(
                tableRows.Where(t => t.AdjustedRows != t.CurrentRows).Select(t => t.Name));

            // Pass 1: Recalculate field symbol tables and index sizes.
            // Recalculation is triggered either by a direct cardinal edit OR by the row count
            // change of any table the field belongs to (rows drive pointer bits and index bytes).
            foreach (var field in fieldRows)
            {
                var cardinalChanged = field.AdjustedCardinal != field.CurrentCardinal;
                // A row change in any table holding the field changes its index size, even when
                // its cardinal is unchanged.
                var aTableChanged = field.TableNames.Any(tn => tablesChanged.Contains(tn));

                // Fields untouched by either kind of change fall back to their loaded sizes, which
                // also undoes earlier adjustments.
                if (!cardinalChanged && !aTableChanged)
                {
                    // Reset to current when nothing relevant changed.
                    field.AdjustedByteSize = field.CurrentByteSize;
                    field.AdjustedIndexBytes = field.CurrentIndexBytes;
                    field.AdjustedTotalBytes = field.CurrentTotalBytes;
                    field.AdjustedPointerBits = field.CurrentPointerBits;
                    continue;
                }

                // Only a cardinal edit changes the symbol table size: SymbolWidth 4.5 and cardinal
                // 3 give ceil(13.5) = 14 bytes; cardinal 0 gives 0.
                field.AdjustedByteSize = cardinalChanged
                    ? (field.AdjustedCardinal > 0 ? (long)Math.Ceiling(field.SymbolWidth * field.AdjustedCardinal) : 0)
                    : field.CurrentByteSize;

                // Bits are ceil(log2(cardinal + 1 if nulls)), at least 1: 1000 values plus null
                // gives 1001, log2 ≈ 9.97, so 10 bits; cardinal 1 without null gives log2(1) = 0,
                // raised to 1; a total of 0 gives 0.
                field.AdjustedPointerBits = cardinalChanged
                    ? ((field.AdjustedCardinal + (field.HasNull ? 1 : 0)) > 0 ? Math.Max((int)Math.Ceiling(Math.Log((double)(field.AdjustedCardinal + (field.HasNull ? 1 : 0)), 2)), 1) : 0)
                    : field.CurrentPointerBits;

                // Table names without a table row are skipped rather than failing the lookup.
                var sumAdjRows = field.TableNames.Where(tn => tableRowLookup.ContainsKey(tn))
                    .Sum(tn => tableRowLookup[tn]);

                // One pointer per row across all tables of the field: 10 bits over 5000 rows gives
                // 50000 / 8 = 6250 bytes, rounded up.
                field.AdjustedIndexBytes = (long)Math.Ceiling(
                    (double)field.AdjustedPointerBits * sumAdjRows / 8.0);

                field.AdjustedTotalBytes = field.AdjustedByteSize + field.AdjustedIndexBytes;
            }

            // Build lookup: field name → adjusted pointer bits (now up-to-date for all fields)
            var fieldPointerLookup = fieldRows.ToDictionary(f => f.Name, f => f.AdjustedPointerBits);

            // Pass 2: For tables whose rows OR any field cardinality changed, recalculate TotalBytes.
            // Skip only when both the table row count and all its fields are unchanged.
            foreach (var table in tableRows)
            {
                // A table is redone when its own rows changed or any of its fields has an edited
                // cardinal.
                var tableRowChanged = table.AdjustedRows != table.CurrentRows;
                var anyFieldCardChanged = tableToFields.ContainsKey(table.Name) &&
                    tableToFields[table.Name].Any(fn =>
                        fieldRows.Any(f => f.Name == fn && f.AdjustedCardinal != f.CurrentCardinal));

                if (!tableRowChanged && !anyFieldCardChanged)
                {
                    table.AdjustedBytes = table.CurrentBytes;
                    continue;
                }

                // Every loaded table has an entry, so this handles only names missing from the
                // map, sizing them as 0.
                if (!tableToFields.ContainsKey(table.Name))
                {
                    table.AdjustedBytes = 0;
                    continue;
                }

                // Fields without a row, such as system fields, add no bits.
                var totalPointerBits = tableToFields[table.Name]
                    .Where(fn => fieldPointerLookup.ContainsKey(fn))
                    .Sum(fn => fieldPointerLookup[fn]);

                // Fields of 10, 4 and 2 bits over 5000 rows give 16 × 5000 / 8 = 10000 bytes,
                // rounded up; zero bits or zero rows give 0.
                table.AdjustedBytes = totalPointerBits > 0 && table.AdjustedRows > 0
                    ? (long)Math.Ceiling((decimal)(totalPointerBits * table.AdjustedRows) / 8)
                    : 0;
            }

            // Recalculate totals.
            totalAdjustedDataBytes = fieldRows.Sum(f => f.AdjustedTotalBytes);
            // These totals sum field sizes only; table AdjustedBytes are not added in.
            totalAdjustedMetaBytes = fieldRows.Sum(f => f.AdjustedByteSize);
            totalAdjustedIndexBytes = fieldRows.Sum(f => f.AdjustedIndexBytes);
        }

        private void ToggleTableSort(string column)
        {
            if (tableSortColumn == column)
            {
                tableSortAscending = !tableSortAscending;
            }
            else
            {
                tableSortColumn = column;
                tableSortAscending = true;
            }
            // Sorts right away so the new order shows on the next render.
            SortTableRows();
        }

        private void SortTableRows()
        {
            // Columns not listed fall back to Name; the cast on the last arm gives the switch a
            // delegate type.
            Func<AppSizerTableRow, IComparable> keySelector = tableSortColumn switch
            {
                nameof(AppSizerTableRow.CurrentRows) => t => t.CurrentRows,
                nameof(AppSizerTableRow.CurrentBytes) => t => t.CurrentBytes,
                nameof(AppSizerTableRow.AdjustedRows) => t => t.AdjustedRows,
                nameof(AppSizerTableRow.AdjustedBytes) => t => t.AdjustedBytes,
                _ => (Func<AppSizerTableRow, IComparable>)(t => t.Name)
            };

            // Builds a new ordered list; OrderBy is stable, so rows with equal keys keep their
            // previous relative order.
            tableRows = tableSortAscending
                ? tableRows.OrderBy(keySelector).ToList()
                : tableRows.OrderByDescending(keySelector).ToList();
        }

        private void ToggleFieldSort(string column)
        {
            if (fieldSortColumn == column)
            {
                fieldSortAscending = !fieldSortAscending;
            }
            else
            {
                fieldSortColumn = column;
                fieldSortAscending = true;
            }
            SortFieldRows();
        }

        private void SortFieldRows()
        {
            Func<AppSizerFieldRow, IComparable> keySelector = fieldSortColumn switch
            {
                nameof(AppSizerFieldRow.CurrentCardinal) => f => f.CurrentCardinal,
                nameof(AppSizerFieldRow.SymbolWidth) => f => f.SymbolWidth,
                nameof(AppSizerFieldRow.CurrentTotalBytes) => f => f.CurrentTotalBytes,
                nameof(AppSizerFieldRow.AdjustedCardinal) => f => f.AdjustedCardinal,
                nameof(AppSizerFieldRow.AdjustedTotalBytes) => f => f.AdjustedTotalBytes,
                _ => (Func<AppSizerFieldRow, IComparable>)(f => f.Name)
            };

            fieldRows = fieldSortAscending
                ? fieldRows.OrderBy(keySelector).ToList()
                : fieldRows.OrderByDescending(keySelector).ToList();
        }

        /// <summary>
        /// Only the active sort column gets an arrow; others get an empty string.
        /// </summary>
        private string GetTableSortIcon(string column) =>
            tableSortColumn == column ? (tableSortAscending ? "▲" : "▼") : string.Empty;

        private string GetFieldSortIcon(string column) =>
            fieldSortColumn == column ? (fieldSortAscending ? "▲" : "▼") : string.Empty;

        /// <summary>
        /// Returns an empty string when nothing changed; only positive differences get an explicit
        /// "+", and negative ones are passed as they are to Formatter.ToBytesString.
        /// </summary>
        private static string GetAdjustedDiff(long adjusted, long current)
        {
            var diff = adjusted - current;
            if (diff == 0) return string.Empty;
            var sign = diff > 0 ? "+" : string.Empty;
            return sign + Formatter.ToBytesString(diff, string.Empty);
        }

        /// <summary>
        /// The CSS class is chosen only from the sign of the value passed, so callers pass a
        /// difference rather than a raw size.
        /// </summary>
        private static string GetAdjustedDiffClass(long adjusted)
        {
            if (adjusted > 0) return "app-sizer-diff-increase";
            if (adjusted < 0) return "app-sizer-diff-decrease";
            return string.Empty;
        }

        /// <summary>
        /// A "+" only for strictly positive values; zero and negatives get nothing.
        /// </summary>
        private static string GetDiffSign(long adjusted)
        {
            if (adjusted <= 0) return string.Empty;
            return "+";
        }

        /// <summary>
        /// The n0 format adds group separators and no decimals, and prints its own minus sign: 1500
        /// against 1000 gives "+500", the reverse gives "-500".
        /// </summary>
        private static string GetAdjustedDiffFormatted(long adjusted, long current)
        {
            var diff = adjusted - current;
            if (diff == 0) return string.Empty;
            var sign = diff > 0 ? "+" : string.Empty;
            return $"{sign}{diff:n0}";
        }

        /// <summary>
        /// The input starts empty and the current adjusted value is kept for cancel.
        /// </summary>
        private void EditTableRows(AppSizerTableRow row)
        {
            row.PreEditRows = row.AdjustedRows;
            row.EditingRows = null;
            row.IsEditing = true;
            focusEditInput = true;
        }

        /// <summary>
        /// The guard makes a repeat commit on a row already out of edit mode a no-op; an empty
        /// input restores the snapshot instead of writing 0.
        /// </summary>
        private void CommitEditTableRows(AppSizerTableRow row)
        {
            if (!row.IsEditing)
            {
                return;
            }

            row.AdjustedRows = row.EditingRows ?? row.PreEditRows;
            row.IsEditing = false;
            RecalculateAdjustedSizes();
        }

        private void CancelEditTableRows(AppSizerTableRow row)
        {
            // Restoring the snapshot undoes the live values written while typing.
            row.AdjustedRows = row.PreEditRows;
            row.IsEditing = false;
            RecalculateAdjustedSizes();
        }

        /// <summary>
        /// Live update while typing: an empty input counts as 0 here, unlike a commit.
        /// </summary>
        private void OnTableRowsChanged(AppSizerTableRow row)
        {
            row.AdjustedRows = row.EditingRows ?? 0;
            RecalculateAdjustedSizes();
        }

        /// <summary>
        /// Enter commits and Escape cancels; other keys leave the edit open.
        /// </summary>
        private void OnTableRowsKeyDown(KeyboardEventArgs e, AppSizerTableRow row)
        {
            if (e.Key == "Enter")
            {
                CommitEditTableRows(row);
            }
            else if (e.Key == "Escape")
            {
                CancelEditTableRows(row);
            }
        }

        /// <summary>
        /// Same snapshot-and-focus pattern as EditTableRows, applied to the field cardinal.
        /// </summary>
        private void EditFieldCardinality(AppSizerFieldRow row)
        {
            row.PreEditCardinal = row.AdjustedCardinal;
            row.EditingCardinal = null;
            row.IsEditing = true;
            focusEditInput = true;
        }

        /// <summary>
        /// An empty input keeps the cardinal from before the edit.
        /// </summary>
        private void CommitEditFieldCardinality(AppSizerFieldRow row)
        {
            if (!row.IsEditing)
            {
                return;
            }

            row.AdjustedCardinal = row.EditingCardinal ?? row.PreEditCardinal;
            row.IsEditing = false;
            RecalculateAdjustedSizes();
        }

        private void CancelEditFieldCardinality(AppSizerFieldRow row)
        {
            // Restores the cardinal as it was when the edit began, which may itself be an earlier
            // adjustment.
            row.AdjustedCardinal = row.PreEditCardinal;
            row.IsEditing = false;
            RecalculateAdjustedSizes();
        }

        private void OnFieldCardinalityChanged(AppSizerFieldRow row)
        {
            // An empty input counts as cardinal 0 while typing, which gives a 0-byte symbol table.
            row.AdjustedCardinal = row.EditingCardinal ?? 0;
            RecalculateAdjustedSizes();
        }

        private void OnFieldCardinalityKeyDown(KeyboardEventArgs e, AppSizerFieldRow row)
        {
            if (e.Key == "Enter")
            {
                CommitEditFieldCardinality(row);
            }
            else if (e.Key == "Escape")
            {
                CancelEditFieldCardinality(row);
            }
        }

        /// <summary>
        /// Clears any open edit as well, so the row leaves edit mode showing its loaded value.
        /// </summary>
        private void ResetTableToActual(AppSizerTableRow row)
        {
            row.AdjustedRows = row.CurrentRows;
            row.IsEditing = false;
            row.EditingRows = null;
            RecalculateAdjustedSizes();
        }

        private void ResetFieldToActual(AppSizerFieldRow row)
        {
            row.AdjustedCardinal = row.CurrentCardinal;
            row.IsEditing = false;
            row.EditingCardinal = null;
            RecalculateAdjustedSizes();
        }

        /// <summary>
        /// Resets every row before a single recalculation, instead of recalculating once per row.
        /// </summary>
        private void ResetAllToActual()
        {
            foreach (var row in tableRows)
            {
                row.AdjustedRows = row.CurrentRows;
                row.IsEditing = false;
                row.EditingRows = null;
            }
            foreach (var row in fieldRows)
            {
                row.AdjustedCardinal = row.CurrentCardinal;
                row.IsEditing = false;
                row.EditingCardinal = null;
            }
            RecalculateAdjustedSizes();
        }
    }
}
