/*
 * Maps app metadata into two shapes. One is a full view model built on top of ToViewBase. The
 * other is a smaller export row that carries the meta identifier as text. List-valued fields are
 * flattened into comma-separated strings in both.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Service.Mapping;

namespace Ixlalix.Service.Mapping;

public static class MapAppInfoExt
{
    /// <summary>
    /// ToViewBase creates the typed view first, and this method then assigns the app-specific
    /// properties.
    /// </summary>
    public static AppInfoViewModel ToView(this AppInfoMeta meta)
    {
        var view = meta.ToViewBase<AppInfoViewModel>();
        view.AppId = meta.AppId;
        view.Description = meta.Description;
        view.FileSize = meta.FileSize;
        view.HasCircularReference = meta.HasCircularReference;
        view.HasSectionAccess = meta.HasSectionAccess;
        view.HasSyntheticKey = meta.HasSyntheticKey;
        view.HubUrl = meta.HubUrl;
        view.ThemeIsMissing = meta.ThemeIsMissing;
        view.LastReloadTime = meta.LastReloadTime;
        view.Name = meta.Name;
        view.OpenData = meta.OpenData;
        view.Owner = meta.Owner;
        view.Published = meta.Published;
        view.PublishTime = meta.PublishTime;
        view.ReloadPeakMemoryBytes = meta.ReloadPeakMemoryBytes;
        view.SpaceOrStream = meta.SpaceOrStream;
        // Null StateNames and Tags are treated as empty arrays, so an app with no tags gets an
        // empty string rather than a failed join.
        view.StateNames = string.Join(", ", meta.StateNames ?? Array.Empty<string>());
        view.StaticByteSize = meta.StaticByteSize;
        view.Tags = string.Join(", ", meta.Tags ?? Array.Empty<string>());
        view.Thumbnail = meta.Thumbnail;
        view.Theme = meta.Theme;
        view.Title = meta.Title;
        return view;
    }

    /// <summary>
    /// The export row keeps only some of the fields and writes MetaId.Id as a string. StateNames
    /// use the same null-to-empty join as the view.
    /// </summary>
    public static ExportAppInfoViewModel ToExportView(this AppInfoMeta meta)
    {
        return new ExportAppInfoViewModel
        {
            AppId = meta.AppId,
            FileSize = meta.FileSize,
            HasSectionAccess = meta.HasSectionAccess,
            LastReloadTime = meta.LastReloadTime,
            MetaId = meta.MetaId.Id.ToString(),
            Name = meta.Name,
            Published = meta.Published,
            PublishTime = meta.PublishTime,
            StateNames = string.Join(", ", meta.StateNames ?? Array.Empty<string>()),
            Title = meta.Title
        };
    }
}
