/*
 * Parses each miscellaneous expression one at a time and stores how many non-set tables it
 * touches. A failure is logged for that expression and the loop continues.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class MiscExpressionsAnalyzer
{

    public static async Task Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.MiscExpressions == null)
        {
            return;
        }

        foreach (ExpressionMetaBase expr in model.MiscExpressions)
        {
            // Cancellation is checked outside the try, so it propagates to the caller rather than
            // being logged as a collector error.
            ct.ThrowIfCancellationRequested();
            try
            {
                await AnalyzerCommon.ParseExpression(expr, model);
                expr.NonSetTableCount = AnalyzerCommon.TableCountForExpression(expr.ParsedElements, model);
            }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(expr, e.Message, e)); }
        }
    }

}
