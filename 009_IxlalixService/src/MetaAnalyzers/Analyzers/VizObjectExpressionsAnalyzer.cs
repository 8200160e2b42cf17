/*
 * Fills in each visualization expression in a MetaModel, then works out usage figures from the
 * filled-in set. Analyze first runs a parallel pass that sets sheet ids, property location,
 * master-measure definitions and parsed elements, and waits for it to finish. It then drops
 * expressions with empty or placeholder definitions. A second, sequential pass computes use
 * counts, matching master measures and table counts. CountTwins is separate: it groups non-library
 * expressions by hash, and errors go to model.CollectorErrors instead of being thrown.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using System.Collections.Concurrent;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{
    public static class VizObjectExpressionsAnalyzer
    {
        public static void Analyze(MetaModel model, CancellationToken ct, int degreeOfParallelism = 1)
        {
            if (model.VizObjectExpressions == null) return;
            // Both lookups are built once before the parallel pass. A missing key yields an empty
            // sequence, so an object placed on no sheet gets an empty SheetId.
            var masterExprLookup = model.MasterMeasures.ToLookup(x => x.LibraryId, x => x);
            var sheetObjectLookup = model.SheetObjects.ToLookup(x => x.ObjectId, x => x.SheetId);
            // The async selector makes the query produce one Task per expression, and those tasks
            // are awaited together further down.
            var tasks = Partitioner.Create(model.VizObjectExpressions, true).AsParallel()
                .WithDegreeOfParallelism(degreeOfParallelism)
                .WithCancellation(ct)
                .Select(async obj =>
                {
                    try
                    {
                        // An object placed on several sheets gets a joined list such as "s1, s2".
                        obj.SheetId = string.Join(", ", sheetObjectLookup[obj.ObjectId]);
                        obj.PropertyLocation = MetaPropertyLocationMap.ExpressionDisplayName(obj.PropertyPath);
                        // A non-empty LibraryId links the expression to a master measure. The
                        // first master with that id supplies Def and DefExpanded, or empty strings
                        // when none matches.
                        if (obj.LibraryId.Length > 0)
                        {
                            var masterItem = masterExprLookup[obj.LibraryId].FirstOrDefault();
                            obj.Def = masterItem?.Def ?? string.Empty;
                            obj.DefExpanded = masterItem?.DefExpanded ?? string.Empty;
                            // A label set on the object itself takes precedence over the master's
                            // label.
                            if (string.IsNullOrEmpty(obj.Label))
                            {
                                obj.Label = masterItem?.Label;
                            }
                            await AnalyzerCommon.ParseExpression(obj, model, masterItem);
                        }
                        else
                        {
                            await AnalyzerCommon.ParseExpression(obj, model, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failing expression is recorded but stays in the list, so it still
                        // reaches the filter and counting below.
                        model.CollectorErrors.Add(ErrorCollector.CollectError(obj,
                            ex.Message, ex, nameof(VizObjectExpressionsAnalyzer)));
                    }
                });
            // Blocks until every parse has finished, because the filter and counts below read Def
            // and ParsedElements.
            Task.WhenAll(tasks).GetAwaiter().GetResult();
            // Definitions that are blank, whitespace, or exactly "=" or "*" are removed before
            // counting, so they never contribute to use counts.
            model.VizObjectExpressions = model.VizObjectExpressions.Where(obj => obj.Def != "=" && obj.Def != "*" && !string.IsNullOrEmpty(obj.Def.Trim())).ToList();
            foreach (var obj in model.VizObjectExpressions)
            {
                try
                {
                    obj.CanUseMasterItem = MetaPropertyLocationMap.CanUseMasterMeasure(obj.PropertyPath);
                    if (obj.ParsedElements.ExpandedDefParsingStrategy == ParsingStrategy.BaseExpressionMathFunctionsMasterItems)
                    {
                        // A master-item use counts as 1. Otherwise the count is every non-master
                        // expression with the same expanded-definition hash, including this one;
                        // for example, three charts with the same expanded text each get 3.
                        obj.UseCount = obj.UsesMasterItem ? 1 : model.VizObjectExpressions.Count(x => x.UsesMasterItem == false &&
                            x.ParsedElements.HashDefExpanded == obj.ParsedElements.HashDefExpanded);
                        if (!obj.UsesMasterItem && obj.ParsedElements.DynamicDse == false && MetaPropertyLocationMap.CanUseMasterMeasure(obj.PropertyPath))
                        {
                            // Only master measures without dynamic DSE and with a non-zero hash
                            // equal to this expression's hash are offered as a replacement.
                            obj.MatchingMeasure = model.MasterMeasures.Where(x => x.ParsedElements.DynamicDse == false && x.Hash != 0 && x.Hash == obj.Hash)
                                .Select(x => x).FirstOrDefault();
                        }
                        obj.NonSetTableCount = AnalyzerCommon.TableCountForExpression(obj.ParsedElements, model);
                    }
                    else
                    {
                        // For other parsing strategies, raw Def text is compared instead of the
                        // hash.
                        obj.UseCount = obj.UsesMasterItem ? 1 : model.VizObjectExpressions.Count(x => x.UsesMasterItem == false &&
                            x?.Def == obj.Def);
                    }
                }
                catch (Exception ex)
                {
                    model.CollectorErrors.Add(ErrorCollector.CollectError(obj,
                            ex.Message, ex, nameof(Analyze)));
                }
            }
        }

        public static void CountTwins(MetaModel model, CancellationToken ct)
        {
            try
            {
                var notMasterVizLookup = model.VizObjects.Where(x => string.IsNullOrEmpty(x.LibraryId)).Select(x => x.Id).ToHashSet();
                // Twin candidates come from visualization and sheet expressions on non-library
                // objects, with a non-zero hash, no LibraryId, no dynamic DSE, and a location that
                // accepts master measures. Only hashes shared by two or more items survive.
                var objGroups = model.VizObjectExpressions.Union<ExpressionMetaBase>(model.SheetExpressions).Where(x => notMasterVizLookup.Contains(x.ObjectId))
                    .Where(x => x.Hash != 0 && string.IsNullOrEmpty(x.LibraryId) && x.ParsedElements.DynamicDse == false
                        && MetaPropertyLocationMap.CanUseMasterMeasure(x.PropertyPath))
                    .GroupBy(x => x.Hash)
                    .Where(g => g.Count() > 1);
                foreach (var objects in objGroups)
                {
                    // This is inside the try, so a cancellation is logged as a "Twin counting"
                    // error, and counts already written stay in place.
                    ct.ThrowIfCancellationRequested();
                    foreach (var obj in objects)
                    {
                        obj.TwinCount = objects.Count();
                    }
                }
            }
            catch (Exception ex)
            {
                model.CollectorErrors.Add(ErrorCollector.CollectError("Twin counting",
                            ex.Message, ex, "Twin counting"));
            }
        }
    }
}
