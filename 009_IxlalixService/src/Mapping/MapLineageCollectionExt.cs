/*
 * Wraps a lineage collection's error and its entries into one view model, mapping each entry with
 * MapLineageExt.ToView.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapLineageCollectionExt
    {
        public static LineageCollectionViewModel ToView(this LineageCollection lineageCollection)
        {
            // When LineageMetas is null, Lineages stays null rather than becoming an empty list.
            var lineageCollectionView = new LineageCollectionViewModel
            {
                Error = lineageCollection.Error,
                Lineages = lineageCollection.LineageMetas?
                    .Select(meta => MapLineageExt.ToView(meta))
                    .ToList()
            };

            return lineageCollectionView;
        }
    }
}
