/*
 * Parses every variable's definition with AnalyzerCommon.ParseExpression, spreading the variables
 * over PLINQ workers up to degreeOfParallelism, and blocks until every parse task ends. A failure
 * for one variable is recorded in model.CollectorErrors and does not stop the others; a failure of
 * the pass itself, such as cancellation, is recorded under "variablesanalyzer".
 */
using System.Collections.Concurrent;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class VariablesAnalyzer
{
    public static void Analyze(MetaModel model, int degreeOfParallelism, CancellationToken ct)
    {
        if (model.Variables == null)
        {
            return;
        }
        try
        {
            var tasks = Partitioner.Create(model.Variables, true)
                .AsParallel()
                .WithDegreeOfParallelism(degreeOfParallelism)
                .WithCancellation(ct)
                .Select(x => ProcessObjectAsync(x, model));

            // PLINQ only starts the async calls, so waiting synchronously on WhenAll is what keeps
            // Analyze from returning before all parsing is finished.
            Task.WhenAll(tasks).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError("variablesanalyzer", ex.Message, ex, "yellow"));
        }
    }

    private static async Task ProcessObjectAsync(Shared.Model.Extended.VariableMeta obj, MetaModel model)
    {
        try
        {
            // Parse Variable Definition
            await AnalyzerCommon.ParseExpression(obj, model).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(obj, ex.Message, ex, "yellow"));
        }
    }
}
