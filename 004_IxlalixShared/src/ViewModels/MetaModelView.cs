/*
 * Gathers the view model collections for one app, including sheets, fields, flags, KPIs, lineage
 * and script, along with a collector id. FlagSummary returns a value that was set explicitly;
 * otherwise it builds a summary from Flags on every read.
 */
using Ixlalix.Shared.ViewModels.Syntax;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.ViewModels;

public class MetaModelView
{
    private IEnumerable<AnalysisFlagSummaryViewModel>? _flagSummary;
    public AppInfoViewModel? App { get; set; }
    public IEnumerable<ActionViewModel>? Actions { get; set; }
    public IEnumerable<BookmarkViewModel>? Bookmarks { get; set; }
    public IEnumerable<DimensionViewModel>? Dimensions { get; set; }    
    public IEnumerable<ExtensionViewModel>? Extensions { get; set; }
    public IEnumerable<FieldViewModel>? Fields { get; set; }
    public IEnumerable<AnalysisFlagViewModel>? Flags { get; set; }
    /// <summary>
    /// Nothing is cached: while no value has been set, each read regroups the current Flags, so
    /// later changes to Flags show up on the next read.
    /// </summary>
    public IEnumerable<AnalysisFlagSummaryViewModel>? FlagSummary { get => _flagSummary ?? GenerateFlagSummaryReport(Flags); set => _flagSummary = value; }
    public IEnumerable<FunctionViewModel>? Functions { get; set; }
    public KpiViewModel? Kpi { get; set; }
    public IEnumerable<LineageViewModel>? Lineage { get; set; }
    public LineageCollectionViewModel? LineageCollection { get; set; }
    public IEnumerable<ExpressionViewModel>? Measures { get; set; }
    public IEnumerable<SheetViewModel>? Sheets { get; set; }
    public IEnumerable<TableViewModel>? Tables { get; set; }
    public IEnumerable<VariableViewModel>? Variables { get; set; }
    public IEnumerable<VizObjectViewModel>? Visualizations { get; set; }
    public string? CollectorId { get; set; }
    public string? Script { get; set; }

    /// <summary>
    /// Groups flags by Label and takes Type, Level and Category from the first flag in each group,
    /// so three flags with the same label become one row with Count 3. Rows are sorted by the
    /// category's text, then by label, and built into a new list on each call.
    /// </summary>
    private IEnumerable<AnalysisFlagSummaryViewModel> GenerateFlagSummaryReport(IEnumerable<AnalysisFlagViewModel>? flags)
    {
        // A null Flags is treated as an empty sequence.
        return (flags ?? Enumerable.Empty<AnalysisFlagViewModel>())
            .GroupBy(flag => flag.Label)
            .Select(group => new AnalysisFlagSummaryViewModel
            {
                Label = group.Key,
                Count = group.Count(),
                Type = group.First().Type,
                FlagLevel = group.First().Level,
                Category = group.First().Category
            })
            .OrderBy(flag => flag.Category.ToString())
            .ThenBy(flag => flag.Label)
            .ToList();
    }
}
