/*
 * Sets two AppInfo flags from the model's tables: a synthetic-key flag if any table is synthetic
 * and a circular-reference flag if any table is loose. Errors other than cancellation are recorded
 * in the model's collector errors.
 */
using System;
using System.Linq;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{
    public static class AppInfoAnalyzer
    {
        public static void Analyze(MetaModel model, System.Threading.CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            if (model.AppInfo is null) return;
            try
            {
                // A null Tables list sets both flags to false.
                model.AppInfo.HasSyntheticKey = model?.Tables?.Any(t => t.IsSynthetic) ?? false;
                model.AppInfo.HasCircularReference = model?.Tables?.Any(t => t.IsLoose) ?? false;
            }
            catch (Exception ex)
            {
                model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(AppInfoAnalyzer), ex.Message, ex, nameof(Analyze)));
            }
        }
    }
}
