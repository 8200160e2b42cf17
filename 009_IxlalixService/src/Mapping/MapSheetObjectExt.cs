/*
 * Converts a SheetObjectMeta to its export view, copying the missing-object flag and the object
 * and sheet ids and rendering the meta id as a string.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.Mapping;

public static class MapSheetObjectExt
{
    public static ExportSheetObjectViewModel ToExportView(this SheetObjectMeta meta) =>
        new ExportSheetObjectViewModel
        {
            IsMissingObject = meta.IsMissingObject,
            MetaId = meta.MetaId.Id.ToString(),
            ObjectId = meta.ObjectId,
            SheetId= meta.SheetId
        };
}
