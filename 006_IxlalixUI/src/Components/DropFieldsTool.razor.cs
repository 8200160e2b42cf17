/*
 * Lists the fields of one collector's analysis whose IsUsed flag is false in a multi-select grid,
 * and turns the checked rows into a copyable script. The rows are loaded by BuildViewList on first
 * initialization and again after each filter change. The `fields` list is both the grid's data
 * source and the record of each row's IsChecked flag. The select and deselect handlers update
 * those flags and rebuild the script from the grid's current view records, and Grid_RowsChanged
 * re-selects grid rows from the flags. The script panel and its copy button render only while the
 * generated text is non-empty.
 */
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Grids;
using NLog;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// The markup is produced by an overridden BuildRenderTree, so each builder call carries a
    /// fixed sequence number that Blazor uses to diff renders; keep the numbers unique and stable
    /// when editing.
    /// </summary>
    public class DropFieldsTool : ComponentBase
    {
        /// <summary>
        /// Backing store for CollectorId; BuildViewList reads this field directly when it asks the
        /// analysis service for rows.
        /// </summary>
        private string _CollectorId;

        /// <summary>
        /// Rows are loaded only in OnInitializedAsync and ApplyFilter, so a new value set after
        /// initialization shows no new rows until the filter is applied again.
        /// </summary>
        [Parameter]
        public string CollectorId
        {
            get { return _CollectorId; }
            set { _CollectorId = value; }
        }

        /// <summary>
        /// Set by the callback passed to the grid helper during rendering; it stays null until the
        /// grid has rendered, and ApplyFilter, GenerateScript and Grid_RowsChanged all dereference
        /// it.
        /// </summary>
        private SfGrid<DropFieldsView> Grid { get; set; }

        /// <summary>
        /// Null until the first load finishes, and BuildRenderTree shows the loading message while
        /// it is null; each reload replaces the list, so every IsChecked flag starts over as false.
        /// </summary>
        private List<DropFieldsView> fields;

        /// <summary>
        /// Holds the text built by GenerateScript; an empty value hides the whole script panel.
        /// </summary>
        string constantConstructionCode = string.Empty;
        /// <summary>
        /// Cleared when a row is selected or the filter is applied, but not when a row is
        /// deselected.
        /// </summary>
        string CopyMessage = string.Empty;

        #region Constructor

        [Inject]
        private SessionState Session { get; set; }

        [Inject]
        private IAnalysisService _analysisService { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; } = default!;

        #endregion Constructor

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns early so the grid is never rendered, and Grid never captured, before rows
            // exist.
            if (fields == null)
            {
                builder.OpenComponent<LoadingMessage>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, StringTable.bhg(-874726976));
            builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874735702));
            builder.AddAttribute(3, StringTable.bhg(-874733306), StringTable.bhg(-874735730));
            builder.OpenElement(4, StringTable.bhg(-874726976));
            builder.OpenElement(5, StringTable.bhg(-874726976));
            builder.AddAttribute(6, StringTable.bhg(-874726982), StringTable.bhg(-874712159));
            builder.AddAttribute(7, StringTable.bhg(-874733306), StringTable.bhg(-874712174));
            builder.OpenComponent<FilterBar>(8);
            // The filter bar is given ApplyFilter as its callback, which is the only path that
            // reloads rows after initialization.
            builder.AddComponentParameter(9, StringTable.bhg(-874727961), new Func<Task>(ApplyFilter));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, StringTable.bhg(-874729636));
            // Hands the helper the row list, BuildGridContent as grid content and a callback that
            // stores the grid instance in Grid; the value 68 follows the range 17 to 67 used
            // inside BuildGridContent.
            GridRenderHelper2.bil<DropFieldsView>(builder, 11, 12, fields, 13, true, 14, true, 15, StringTable.bhg(-874735754), 16, new RenderFragment(BuildGridContent), 68, new Action<SfGrid<DropFieldsView>>(grid => Grid = grid));
            builder.CloseElement();
            builder.AddMarkupContent(69, StringTable.bhg(-874728531));
            builder.OpenElement(70, StringTable.bhg(-874726976));
            builder.AddAttribute(71, StringTable.bhg(-874726982), StringTable.bhg(-874735784));
            // GenerateScript returns an empty string when nothing is checked, so this condition
            // hides the copy button and the script block whenever the selection is empty.
            if (!string.IsNullOrEmpty(constantConstructionCode))
            {
                builder.OpenElement(72, StringTable.bhg(-874726976));
                builder.AddAttribute(73, StringTable.bhg(-874726982), StringTable.bhg(-874735808));
                builder.OpenElement(74, StringTable.bhg(-874732845));
                builder.AddAttribute(75, StringTable.bhg(-874726982), StringTable.bhg(-874735813));
                // A click runs DoCopy, which copies constantConstructionCode and then sets
                // CopyMessage.
                builder.AddAttribute<MouseEventArgs>(76, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, DoCopy));
                builder.AddContent(77, StringTable.bhg(-874735839));
                builder.CloseElement();
                builder.AddMarkupContent(78, StringTable.bhg(-874729153));
                builder.OpenElement(79, StringTable.bhg(-874726724));
                builder.AddAttribute(80, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
                builder.AddContent(81, CopyMessage);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(82, StringTable.bhg(-874728412));
                builder.OpenElement(83, StringTable.bhg(-874735857));
                builder.AddAttribute(84, StringTable.bhg(-874726982), StringTable.bhg(-874735871));
                // The script is added as text content and not as markup, so any brackets or quotes
                // in field names are shown as they are.
                builder.AddContent(85, constantConstructionCode);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the grid's child content: the selection event bindings, the selection settings, a
        /// summed aggregate and the four columns.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<DropFieldsView>>(17);
            // Select and deselect events go to handlers that keep the IsChecked flags in `fields`
            // in step with the grid and rebuild the script.
            builder.AddComponentParameter(18, StringTable.bhg(-874734520), EventCallback.Factory.Create<RowSelectEventArgs<DropFieldsView>>(this, Grid_TableSelecting));
            builder.AddComponentParameter(19, StringTable.bhg(-874734534), EventCallback.Factory.Create<RowDeselectEventArgs<DropFieldsView>>(this, Grid_TableDeselecting));
            builder.AddComponentParameter(20, StringTable.bhg(-874734504), EventCallback.Factory.Create<object>(this, Grid_RowsChanged));
            builder.CloseComponent();
            builder.AddMarkupContent(21, StringTable.bhg(-874728412));
            builder.OpenComponent<GridSelectionSettings>(22);
            builder.AddComponentParameter(23, StringTable.bhg(-874734468), true);
            builder.AddComponentParameter(24, StringTable.bhg(-874726888), SelectionType.Multiple);
            builder.AddComponentParameter(25, StringTable.bhg(-874735892), true);
            builder.CloseComponent();
            builder.AddMarkupContent(26, StringTable.bhg(-874728412));
            builder.OpenComponent<GridSelectionSettings>(27);
            builder.AddComponentParameter(28, StringTable.bhg(-874726888), SelectionType.Multiple);
            builder.CloseComponent();
            builder.AddMarkupContent(29, StringTable.bhg(-874728412));
            builder.OpenComponent<GridAggregates>(30);
            builder.AddAttribute(31, StringTable.bhg(-874725807), (RenderFragment)(aggregatesBuilder =>
            {
                aggregatesBuilder.OpenComponent<GridAggregate>(32);
                aggregatesBuilder.AddAttribute(33, StringTable.bhg(-874725807), (RenderFragment)(aggregateBuilder =>
                {
                    aggregateBuilder.OpenComponent<GridAggregateColumns>(34);
                    aggregateBuilder.AddAttribute(35, StringTable.bhg(-874725807), (RenderFragment)(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridAggregateColumn>(36);
                        columnsBuilder.AddComponentParameter(37, StringTable.bhg(-874728293), StringTable.bhg(-874734867));
                        columnsBuilder.AddComponentParameter(38, StringTable.bhg(-874726888), AggregateType.Sum);
                        columnsBuilder.AddComponentParameter(39, StringTable.bhg(-874734593), StringTable.bhg(-874734612));
                        columnsBuilder.AddAttribute(40, StringTable.bhg(-874729609), (RenderFragment<object>)(context => templateBuilder =>
                        {
                            // The template context is cast with `as`, so a context of any other
                            // type would leave aggregate null when its Sum is read.
                            var aggregate = context as AggregateTemplateContext;
                            templateBuilder.OpenElement(41, StringTable.bhg(-874726976));
                            templateBuilder.OpenElement(42, StringTable.bhg(-874727064));
                            templateBuilder.AddContent(43, aggregate.Sum);
                            templateBuilder.CloseElement();
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();
                    }));
                    aggregateBuilder.CloseComponent();
                }));
                aggregatesBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(44, StringTable.bhg(-874728412));
            builder.OpenComponent<GridColumns>(45);
            builder.AddAttribute(46, StringTable.bhg(-874725807), (RenderFragment)(columnsBuilder =>
            {
                // A checkbox column, which is where both the per-row selections and the header
                // select-all click come from.
                columnsBuilder.OpenComponent<GridColumn>(47);
                columnsBuilder.AddComponentParameter(48, StringTable.bhg(-874727585), StringTable.bhg(-874734554));
                columnsBuilder.AddComponentParameter(49, StringTable.bhg(-874728370), string.Empty);
                columnsBuilder.AddComponentParameter(50, StringTable.bhg(-874726888), ColumnType.CheckBox);
                columnsBuilder.AddComponentParameter(51, StringTable.bhg(-874726558), TextAlign.Justify);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(52, StringTable.bhg(-874729153));
                columnsBuilder.OpenComponent<GridColumn>(53);
                columnsBuilder.AddComponentParameter(54, StringTable.bhg(-874728293), StringTable.bhg(-874728293));
                columnsBuilder.AddComponentParameter(55, StringTable.bhg(-874728328), StringTable.bhg(-874734918));
                columnsBuilder.AddComponentParameter(56, StringTable.bhg(-874728862), true);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(57, StringTable.bhg(-874729153));
                columnsBuilder.OpenComponent<GridColumn>(58);
                columnsBuilder.AddComponentParameter(59, StringTable.bhg(-874728293), StringTable.bhg(-874734867));
                columnsBuilder.AddComponentParameter(60, StringTable.bhg(-874727585), StringTable.bhg(-874712139));
                columnsBuilder.AddComponentParameter(61, StringTable.bhg(-874728370), StringTable.bhg(-874734867));
                columnsBuilder.AddComponentParameter(62, StringTable.bhg(-874734593), StringTable.bhg(-874734612));
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(63, StringTable.bhg(-874729153));
                columnsBuilder.OpenComponent<GridColumn>(64);
                columnsBuilder.AddComponentParameter(65, StringTable.bhg(-874728293), StringTable.bhg(-874719710));
                columnsBuilder.AddComponentParameter(66, StringTable.bhg(-874728328), StringTable.bhg(-874734918));
                columnsBuilder.AddComponentParameter(67, StringTable.bhg(-874728862), true);
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Fills `fields`; the await leaves it null during the first render, so the loading
            // message shows until the service answers.
            fields = await BuildViewList();
        }

        async Task ApplyFilter()
        {
            // Runs before the reload so that BuildViewList sees whatever Session.bsp changes.
            Session.bsp();
            fields = await BuildViewList();
            // The reloaded rows are all unchecked, so the old script and copy message are cleared
            // to match them.
            constantConstructionCode = string.Empty;
            CopyMessage = string.Empty;
            // The grid holds its own data, so it is refreshed to show the new list before the
            // component re-renders.
            await Grid.Refresh();
            StateHasChanged();
        }

        /// <summary>
        /// Being async void, the handler hands control back to the grid at its first await, so
        /// StateHasChanged is called by hand once the script is ready.
        /// </summary>
        async void Grid_TableSelecting(RowSelectEventArgs<DropFieldsView> args)
        {
            args.Data.IsChecked = true;

            // A header click checks every row in `fields`, but GenerateScript counts only the
            // checked rows in the grid's current view, so rows hidden from that view are flagged
            // but left out of the script.
            if (args.IsHeaderCheckboxClicked)
            {
                foreach (var field in fields)
                {
                    field.IsChecked = true;
                }
            }
            constantConstructionCode = await GenerateScript();
            CopyMessage = string.Empty;
            StateHasChanged();
        }

        async void Grid_TableDeselecting(RowDeselectEventArgs<DropFieldsView> args)
        {
            // Deselects that do not come from the user are cancelled, so only user actions clear
            // IsChecked and a programmatic deselect leaves the rows selected.
            if (!args.IsInteracted)
            {
                args.Cancel = true;
            }
            else
            {
                args.Data.IsChecked = false;
                if (args.IsHeaderCheckboxClicked)
                {
                    foreach (var field in fields)
                    {
                        field.IsChecked = false;
                    }
                }
                constantConstructionCode = await GenerateScript();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Looks up the row index of each checked entry by its Field value, one awaited call at a
        /// time, and selects those rows together; with nothing checked it passes an empty array.
        /// </summary>
        async Task Grid_RowsChanged()
        {
            List<int> indexes = new List<int>();
            var checkedFields = fields.Where(x => x.IsChecked);
            foreach (var constant in checkedFields)
            {
                indexes.Add(await Grid.GetRowIndexByPrimaryKeyAsync(constant.Field));
            }
            await Grid.SelectRowsAsync(indexes.ToArray());
        }

        private async Task<List<DropFieldsView>> BuildViewList()
        {
            // The service returns every field for the collector, and all filtering happens below.
            var tableAndFields = await _analysisService.GetViewAsync<FieldViewModel>(_CollectorId);

            // Keeps only entries with IsUsed false; for example, from three fields with one used,
            // two rows are kept.
            var unusedFields = tableAndFields.Where(item => item.IsUsed == false).ToList();
            // TotalBytes becomes Bytes, which feeds the column sum and the script total, and
            // SrcTables becomes Tables; every row starts unchecked.
            var x = unusedFields.Select(item => new DropFieldsView
            {
                Field = item.Name,
                Bytes = item.TotalBytes,
                IsChecked = false,
                Tables = item.SrcTables

            }).ToList();

            return x;
        }

        async Task<string> GenerateScript()
        {
            // This local `fields` hides the class field, so the script is built from the grid's
            // current view records and not from the full list.
            var fields = await Grid.GetCurrentViewRecordsAsync();
            //Filtering fields 
            var table = fields.Where(x => x.IsChecked);

            // With no checked rows, the empty result hides the script panel.
            if (table.Count() == 0)
            {
                return string.Empty;
            }

            // For checked fields A and B, the result reads "Keep [TableName]", then "DROP FIELDS"
            // with "\t[A]," and "\t[B];" on their own lines, then the count line with a total of
            // 2.
            var keep = "Keep [TableName]";
            var dropFields = "\n\rDROP FIELDS\n" +
                String.Join(",\n", table.Select(x => "\t[" + x.Field + "]")) +
                ";";
            // The byte total is scaled to gigabytes by the three commas before the point, with
            // up to three decimals and a " Gb" suffix, so 1234567890 bytes print as "1.235 Gb".
            var Comment = $"\n\rTotal number of \"Unused\" fields: {table.Count()} (Total: {string.Format("{0:#,0,,,.### Gb}", table.Sum(x => x.Bytes))})";


            return $"{keep}{dropFields}{Comment}";
        }

        private async Task DoCopy()
        {
            // Runs the page's copyToClipboard JavaScript function; if that call throws,
            // CopyMessage is not set.
            await JS.InvokeVoidAsync("copyToClipboard", constantConstructionCode);
            // DoCopy is called through an EventCallback, which re-renders after the task
            // completes, so "Copied!" shows without an explicit StateHasChanged.
            CopyMessage = "Copied!";
        }

        /// <summary>
        /// A row of the grid; IsChecked is this component's own record of the selection, kept
        /// separately from the grid's selection state and used by GenerateScript and
        /// Grid_RowsChanged.
        /// </summary>
        private class DropFieldsView
        {
            public string Field { get; set; }
            public long Bytes { get; set; }
            public bool IsChecked { get; set; }
            public string Tables { get; set; }

        }
    }
}
