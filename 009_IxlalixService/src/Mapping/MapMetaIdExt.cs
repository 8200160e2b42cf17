/*
 * Copies a meta id's Type and Id into a new view model, which the base mappers use so each view
 * carries the identity of its source.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapMetaIdExt
    {
        public static MetaIdViewModel ToView(this MetaId meta)
        {
            var metaIdViewModel = new MetaIdViewModel
            {
                Type = meta.Type,
                Id = meta.Id
            };

            return metaIdViewModel;
        }
    }
}
