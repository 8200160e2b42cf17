/*
 * Assembles the full app view from a MetaModel by mapping each collection with its own ToView and
 * ordering the results by a display key: title for bookmarks and dimensions, label for measures,
 * type for actions, and name for the others. Analysis flags keep their source order and are the
 * only items that need the caller's flag-level lookup.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapMetaModelExt
    {
        public static MetaModelView ToView(this MetaModel meta, IReadOnlyDictionary<string, AnalysisFlagLevel> flagLevelLookup)
        {
            // The collections are assigned as deferred LINQ queries, so each ToView and sort runs
            // when the view is enumerated, and runs again on each later enumeration. Script falls
            // back to a not-loaded constant when the script or its content is missing.
            var metaModelView = new MetaModelView
            {
                CollectorId = meta.CollectorId,

                App = meta.AppInfo.ToView(),
                Actions = meta.Actions
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Type),
                Bookmarks = meta.Bookmarks
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Title),
                Dimensions = meta.MasterDimensions
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Title),
                Fields = meta.Fields
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Name),
                Flags = meta.AnalysisFlags
                    .Select(x => x.ToView(flagLevelLookup)),
                Functions = meta.Functions
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Name),
                Kpi = meta.KpiView ,
                LineageCollection = meta.Lineage.ToView(),
                Measures = meta.MasterMeasures
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Label),
                Sheets = meta.Sheets
                    .Select(x => x.ToView(AppConstants.MenuStrings.ModelView_SheetSublevel))
                    .OrderBy(x => x.Name),
                Tables = meta.Tables
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Name),
                Variables = meta.Variables
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Name),
                Visualizations = meta.VizObjects
                    .Select(x => x.ToView())
                    .OrderBy(x => x.Name),
                Script = meta?.Script?.ScriptContent ?? AppConstants.ScriptStrings.ScriptContentNotLoaded
            };

            return metaModelView;
        }
    }
}
