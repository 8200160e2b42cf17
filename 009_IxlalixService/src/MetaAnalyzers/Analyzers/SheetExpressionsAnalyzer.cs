/*
 * Parses each sheet expression in turn and records its non-set table count. A failed expression is
 * logged in model.CollectorErrors and the loop moves on to the next one.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class SheetExpressionsAnalyzer
{

    public static async Task Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.SheetExpressions == null)
        {
            return;
        }

        foreach (SheetExpressionMeta expr in model.SheetExpressions)
        {
            try
            {
                // Each parse is awaited before the next starts, so the expressions are handled
                // sequentially.
                await AnalyzerCommon.ParseExpression(expr, model);
                expr.NonSetTableCount = AnalyzerCommon.TableCountForExpression(expr.ParsedElements, model);
            }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(expr, e.Message, e)); }
        }
    }

}
