/*
 * Builds an extension view model: the shared meta fields come from ToViewBase, then
 * extension-specific values are copied on top.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapExtensionExt
    {
        public static ExtensionViewModel ToView(this ExtensionMeta meta)
        {
            var view = meta.ToViewBase<ExtensionViewModel>();

            view.Author = meta.Author;
            // A missing bundle yields empty strings for both the bundle id and the bundle name
            // rather than null.
            view.BundleId = meta.Bundle?.Id ?? string.Empty;
            view.BundleName = meta.Bundle?.Name ?? string.Empty;
            view.Description = meta.Description;
            view.ExtensionMissing = meta.ExtensionMissing;
            view.Name = meta.Name;
            view.UseCount = meta.UseCount;
            view.Version = meta.Version;
            return view;
        }
    }
}
