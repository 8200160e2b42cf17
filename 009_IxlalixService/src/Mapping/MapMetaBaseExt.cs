/*
 * Holds the shared mapping for MetaBase-derived metadata: ToViewBase creates a new view of the
 * requested type, while MapBaseProperties writes the same values onto an existing view. Both must
 * stay in step, because type-specific mappers rely on them for flags, meta id, location and
 * visibility.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapMetaBaseExt
    {
        public static T ToViewBase<T>(this MetaBase meta) where T : MetaBaseViewModel, new()
        {
            var view = new T
            {
                CommonName = meta.CommonName,
                CommonTypeName = meta.CommonTypeName,
                Flags = meta.Flags
                    .ToViewMini(),
                FlagList = string.Join(", ", meta.Flags.Select(x => x.IsCustomFlag ? x.CustomLabel ?? x.Flag.ToString() : x.Flag.ToString())),
                ItemVisibility = meta.ItemVisibility,
                MetaId = meta.MetaId.ToView(),
                MetaLocation = meta.MetaLocation,
                MetaName = meta.MetaName,
            };

            return view;
        }

        public static void MapBaseProperties(this MetaBase meta, MetaBaseViewModel viewModel)
        {
            viewModel.CommonName = meta.CommonName;
            viewModel.CommonTypeName = meta.CommonTypeName;
            viewModel.Flags = meta.Flags
                .ToViewMini();
            viewModel.FlagList = string.Join(", ", meta.Flags
                .Select(x => x.IsCustomFlag ? x.CustomLabel ?? x.Flag.ToString() : x.Flag.ToString()));
            viewModel.ItemVisibility = meta.ItemVisibility;
            viewModel.MetaId = meta.MetaId.ToView();
            viewModel.MetaLocation = meta.MetaLocation;
            viewModel.MetaName = meta.MetaName;
        }
    }
}
