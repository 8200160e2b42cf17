/*
 * Builds analysis flags for metadata items and registers them in the shared MetaModel. Flags that
 * share a type and a non-null identity string are merged: only the first one is stored in
 * model.AnalysisFlags, and each later item joins its cohort. The method returns only the flags it
 * newly created, each with a detail string listing the common names of its cohort members.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Service.MetaCollectors.Collectors;

namespace Ixlalix.Service.MetaAnalyzers;

public static class FlagBuilder
{
    /// <summary>
    /// Wraps the single item in a one-element collection so that lookup and merging follow the same
    /// path as the collection overload.
    /// </summary>
    public static List<AnalysisFlag> CreateFlag(AnalysisFlagType flagType, IMetaBase meta, MetaModel model)
    {
        return CreateFlag(flagType, [meta], model);
    }

    /// <summary>
    /// Each item first gets a candidate flag. The candidate is then either stored as a new flag or
    /// dropped in favour of an existing flag with the same type and identity.
    /// </summary>
    public static List<AnalysisFlag> CreateFlag(AnalysisFlagType flagType, IEnumerable<IMetaBase> metas, MetaModel model)
    {
        var newFlags = new List<AnalysisFlag>();
        try
        {
            var flags = (from meta in metas
                         select new AnalysisFlag()
                         {
                             Flag = flagType,
                             RefObject = meta as MetaBase,
                             IdentityString = GetFlagIdentityString(flagType, meta)
                         }).ToList();

            foreach (var flag in flags)
            {
                if (flag.IdentityString != null)
                {
                    // New flags are added to model.AnalysisFlags inside this loop, so two items
                    // with the same identity in one call merge as well. For example, two
                    // UnusedField items whose fields are both named "Sales" produce one flag whose
                    // cohort holds both items.
                    var masterDimensionFlag = model.AnalysisFlags.Find(x => x is not null && x.Flag == flagType && x?.IdentityString == flag.IdentityString);

                    if (masterDimensionFlag is not null)
                    {
                        // The item points to the existing flag and its id joins that flag's
                        // cohort; the candidate is neither stored nor returned.
                        flag.RefObject.Flags.Add(masterDimensionFlag);
                        masterDimensionFlag.RefCohort.Add(flag.RefMetaId);
                        flag.MetaId.ParentMetaIds.Add(flag.RefObject.MetaId);
                    }

                    else
                    {
                        // The first item seen with this identity becomes the stored flag that
                        // later items with the same identity join.
                        model.AnalysisFlags.Add(flag);
                        flag.RefObject.Flags.Add(flag);
                        flag.RefCohort.Add(flag.RefMetaId);
                        flag.MetaId.ParentMetaIds.Add(flag.RefObject.MetaId);

                        newFlags.Add(flag);
                    }
                }

                else
                {
                    // A null identity is never matched, so every such item gets its own separate
                    // flag.
                    model.AnalysisFlags.Add(flag);
                    flag.RefObject.Flags.Add(flag);
                    flag.RefCohort.Add(flag.RefMetaId);
                    flag.MetaId.ParentMetaIds.Add(flag.RefObject.MetaId);

                    newFlags.Add(flag);
                }
            }

            // Runs after the loop so that each new flag's cohort already holds every item merged
            // into it during this call. A cohort with common names "A" and "B" gives the single
            // string "A, B".
            newFlags.ForEach(x => x.DetailStrings = [string.Join(", ", x.RefCohort.Select(m => m.MetaEntity.CommonName))]);
        }
        catch (Exception ex)
        {
            // The error is recorded instead of thrown; flags added before the failure stay in the
            // model and in the returned list.
            model.CollectorErrors.Add(ErrorCollector.CollectError($"Failed to create an analysis flag for an item of: {flagType}", ex.Message, ex, nameof(CreateFlag)));
        }

        return newFlags;
    }

    /// <summary>
    /// Returns the key used for merging: a name, label or hash, depending on the flag type. Any
    /// type not listed here returns null and is never merged. UnusedTableField combines table and
    /// field as "Table:Field", so the same field name in two tables stays separate.
    /// </summary>
    private static string? GetFlagIdentityString(AnalysisFlagType flagType, IMetaBase meta)
    {
        return flagType switch
        {
            //Field
            AnalysisFlagType.UnusedField => meta is FieldMeta fieldMeta
                ? fieldMeta.Name
                : meta is MasterMeasureMeta masterMeasureMeta
                    ? ((ExpressionMetaBase)masterMeasureMeta).Label
                    : meta is VariableMeta variableMeta
                        ? variableMeta.Name
                        : null,

            //Master Dimension
            AnalysisFlagType.UnusedMasterDimension => ((DimensionMetaBase)(meta as MasterDimensionMeta)).Label,
            AnalysisFlagType.NoDescriptionMasterDimension => (meta as MasterDimensionMeta).GetDefAsString(),
            AnalysisFlagType.NoGroupingMasterDimension => ((DimensionMetaBase)(meta as MasterDimensionMeta)).Label,

            //Master Measure
            AnalysisFlagType.MasterMeasureUnusedInViz => ((ExpressionMetaBase)(meta as MasterMeasureMeta)).Label,
            AnalysisFlagType.MasterMeasureNoDescription => ((ExpressionMetaBase)(meta as MasterMeasureMeta)).Label,
            AnalysisFlagType.MasterMeasureNotAggregate => ((ExpressionMetaBase)(meta as MasterMeasureMeta)).Hash.ToString(),

            //Table field
            AnalysisFlagType.UnusedTableField => (meta as TableFieldMeta).TableName + ":" + (meta as TableFieldMeta).FieldName,

            AnalysisFlagType.DuplicateMeasureName => (meta as TableFieldMeta).FieldName,

            //Viz measure
            AnalysisFlagType.VisualizationsMeasures => (meta as ExpressionMetaBase).Hash.ToString(),

            _ => null,
        };
    }
}
