/*
 * Flattens one app identifier entry into its view model by copying each property one to one.
 */
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapAppIdentifierExt
{
    /// <summary>
    /// FileSize is the only value that is converted: it is cast to double. Every other field,
    /// including nulls, passes through unchanged.
    /// </summary>
    public static AppIdentifierViewModel ToView(this AppIdentifierEntry meta)
    {
        return new AppIdentifierViewModel
        {
            AppId = meta.AppId,
            AppName = meta.AppName,
            ConnectedUsers = meta.ConnectedUsers,
            Description = meta.Description,
            Error = meta.Error,
            FileSize = (double)meta.FileSize,
            FileTime = meta.FileTime,
            LastReloadTime = meta.LastReloadTime,
            MemoryQuota = meta.MemoryQuota,
            Owner = meta.Owner,
            Published = meta.Published,
            QlikServer = meta.QlikServer,
            SpaceOrStream = meta.SpaceOrStream,
            StaticByteSize = meta.StaticByteSize,
            Title = meta.Title
        };
    }
}
