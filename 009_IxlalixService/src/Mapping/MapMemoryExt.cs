/*
 * Builds a memory view model from the shared base fields plus the data model size, the user size
 * and the field, table and row counts, all copied unchanged.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapMemoryExt
    {
        public static MemoryViewModel ToView(this MemoryMeta meta)
        {
            var memoryViewModel = meta.ToViewBase<MemoryViewModel>();

            memoryViewModel.DataModelSize = meta.DataModelSize;
            memoryViewModel.FieldCount = meta.FieldCount;
            memoryViewModel.RowCount = meta.RowCount;
            memoryViewModel.TableCount = meta.TableCount;
            memoryViewModel.UserSize = meta.UserSize;

            return memoryViewModel;
        }
    }
}
