/*
 * Enriches each chart dimension with master-item data, sheet ids, dimension type, field
 * cardinality and parsed field references, then counts how often each definition is used. Lookups
 * by library id, field name and object id are built once and shared by parallel ProcessDimAsync
 * calls. The use-count pass runs sequentially afterwards because it compares parse results across
 * all dimensions. It still runs when the parallel pass has recorded an error.
 */
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class VizObjectDimensionsAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct, int degreeOfParallelism)
    {
        if (model.VizObjectDimensions == null)
        {
            return;
        }

        try
        {
            // Prepare lookups
            var masterDimLookup = model.MasterDimensions.ToLookup(x => x.LibraryId, x => x);
            var cardinalForField = model.Fields.ToLookup(x => x.Name, x => x.Cardinal);
            // An object placed on several sheets maps to several sheet ids, which are later joined
            // with commas.
            var sheetObjectLookup = model.SheetObjects.ToLookup(x => x.ObjectId, x => x.SheetId);

            // run through all dimensions in parallel
            var tasks = model.VizObjectDimensions
                .AsParallel()
                .WithDegreeOfParallelism(degreeOfParallelism)
                .WithCancellation(ct)
                .Select(dim => ProcessDimAsync(dim, masterDimLookup, cardinalForField, sheetObjectLookup, model));
            Task.WhenAll(tasks).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError("vizobjdimanalyzer", ex.Message, ex, "yellow"));
        }

        // count usages of dimensions and measures. This has to happen AFTER processing all items.
        foreach (var obj in model.VizObjectDimensions)
        {
            try
            {
                // A dimension that uses a master item always counts 1. Any other dimension counts
                // the non-master dimensions with the same expanded-definition hash when parsing
                // was dynamic, or with the same raw Def otherwise, and this count includes itself.
                // For example, three charts each with Def "Region" and no master item each get 3.
                obj.UseCount = obj.ParsedElements.ExpandedDefParsingStrategy == ParsingStrategy.Dynamic
                    ? obj.UsesMasterItem ? 1 : model.VizObjectDimensions.Count(x => !x.UsesMasterItem && x.ParsedElements.HashDefExpanded == obj.ParsedElements.HashDefExpanded)
                    : obj.UsesMasterItem ? 1 : model.VizObjectDimensions.Count(x => !x.UsesMasterItem && x?.Def == obj.Def);
            }
            catch (Exception ex)
            {
                model.CollectorErrors.Add(ErrorCollector.CollectError(obj, ex.Message, ex, "yellow"));
            }
        }
    }

    private static async Task ProcessDimAsync(
          VizObjectDimensionMeta dim,
          ILookup<string, MasterDimensionMeta> masterDimLookup,
          ILookup<string, long> cardinalForField,
          ILookup<string, string> sheetObjectLookup,
          MetaModel model)
    {
        try
        {
            // Dimension's Library items
            dim.UsesMasterItem = !string.IsNullOrEmpty(dim.LibraryId);
            if (dim.UsesMasterItem)
            {
                // Only the first master dimension with this library id is used; if none matches,
                // Grouping becomes empty and DefList becomes null.
                var master = masterDimLookup[dim.LibraryId].FirstOrDefault();
                dim.Grouping = master?.Grouping ?? string.Empty;
                dim.DefList = master?.DefList;
                if (string.IsNullOrEmpty(dim.Label) && master != null)
                {
                    // The label is filled in only when the dimension has none: the master's Label
                    // is used, or its Title when that Label is empty.
                    dim.Label = !string.IsNullOrEmpty(master.Label) ? master.Label : master.Title;
                }
            }
            dim.HasLabel = !string.IsNullOrEmpty(dim.Label);

            // Sheet Id
            dim.SheetId = string.Join(",", sheetObjectLookup[dim.ObjectId]);

            // Dimension Type
            dim.DimensionType = QlikAppUtility.GetDimensionType(dim.DefList);
            if (dim.DefList?.Count > 0 && dim.DimensionType == DimensionType.RegularField)
            {
                // Cardinality comes from the first field in the definition list with its quotes
                // removed; an unknown field name gives 0.
                dim.Cardinal = cardinalForField[QlikAppUtility.UnQuoteFieldname(dim.DefList[0])].FirstOrDefault();
            }

            // Parse Definition Strings
            if (dim.CheckResult.Length == 0 && dim.DefList != null)
            {
                if (string.IsNullOrEmpty(dim.DefExpanded)) dim.DefExpanded = dim.Def;

                if (dim.DimensionType == DimensionType.Calculated)
                {
                    // calculated dimension. Need to parse expression to get list of Fields used
                    await AnalyzerCommon.ParseExpression(dim, model).ConfigureAwait(false);
                }
                else if (dim.DimensionType == DimensionType.RegularField)
                {
                    // regular field dimension. We need to parse each fieldname seperately
                    var defs = dim.DefList;
                    // Each field name is placed in turn into Def and DefExpanded before parsing,
                    // so after the loop both hold the last field in the list.
                    foreach (var f in defs)
                    {
                        dim.Def = f;
                        dim.DefExpanded = dim.Def;
                        await AnalyzerCommon.ParseExpression(dim, model).ConfigureAwait(false);
                    }
                    // This reassigns the list captured before the loop, so any replacement of
                    // DefList during parsing is undone.
                    dim.DefList = defs;
                }
            }
        }
        catch (Exception ex)
        {
            // Only this dimension's failure is recorded; the other parallel tasks continue.
            model.CollectorErrors.Add(ErrorCollector.CollectError(dim, ex.Message, ex, "yellow"));
        }
    }
}
