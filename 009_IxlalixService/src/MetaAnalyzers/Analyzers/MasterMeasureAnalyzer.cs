/*
 * Parses each master measure's expression in parallel and records how many non-set tables it
 * touches. It then flags duplicates by label, by hash and by label plus hash, counts direct chart
 * uses, and stamps each parsed function call with the measure's MetaId. AnalyzePost adds the
 * references found in model.AllExpressions to UseCount. It must run after Analyze, because Analyze
 * assigns UseCount outright and would wipe those additions. A failure on one measure is logged and
 * the others carry on, while errors outside the per-measure blocks, including cancellation, are
 * logged under the class or method name rather than thrown.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Syntax;
using FunctionCall = Ixlalix.Shared.Model.Expression.FunctionCall;
using System.Collections.Concurrent;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class MasterMeasureAnalyzer
{

    public static void Analyze(MetaModel model, CancellationToken ct, int degreeOfParallelism = 1)
    {
        // A null model or a null measure list ends the analysis with nothing logged.
        if (model?.MasterMeasures == null)
        {
            return;
        }

        try
        {
            // Passing true to Partitioner.Create balances the load across partitions. Each lambda
            // returns a Task, and the WhenAll below blocks until every one has finished, so
            // duplicate detection only sees measures that have ended parsing.
            var parseTasks = Partitioner.Create(model.MasterMeasures, true)
                .AsParallel()
                .WithDegreeOfParallelism(degreeOfParallelism)
                .WithCancellation(ct)
                .Select(async obj => {
                    try {
                        await AnalyzerCommon.ParseExpression(obj, model);
                        obj.NonSetTableCount = AnalyzerCommon.TableCountForExpression(obj.ParsedElements, model);
                    }
                    catch (Exception e) {
                        model.CollectorErrors.Add(ErrorCollector.CollectError(obj, e.Message, e));
                    }
                });
            Task.WhenAll(parseTasks).GetAwaiter().GetResult();

            // Definition-duplicate detection.
            var definitionDuplicates = model.MasterMeasures
                .Where(d => d.Hash != 0 && !d.ParsedElements.DynamicDse)
                .GroupBy(d => $"{d.Label}{d.Hash}")
                .Where(g => g.Count() > 1)
                .SelectMany(d => d);
            // Label-only duplicate detection.
            var labelDuplicates = model.MasterMeasures
                .GroupBy(d => d.Label)
                .Where(g => g.Count() > 1)
                .SelectMany(d => d);
            // Hash duplicate detection.
            var hashDuplicates = model.MasterMeasures
                .Where(d => d.Hash != 0 && !d.ParsedElements.DynamicDse)
                .GroupBy(d => d.Hash)
                .Where(g => g.Count() > 1)
                .SelectMany(d => d);

            foreach (var obj in model.MasterMeasures)
            {
                // This check sits outside the per-measure try, so cancellation reaches the outer
                // catch and stops the loop.
                ct.ThrowIfCancellationRequested();
                try
                {
                    // Two measures labelled Sales with Hash 42 both get the key "Sales42" and are
                    // flagged. A measure with Hash 0 or a dynamic DSE never counts as a definition
                    // or hash duplicate, while label duplicates consider every measure.
                    obj.HasDuplicate = definitionDuplicates.Contains(obj);
                    obj.HasDuplicateLabel = labelDuplicates.Contains(obj);
                    obj.HasDuplicateDef = hashDuplicates.Contains(obj);
                    // Direct chart references; sheet-expression references are added in AnalyzePost.
                    obj.UseCount = model.VizObjectExpressions.Count(x => x?.LibraryId == obj.LibraryId);

                    // RefMetaId links each parsed call back to the measure it came from.
                    foreach (FunctionCall fc in obj.ParsedElements.FunctionCalls)
                    {
                        fc.RefMetaId = obj.MetaId;
                    }
                }
                catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(obj, e.Message, e)); }
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(MasterMeasureAnalyzer), e.Message, e));
        }
    }

    public static void AnalyzePost(MetaModel model, CancellationToken ct)
    {
        // Unlike Analyze, this method needs a non-null model, since the check reads model directly
        // outside the try.
        if (model.MasterMeasures == null)
        {
            return;
        }

        try
        {
            ct.ThrowIfCancellationRequested();
            // The list holds one LibraryId per measure reference, so [a, b, a] gives measure a a
            // count of 2.
            var measureRefsInSheetExpr = model.AllExpressions
                .SelectMany(x => x.Measures.Select(m => m.LibraryId))
                .ToList();

            foreach (MasterMeasureMeta obj in model.MasterMeasures)
            {
                ct.ThrowIfCancellationRequested();
                try
                {
                    obj.IncrementUseCount(measureRefsInSheetExpr.Count(x => x == obj.LibraryId));
                }
                catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(obj, e.Message, e)); }
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(AnalyzePost), e.Message, e));
        }
    }
}
