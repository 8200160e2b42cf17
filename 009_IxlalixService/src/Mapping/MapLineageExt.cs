/*
 * Maps lineage metadata either to a display view model layered on the shared ToViewBase fields, or
 * to an export view model holding only the discriminator, the statement and a string meta id.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapLineageExt
    {
        public static LineageViewModel ToView(this LineageMeta meta)
        {
            var lineageViewModel = meta.ToViewBase<LineageViewModel>();

            lineageViewModel.Discriminator = meta.Discriminator;
            lineageViewModel.Statement = meta.Statement;

            return lineageViewModel;
        }

        public static ExportLineageViewModel ToExportView(this LineageMeta meta)
        {
            var view = new ExportLineageViewModel();

            view.Discriminator = meta.Discriminator;
            // The export uses just the Id part of MetaId, converted to a string.
            view.MetaId = meta.MetaId.Id.ToString();
            view.Statement = meta.Statement;

            return view;
        }
    }
}
