/*
 * Shows a grid of the collector's tables that carry the Unused or ConcatenateCandidate flag, and
 * turns the rows the user ticks into a Qlik load-script snippet that drops those tables.
 * OnInitializedAsync loads the rows and per-field counts once, and the page shows a loading
 * message until then. Grid select and deselect events update each row's IsChecked flag and rebuild
 * ScriptCode through GetLogScript. The script panel and its copy button appear only while
 * ScriptCode is non-empty. A FilterBar callback reloads everything and clears all ticks, and the
 * copy button sends the script to the browser clipboard through JS interop.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Qlik.Engine.Util;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Helpers;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public class DropTablesTool : ComponentBase
{
    /// <summary>
    /// Set from the grid's reference callback during rendering; RefreshGridAsync and
    /// SelectCheckedRowsAsync call into it, so it is only usable once the grid has rendered.
    /// </summary>
    private SfGrid<DropFieldsView> Grid;
    /// <summary>
    /// Null means the initial load has not finished, and rendering keys off that to show the
    /// loading placeholder.
    /// </summary>
    private List<DropFieldsView>? CollectorTables { get; set; }
    /// <summary>
    /// Number of rows per field name across all tables, read by GetLogScript to match synthetic
    /// keys; it stays a lazy query and is re-evaluated on each use.
    /// </summary>
    private IEnumerable<KeyCount>? FieldKeyCounts;
    private string ScriptCode = string.Empty;
    private string CopyMessage = string.Empty;

    [Parameter]
    public string CollectorId { get; set; }

    [Inject]
    private SessionState SessionState { get; set; }

    [Inject]
    private IAnalysisService AnalysisService { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning early here keeps the grid, the FilterBar and the Grid reference from existing
        // until the data has arrived.
        if (CollectorTables == null)
        {
            builder.OpenComponent<LoadingMessage>(0);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(1, StringTable.bhg(-874726976));
        builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874735702));
        builder.OpenElement(3, StringTable.bhg(-874726976));
        builder.OpenElement(4, StringTable.bhg(-874726976));
        builder.AddAttribute(5, StringTable.bhg(-874726982), StringTable.bhg(-874712159));
        builder.AddAttribute(6, StringTable.bhg(-874733306), StringTable.bhg(-874712174));
        builder.OpenComponent<FilterBar>(7);
        // The filter bar reloads the data through RefreshGridAsync.
        builder.AddComponentParameter(8, StringTable.bhg(-874727961), new Func<Task>(RefreshGridAsync));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(9, StringTable.bhg(-874729636));
        // Passes the row list and BuildGridContent for the grid's inner content, and stores the
        // created grid instance in Grid through the last callback.
        GridRenderHelper3.bvy<DropFieldsView>(builder, 10, 11, CollectorTables, 12, true, 13, true, 14, StringTable.bhg(-874712221), 15, BuildGridContent, 66, grid => Grid = grid);
        builder.CloseElement();
        builder.AddMarkupContent(67, StringTable.bhg(-874728531));
        builder.OpenElement(68, StringTable.bhg(-874726976));
        builder.AddAttribute(69, StringTable.bhg(-874726982), StringTable.bhg(-874735784));
        // Empty script means no table is ticked, so the whole copy-and-script block is left out.
        if (!string.IsNullOrEmpty(ScriptCode))
        {
            builder.OpenElement(70, StringTable.bhg(-874726976));
            builder.AddAttribute(71, StringTable.bhg(-874726982), StringTable.bhg(-874735808));
            builder.OpenElement(72, StringTable.bhg(-874732845));
            builder.AddAttribute(73, StringTable.bhg(-874726982), StringTable.bhg(-874735813));
            builder.AddAttribute(74, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, CopyToClipboardAsync));
            builder.AddContent(75, StringTable.bhg(-874735839));
            builder.CloseElement();
            builder.AddMarkupContent(76, StringTable.bhg(-874729153));
            builder.OpenElement(77, StringTable.bhg(-874726724));
            builder.AddAttribute(78, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
            builder.AddContent(79, CopyMessage);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(80, StringTable.bhg(-874728412));
            builder.OpenElement(81, StringTable.bhg(-874735857));
            builder.AddAttribute(82, StringTable.bhg(-874726982), StringTable.bhg(-874735871));
            builder.AddContent(83, ScriptCode);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridEvents<DropFieldsView>>(16);
        // Row selection and deselection are routed to handlers that keep each row's IsChecked in
        // step and rebuild the script; the third callback re-applies the selection from IsChecked.
        builder.AddComponentParameter(17, StringTable.bhg(-874734520), EventCallback.Factory.Create<RowSelectEventArgs<DropFieldsView>>(this, OnCheckedTable));
        builder.AddComponentParameter(18, StringTable.bhg(-874734534), EventCallback.Factory.Create<RowDeselectEventArgs<DropFieldsView>>(this, OnCheckChange));
        builder.AddComponentParameter(19, StringTable.bhg(-874734504), EventCallback.Factory.Create<object>(this, SelectCheckedRowsAsync));
        builder.CloseComponent();
        builder.AddMarkupContent(20, StringTable.bhg(-874728412));
        builder.OpenComponent<GridSelectionSettings>(21);
        builder.AddComponentParameter(22, StringTable.bhg(-874734468), true);
        builder.AddComponentParameter(23, StringTable.bhg(-874726888), SelectionType.Multiple);
        builder.AddComponentParameter(24, StringTable.bhg(-874735892), true);
        builder.CloseComponent();
        builder.AddMarkupContent(25, StringTable.bhg(-874728412));
        builder.OpenComponent<GridSelectionSettings>(26);
        builder.AddComponentParameter(27, StringTable.bhg(-874726888), SelectionType.Multiple);
        builder.CloseComponent();
        builder.AddMarkupContent(28, StringTable.bhg(-874728412));
        builder.OpenComponent<GridAggregates>(29);
        builder.AddAttribute(30, StringTable.bhg(-874725807), (RenderFragment)(aggregatesBuilder =>
        {
            aggregatesBuilder.OpenComponent<GridAggregate>(31);
            aggregatesBuilder.AddAttribute(32, StringTable.bhg(-874725807), (RenderFragment)(aggregateBuilder =>
            {
                aggregateBuilder.OpenComponent<GridAggregateColumns>(33);
                aggregateBuilder.AddAttribute(34, StringTable.bhg(-874725807), (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridAggregateColumn>(35);
                    columnsBuilder.AddComponentParameter(36, StringTable.bhg(-874728293), StringTable.bhg(-874734867));
                    // Sums the same field that the third grid column binds, and the footer
                    // template below prints that total.
                    columnsBuilder.AddComponentParameter(37, StringTable.bhg(-874726888), (object)AggregateType.Sum);
                    columnsBuilder.AddComponentParameter(38, StringTable.bhg(-874734593), StringTable.bhg(-874734612));
                    columnsBuilder.AddAttribute(39, StringTable.bhg(-874729609), (RenderFragment<object>)(context => templateBuilder =>
                    {
                        var aggregate = context as AggregateTemplateContext;
                        templateBuilder.OpenElement(40, StringTable.bhg(-874726976));
                        templateBuilder.OpenElement(41, StringTable.bhg(-874727064));
                        templateBuilder.AddContent(42, aggregate.Sum);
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
        builder.AddMarkupContent(43, StringTable.bhg(-874728412));
        builder.OpenComponent<GridColumns>(44);
        builder.AddAttribute(45, StringTable.bhg(-874725807), (RenderFragment)(columnsBuilder =>
        {
            columnsBuilder.OpenComponent<GridColumn>(46);
            columnsBuilder.AddComponentParameter(47, StringTable.bhg(-874727585), StringTable.bhg(-874734554));
            columnsBuilder.AddComponentParameter(48, StringTable.bhg(-874728370), string.Empty);
            // The checkbox column drives multiple selection, and its header checkbox raises the
            // select-all and deselect-all events that the handlers detect.
            columnsBuilder.AddComponentParameter(49, StringTable.bhg(-874726888), ColumnType.CheckBox);
            columnsBuilder.AddComponentParameter(50, StringTable.bhg(-874726558), TextAlign.Justify);
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(51, StringTable.bhg(-874729153));
            columnsBuilder.OpenComponent<GridColumn>(52);
            columnsBuilder.AddComponentParameter(53, StringTable.bhg(-874728293), StringTable.bhg(-874738455));
            columnsBuilder.AddComponentParameter(54, StringTable.bhg(-874728328), StringTable.bhg(-874734918));
            columnsBuilder.AddComponentParameter(55, StringTable.bhg(-874728862), true);
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(56, StringTable.bhg(-874729153));
            columnsBuilder.OpenComponent<GridColumn>(57);
            columnsBuilder.AddComponentParameter(58, StringTable.bhg(-874728293), StringTable.bhg(-874734867));
            columnsBuilder.AddComponentParameter(59, StringTable.bhg(-874727585), StringTable.bhg(-874712139));
            columnsBuilder.AddComponentParameter(60, StringTable.bhg(-874728370), StringTable.bhg(-874734867));
            columnsBuilder.AddComponentParameter(61, StringTable.bhg(-874734593), StringTable.bhg(-874734612));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(62, StringTable.bhg(-874729153));
            columnsBuilder.OpenComponent<GridColumn>(63);
            columnsBuilder.AddComponentParameter(64, StringTable.bhg(-874728293), StringTable.bhg(-874727952));
            columnsBuilder.AddComponentParameter(65, StringTable.bhg(-874728370), StringTable.bhg(-874719721));
            columnsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Assigning a non-null list here is what switches rendering from the loading message to
        // the grid.
        CollectorTables = await GetCollectorTablesAsync();
    }


    private async Task<List<DropFieldsView>> GetCollectorTablesAsync()
    {
        // Table flags are compared to these enum names exactly and case-sensitively, because
        // Intersect uses default string equality.
        var targetFlags = new[] { AnalysisFlagType.Unused.ToString(), 
                                  AnalysisFlagType.ConcatenateCandidate.ToString() };

        // Tables are kept when any comma-separated, trimmed flag is a target; for example "Unused,
        // Other" yields the entries Unused and Other, the table is kept, and its FlagList becomes
        // "Unused".
        var concatenatedTables = await AnalysisService.GetViewAsync<TableViewModel>(CollectorId, true);
        var tables = concatenatedTables.Where(item => item.FlagList.Split(",", 
                                        StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                                       .Intersect(targetFlags).Any()).Select(item =>
        {
            return new DropFieldsView
            {
                Table = item.Name,
                Bytes = item.TotalBytes,
                IsChecked = false,
                FlagList = string.Join(", ", item.FlagList.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                                       .Intersect(targetFlags)),
                Keys = item.TableFields.Where(x => x.KeyType != string.Empty).Select(x => x.FieldName).ToList()
            };
        }).ToList();

        var fields = await AnalysisService.GetViewAsync<TableFieldView>(CollectorId, true);
        // Side effect: refreshes FieldKeyCounts as well, giving the number of field rows sharing
        // each field name.
        FieldKeyCounts = fields.GroupBy(x => x.FieldName).Select(x => new KeyCount
        {
            Name = x.Key,
            Count = x.Count()
        });

        return tables;
    }

    /// <summary>
    /// Builds the snippet from the ticked rows, or returns an empty string when none are ticked,
    /// which hides the script panel.
    /// </summary>
    private string GetLogScript()
    {
        var displaySyntheticKeys = true;
        // Lazy query, so each Count and Sum below re-filters CollectorTables by the current
        // IsChecked values.
        var selecetedTables = CollectorTables!.Where(x => x.IsChecked);

        if (selecetedTables.Count() == 0)
        {
            return string.Empty;
        }

        // drops..
        var text = "// Drop synthetic tables" + "\n";
        // Drop statements are joined with no separator, so they all end up on a single line.
        var drops = string.Join(@"", selecetedTables.Select(x => "Drop Tables [" + x.Table + "];"));
        var footer = "\n";
        // The two commas in the format scale by a million, so 2,500,000 bytes prints as "2.50M
        // bytes".
        var result = $"// Summary statement:drop {selecetedTables.Count()} tables, {string.Format("{0:#,##0,,.00}M bytes", selecetedTables.Sum(x => x.Bytes))}\n\n";
        var final = text + drops + footer + result;

        // fields or synthetic keys..
        if (displaySyntheticKeys)
        {
            // Counts how many ticked tables use each key field, plus one; for example a key found
            // in 2 ticked tables gets Count 3.
            var intersectKeys = selecetedTables
                .SelectMany(x => x.Keys)
                .GroupBy(x => x)
                .Select(x => new KeyCount
                {
                    Name = x.Key,
                    Count = x.Count() + 1
                });

            // KeyCount compares name and count together, so a key is listed only when its adjusted
            // count equals the field's total row count exactly; in the example above, the field
            // needs exactly three rows overall.
            var keys = intersectKeys.Intersect(FieldKeyCounts!)
                .Distinct().Select(x => "[" + x.Name + "]");

            if (keys.Any())
            {
                final += "// Please refer to synthetic keys: " + string.Join(", ", keys) + "\n";
            }
        }

        return final;
    }

    private async Task RefreshGridAsync()
    {
        // Reloading builds new DropFieldsView objects with IsChecked false, so all ticks are lost,
        // and the script for them is cleared.
        SessionState.bsp();
        CollectorTables = await GetCollectorTablesAsync();
        ScriptCode = string.Empty;
        CopyMessage = string.Empty;
        // The grid is refreshed after the list is replaced so it rebinds to the new row objects.
        await Grid.Refresh(false);
        StateHasChanged();
    }

    /// <summary>
    /// Restores the grid's visual selection from IsChecked by looking up each ticked table's row
    /// index through its table name, then selecting them all in one call.
    /// </summary>
    private async Task SelectCheckedRowsAsync()
    {
        var indexes = new List<int>();
        foreach (var table in CollectorTables!.Where(x => x.IsChecked))
        {
            indexes.Add(await Grid.GetRowIndexByPrimaryKeyAsync(table.Table, false));
        }

        await Grid.SelectRowsAsync(indexes.ToArray());
    }

    /// <summary>
    /// Handles deselection and clears the row's tick, clearing every row when the header checkbox
    /// was unticked.
    /// </summary>
    private async void OnCheckChange(RowDeselectEventArgs<DropFieldsView> args)
    {
        if (args.IsInteracted)
        {
            args.Data.IsChecked = false;

            if (args.IsHeaderCheckboxClicked)
            {
                // header check all checkbox was unchecked
                foreach (var rec in CollectorTables!)
                {
                    rec.IsChecked = false;
                }

            }

            ScriptCode = GetLogScript();
            StateHasChanged();
        }
        else
        {
            // Deselections the user did not make are cancelled, so a programmatic deselect cannot
            // leave a row ticked in the data but unselected in the grid.
            args.Cancel = true;
        }
    }

    /// <summary>
    /// Handles selection, ticking the row, or every row when the header checkbox was ticked, then
    /// rebuilding the script.
    /// </summary>
    private async void OnCheckedTable(RowSelectEventArgs<DropFieldsView> args)
    {
        args.Data.IsChecked = true;


        if (args.IsHeaderCheckboxClicked)
        {
            // header check all checkbox was checked
            foreach (var rec in CollectorTables!)
            {
                rec.IsChecked = true;
            }

        }

        ScriptCode = GetLogScript();
        // The old copy notice is cleared because the script it referred to has just changed.
        CopyMessage = string.Empty;
        StateHasChanged();

    }

    /// <summary>
    /// Passes the current script to the page's copyToClipboard JavaScript function; the notice then
    /// shows because the EventCallback re-renders the component after the task completes.
    /// </summary>
    private async Task CopyToClipboardAsync()
    {
        await JSRuntime.InvokeVoidAsync("copyToClipboard", ScriptCode);
        CopyMessage = "You have copied the script snippets below into clipboard already. Please open Qlik Sense Data Load Editor and paste it before data reload part. Click \"Reload\" button to view the full log data. To make this as part of your script, please uncheck \"Sample Script\" checkbox from filters above. Please note: Reload the entire app could be time consuming for QVDs. Please consider reload the entire app including QVDs individually if needed.";
    }

    /// <summary>
    /// One grid row per flagged table, where Keys holds the names of that table's key fields and
    /// FlagList holds only the matching target flags.
    /// </summary>
    private class DropFieldsView
    {
        public string Table { get; set; }
        public long Bytes { get; set; }
        public bool IsChecked { get; set; }
        public string FlagList { get; set; }
        public List<string> Keys { get; set; }
    }

    /// <summary>
    /// Gives value equality on both Name and Count, with a matching hash, so Intersect and Distinct
    /// in GetLogScript compare pairs by content rather than by reference.
    /// </summary>
    private class KeyCount : IEquatable<KeyCount>
    {
        public string Name { get; set; }
        public int Count { get; set; }

        public bool Equals(KeyCount other)
        {
            if (other == null) return false;
            return (this.Name == other.Name && this.Count == other.Count);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KeyCount);
        }

        public override int GetHashCode()
        {
            return (Name, Count).GetHashCode();
        }
    }
}
