/*
 * Maps function metadata to a display view model, or to a minimal export view model that holds
 * only the id, name and use count.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapFunctionExt
    {
        public static FunctionViewModel ToView(this FunctionMeta meta)
        {
            // Built directly rather than through ToViewBase, so FlagList uses raw flag names
            // without the custom-label substitution the base mapper applies, and MetaName is
            // filled from Name.
            return new FunctionViewModel
            {
                CommonName = meta.CommonName,
                CommonTypeName = meta.CommonTypeName,
                Flags = meta.Flags.ToViewMini(),
                FlagList = string.Join(", ", meta.Flags.Select(x => x.Flag.ToString())),
                MetaId = meta.MetaId.ToView(),
                MetaLocation = meta.MetaLocation,
                MetaName = meta.Name,
                Name = meta.Name,
                UseCount = meta.UseCount
            };
        }

        public static ExportFunctionViewModel ToExportView(this FunctionMeta meta)
        {
            return new ExportFunctionViewModel
            {
                MetaId = meta.MetaId.Id.ToString(),
                Name = meta.Name,
                UseCount = meta.UseCount
            };
        }
    }
}
