namespace Ixlalix.UI.Components
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.JSInterop;
    using Ixlalix.Shared.ViewModels;
    using Ixlalix.UI.Service;
    using Syncfusion.Blazor.Grids;

    /// <summary>
    /// Displays the fields of a group aggregated across apps and builds a DROP FIELD statement for the fields
    /// that can be dropped.
    /// </summary>
    public partial class AggregateFieldsView : ComponentBase
    {
        /// <summary>
        /// Gets or sets the unique identifier for the group associated with this instance.
        /// </summary>
        [Parameter]
        public string GroupId { get; set; }

        #region UI state
        /// <summary>
        /// Backing list of aggregate field view models that are rendered as table rows.
        /// </summary>
        private List<AggregateFieldViewModel> source = [];

        /// <summary>
        /// Indicates whether the data is currently being fetched. Used to show the loading spinner.
        /// </summary>
        private bool isFetching = true;

        /// <summary>
        /// Stores the group id used for the last successful fetch.
        /// </summary>
        private string? groupIdLast;

        /// <summary>
        /// Reference to the Syncfusion SfGrid component used for checking if rows are selected.
        /// </summary>
        private SfGrid<DropFieldRow>? aggregateFieldsRef;

        /// <summary>
        /// Boolean flag indicating whether the DropField dialog is open.
        /// </summary>
        private bool isDropFieldDialogOpen = false;

        /// <summary>
        /// List representation of fields that can be safely dropped, built in OnAfterParametersSetAsync
        /// </summary>
        private List<DropFieldRow> dropFieldRows = [];

        /// <summary>
        /// String representation of the DropField with 'DROP FIELD' headers
        /// </summary>
        private string dropFieldSelected = string.Empty;

        /// <summary>
        /// String representation of the helper comment message after the field is copied to a clipboard.
        /// </summary>
        private string dropFieldCopyMessage = string.Empty;
        #endregion

        #region Injects
        /// <summary>
        /// Gets or sets the JavaScript runtime used to perform JavaScript interop operations.
        /// </summary>
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = null!;

        /// <summary>
        /// Gets or sets the service used to retrieve and manage aggregate field data for rendering and aggregation.
        /// </summary>
        [Inject]
        private IAggregateService AggregateService { get; set; } = null!;
        #endregion

        #region LifecycleMethods
        /// <summary>
        /// Loads the field for the selected group id and sets default UI state when parameters change.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // OnParametersSetAsync runs on every parent render, so the fetch is skipped unless
            // GroupId actually changed.
            if (GroupId == groupIdLast)
            {
                return;
            }

            isFetching = true;

            this.source = await AggregateService.GetFields(GroupId);

            // The last group id is recorded only after GetFields returns. If the call throws, the
            // same GroupId is fetched again on the next parameter set and the spinner stays on.
            this.groupIdLast = GroupId;
            isFetching = false;
        }

        /// <summary>
        /// Builds the rows of fields that can be dropped and opens the DropField dialog
        /// </summary>
        private void OnAfterParametersSetAsync()
        {
            // The rows are rebuilt from source each time the dialog opens, so earlier checks are
            // reset and only droppable fields are listed.
            this.dropFieldRows = this.source.Where(f => f.IsDroppable).Select(f => new DropFieldRow
            {
                Field = f.Name, // the field name that will be dropped
                Bytes = f.EstimatedSharedModelSavings, // estimated shared model saving in bytes
                ContainedIn = f.ContainedInApps, // apps containing the field
                ContainedInNames = [.. f.AppUsage.Where(u => u.Contains).Select(u => u.DisplayName)], // list of names of apps containing the field for rendering gr
                IsChecked = false, // checkbox state in the grid
            }).ToList();

            // The script and copy message are cleared because they described the previous
            // selection.
            this.dropFieldSelected = string.Empty;
            this.dropFieldCopyMessage = string.Empty;

            this.isDropFieldDialogOpen = true;
        }

        /// <summary>
        /// Called when a row is selected in the SfGrid component to check the rows
        /// </summary>
        /// <param name="args"> Bare minimal args with essential information </param>
        private async void OnRowSelected(RowSelectEventArgs<DropFieldRow> args)
        {
            // The row's own flag is set before the header case, so a single-row selection is
            // recorded even when IsHeaderCheckboxClicked is false.
            args.Data.IsChecked = true;

            if (args.IsHeaderCheckboxClicked)
            {
                foreach (var item in this.dropFieldRows)
                {
                    item.IsChecked = true;
                }
            }

            this.dropFieldSelected = await this.GetDropFieldScript();

            // The script has changed, so the previous "copied" notice no longer applies.
            this.dropFieldCopyMessage = string.Empty;
            this.StateHasChanged();
        }

        /// <summary>
        /// Called when a row is deselected in the SfGrid component to uncheck the rows
        /// </summary>
        /// <param name="args"> Bare minimal args with essential information </param>
        private async void OnRowRowDeselected(RowDeselectEventArgs<DropFieldRow> args)
        {
            // Deselections the user did not trigger are cancelled, so grid refreshes or
            // reselection cannot clear rows that are still checked.
            if (!args.IsInteracted)
            {
                args.Cancel = true;

                return;
            }

            args.Data.IsChecked = false;

            // The header checkbox unchecks every row in dropFieldRows, including rows outside the
            // current view.
            if (args.IsHeaderCheckboxClicked)
            {
                foreach (var item in this.dropFieldRows)
                {
                    item.IsChecked = false;
                }
            }

            this.dropFieldSelected = await this.GetDropFieldScript();

            this.StateHasChanged();
        }

        /// <summary>
        /// Button actor to copy the selected fields script to the clipboard
        /// </summary>
        private async Task CopyToClipboarAsync()
        {
            // This uses the browser Clipboard API, which works only in a secure context and may be
            // refused by the browser.
            await this.JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", dropFieldSelected);

            this.dropFieldCopyMessage = "Clipbioard updated.";
        }

        /// <summary>
        /// Builds the DropField statement for the checked rows in the grid's current view.
        /// </summary>
        /// <returns>String representation of the DropField operator statement</returns>
        private async Task<string> GetDropFieldScript()
        {
            // Only rows in the grid's current view count, so checked rows that are filtered or
            // paged out are left out of the statement. With nothing checked, the result is empty
            // and copying writes an empty string.
            var selectedRows = (await this.aggregateFieldsRef.GetCurrentViewRecordsAsync()).Where(x => x.IsChecked).ToList();
            if (selectedRows.Count == 0)
            {
                return string.Empty;
            }

            // Each name is wrapped in brackets, so fields A and B give "DROP FIELD [A][B];".
            var selected = "DROP FIELD " + string.Join(string.Empty, selectedRows.Select(x => "[" + x.Field + "]")) + ";";

            // The byte total is formatted with group separators from the current culture. For
            // example, rows of 1000 and 234567 bytes give "235,567".
            var comment = $"// {selectedRows.Count} field(s) with an estimated shared model saving about {string.Format("{0:#,##0}", selectedRows.Sum(x => x.Bytes))} bytes [read]";
            return selected + comment;
        }

        /// <summary>
        /// Selects the grid rows whose checkbox is checked
        /// </summary>
        private async Task OnBeforeDropFieldSelected()
        {
            // Grid selection is rebuilt from IsChecked flags, so the grid shows the same rows as
            // checked after it renders again.
            var list = new List<int>();

            var rows = this.dropFieldRows.Where(x => x.IsChecked);
            foreach (var item in rows)
            {
                // Rows are looked up by Field as the primary key, so field names are expected to
                // be unique within dropFieldRows.
                var index = await this.aggregateFieldsRef.GetRowIndexByPrimaryKeyAsync(item.Field);
                list.Add(index);
            }

            // SelectRowsAsync is called only when at least one row is checked.
            if (list.Count > 0)
            {
                await this.aggregateFieldsRef.SelectRowsAsync([.. list]);
            }
        }
        #endregion

        /// <summary>
        /// Row of the DropField grid.
        /// </summary>
        private class DropFieldRow
        {
            /// <summary>
            /// Name of the field that will be dropped.
            /// </summary>
            public string Field { get; set; } = string.Empty;

            /// <summary>
            /// Apps containing the field.
            /// </summary>
            public string ContainedIn { get; set; } = string.Empty;

            /// <summary>
            /// Names of the apps containing the field.
            /// </summary>
            public List<string> ContainedInNames { get; set; } = [];

            /// <summary>
            /// Estimated shared model saving in bytes.
            /// </summary>
            public long Bytes { get; set; }

            /// <summary>
            /// Checkbox state in the grid.
            /// </summary>
            public bool IsChecked { get; set; }
        }
    }
}
