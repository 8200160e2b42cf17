/*
 * Expands selected metadata ids into a related selection and folds per-type counts together. Infer
 * narrows the ids to those in the model, then unions them with descendants from GetChildren,
 * ancestors from GetParents and, optionally, ids from GetSiblings, with each walk capped in depth.
 * MergeTypes separately folds several expression and dimension counts into their viz-object
 * counterparts through MergeMetaCount.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Helpers
{
    public static class SelectionUtil
    {
        public static List<MetaId> Infer(MetaModel model, IEnumerable<MetaId> metaIds, bool includeSiblings = false)
        {
            // Intersect keeps only ids the model knows, drops duplicates and follows model.MetaIds
            // order, so an all-unknown input returns an empty list unchanged.
            var metaIdsList = model.MetaIds.Intersect(metaIds).ToList();

            if (metaIdsList.Count > 0)
            {
                var selectedFromType = metaIdsList.FirstOrDefault()?.Type;
                var children = GetChildren(metaIdsList).Distinct();
                var parents = GetParents(metaIdsList).Distinct();
                if (includeSiblings)
                {
                    var siblings = GetSiblings(metaIdsList, selectedFromType).Distinct();

                    // Union keeps the selected ids first and adds every other id only once.
                    metaIdsList = [.. metaIdsList.Union(children.Union(parents.Union(siblings)))];
                }
                else
                {
                    metaIdsList = [.. metaIdsList.Union(children.Union(parents))];
                }
            }

            return metaIdsList;
        }

        /// <summary>
        /// Walks depth-first and stops after six levels; parentId is the id whose children are
        /// being visited, and it is null on the first call.
        /// </summary>
        private static List<MetaId> GetChildren(IEnumerable<MetaId> metaIds, int depth = 1, MetaId parentId = null)
        {

            List<MetaId> list = [];
            if (depth > 6)
            {
                return list;
            }

            foreach (var metaId in metaIds)
            {
                // Table fields yield their owning tables instead of descendants, and the walk does
                // not recurse from them.
                if (metaId.MetaEntity is TableFieldMeta)
                {
                    list.AddRange(metaId.ParentMetaIds.Where(x => x.MetaEntity is TableMeta));
                }
                else
                {

                    IEnumerable<MetaId> childMetaIds = metaId.ChildMetaIds;
                    // Under an expression, function or master measure, a nested master measure's
                    // viz-object expression children are dropped; this never applies at top level,
                    // where parentId is null.
                    if (parentId?.MetaEntity is VizObjectExpressionMeta || parentId?.MetaEntity is FunctionMeta || parentId?.MetaEntity is MasterMeasureMeta)
                    {
                        if (metaId.MetaEntity is MasterMeasureMeta)
                        {
                            childMetaIds = childMetaIds?.Where(x => x.MetaEntity is not VizObjectExpressionMeta);
                        }
                    }

                    list.AddRange(childMetaIds);
                    list.AddRange(GetChildren(childMetaIds, depth + 1, metaId));
                }
            }

            return list;
        }

        private static List<MetaId> GetParents(IEnumerable<MetaId> metaIds, int depth = 1)
        {
            List<MetaId> list = [];

            if (depth > 8)
            {
                return list;
            }

            foreach (var metaId in metaIds)
            {
                list.AddRange(metaId.ParentMetaIds);
                list.AddRange(GetParents(metaId.ParentMetaIds, depth + 1));
            }

            return list;
        }

        private static List<MetaId> GetSiblings(IEnumerable<MetaId> metaIds, string targetType)
        {
            List<MetaId> list = [];

            foreach (var metaId in metaIds)
            {
                // Ancestors of each id's children reach the id itself and the other parents of
                // those children; any that share the first selected type are excluded.
                list.AddRange(GetParents(metaId.ChildMetaIds).Where(x => x.Type != targetType));
            }

            return list;
        }

        /// <summary>
        /// Works on a copy: VizObjectExpressionMeta TotalCount 5 plus MasterMeasureMeta 3 gives 8,
        /// and the MasterMeasureMeta entry is removed. A merge happens only when both types are
        /// present.
        /// </summary>
        public static List<MetaCount> MergeTypes(IEnumerable<MetaCount> sourceList)
        {
            List<MetaCount> list = [];
            list.AddRange(sourceList);

            MergeMetaCount(list, list.Find(x => x.Type == nameof(VizObjectExpressionMeta)), list.Find(x => x.Type == nameof(MasterMeasureMeta)));
            MergeMetaCount(list, list.Find(x => x.Type == nameof(VizObjectExpressionMeta)), list.Find(x => x.Type == nameof(SheetExpressionMeta)));
            MergeMetaCount(list, list.Find(x => x.Type == nameof(VizObjectExpressionMeta)), list.Find(x => x.Type == nameof(ExpressionMetaBase)));
            MergeMetaCount(list, list.Find(x => x.Type == nameof(VizObjectDimensionMeta)), list.Find(x => x.Type == nameof(MasterDimensionMeta)));

            return list;
        }

        private static void MergeMetaCount(List<MetaCount> list, MetaCount target, MetaCount source)
        {
            if (target != null && source != null)
            {
                target.TotalCount += source.TotalCount;
                target.FilteredCount += source.FilteredCount;
                list.Remove(source);
            }
        }
    }
}
