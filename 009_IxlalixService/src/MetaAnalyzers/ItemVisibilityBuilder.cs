using Ixlalix.Service.MetaCollectors;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers;

/// <summary>
/// Fills ItemVisibility for every meta id after the final rebuild, taking values from parent items.
/// </summary>
public static class ItemVisibilityBuilder
{
    public static void SetMetaItemVisibilty(MetaModel model)
    {
        // Handle out of lineage script or associative field loads made out of lineage area, do them first because other ItemVisibility are overwritten
        foreach (var item in model.MetaIds.Where(x => x != null))
        {
            var scriptReference = item.ParentsByType(MetaIdTypes.MetaEntity_ScriptReferenceMeta)?.FirstOrDefault();
            if (scriptReference != default)
            {
                item.MetaEntity.ItemVisibility = scriptReference.MetaEntity.ItemVisibility;
            }

            else
            {
                var tableFieldMeta = item.ParentsByType(MetaIdTypes.MetaEntity_TableFieldMeta)?.FirstOrDefault();
                if (tableFieldMeta != default)
                {
                    item.MetaEntity.ItemVisibility = tableFieldMeta.MetaEntity.ItemVisibility;
                }
            }
        }

        // Try to link and fix instances in other areas, including, expressions tucked in 'resident/inline' load closures
        // and 'calculated value of table field, e.g. LOAD name = if (gender = 'Male', ...'
        foreach (var item in model.MetaIds.Where(x => x != null && (int)x.MetaEntity.ItemVisibility == 0))
        {
            if (item.ParentMetaIds.Count > 0)
            {
                var parents = item.ParentsByType(null);
                // If no parent has a value set, the item is left at default.
                item.MetaEntity.ItemVisibility = parents.Select(p => p.MetaEntity.ItemVisibility).FirstOrDefault(v => v != 0, default(MetaItemVisibility));
            }
        }
    }
}
