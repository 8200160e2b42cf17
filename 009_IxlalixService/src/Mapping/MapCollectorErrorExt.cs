/*
 * Copies collector error records into a display view model and into an export row.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapCollectorErrorExt
{
    public static CollectorErrorViewModel ToView(this CollectorError meta)
    {
        return new CollectorErrorViewModel
        {
            ErrorMessage = meta.ErrorMessage,
            ErrorObjectName = meta.ErrorObjectName,
            ErrorTime = meta.ErrorTime,
            CallerMemberName = meta.CallerMemberName
        };
    }

    /// <summary>
    /// Unlike the other export mappers, this one fills MetaId from MetaId.Type rather than
    /// MetaId.Id. CallerMemberName is not exported.
    /// </summary>
    public static ExportCollectorErrorViewModel ToExportView(this CollectorError meta)
    {
        return new ExportCollectorErrorViewModel
        {
            ErrorMessage = meta.ErrorMessage,
            ErrorObjectName = meta.ErrorObjectName,
            MetaId = meta.MetaId.Type,
            ErrorTime = meta.ErrorTime
        };
    }
}
