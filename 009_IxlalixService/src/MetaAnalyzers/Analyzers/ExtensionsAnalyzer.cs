/*
 * Collects the extensions used by visualizations: each viz object of class "ext" has its
 * ExtensionMeta JSON deserialized and merged into model.Extensions, matching existing entries by
 * Equals. Each use increments the count, records whether the extension is missing and links the
 * viz as a parent.
 */
using System;
using System.Linq;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{

    public static class ExtensionsAnalyzer
    {
        public static void Analyze(MetaModel model, System.Threading.CancellationToken ct)
        {
            if (model.VizObjects == null) return;
            // One try covers the whole loop, so a failure stops the remaining viz objects and is
            // recorded once.
            try
            {
                ct.ThrowIfCancellationRequested();
                foreach (var viz in model.VizObjects.Where(x => x.VizClass == "ext"))
                {
                    var extension = viz.ExtensionMeta.DeserializeJson<ExtensionMeta>();

                    var extMeta = model.Extensions.Find(x => x.Equals(extension));
                    if (extMeta is null)
                    {
                        extMeta = extension;
                        model.Extensions.Add(extension);
                    }
                    extMeta.IncrementUseCount();
                    // When several viz objects share an extension, the value from the last one
                    // processed wins.
                    extMeta.ExtensionMissing = viz.IsExtensionMissing;
                    extMeta.MetaId.ParentMetaIds.Add(viz.MetaId);
                }
            }
            catch (Exception ex)
            {
                model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(ExtensionsAnalyzer), ex.Message, ex, nameof(Analyze)));
            }
        }
    }
}
