/*
 * Maps a TableMeta either to a display view that also carries its fields, each converted by the
 * table field mapper, or to a flat export view that drops the field list and adds the meta id as a
 * string.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapTableExt
{
    public static TableViewModel ToView(this TableMeta meta)
    {
        var view = meta.ToViewBase<TableViewModel>();
        view.Comment = meta.Comment;
        view.IsDirectDiscovery = meta.IsDirectDiscovery;
        view.IsIsland = meta.IsIsland;
        view.IsLoose = meta.IsLoose;
        view.IsSynthetic = meta.IsSynthetic;
        view.KeyCount = meta.KeyCount;
        view.Name = meta.Name;
        view.NonKeyUseCount = meta.NonKeyUseCount;
        view.NoOfFields = meta.NoOfFields;
        view.NoOfRows = meta.NoOfRows;
        view.RowPointerBits = meta.RowPointerBits;
        // Select is deferred, so each field is converted when the view's sequence is enumerated,
        // not here.
        view.TableFields = meta.TableFields.Select(x => x.ToView());
        view.TotalBytes = meta.TotalBytes;
        return view;
    }

    /// <summary>
    /// Same scalar values as ToView, without TableFields, so an export row stays flat.
    /// </summary>
    public static ExportTableViewModel ToExportView(this TableMeta meta) =>
        new ExportTableViewModel()
        {
            Comment = meta.Comment,
            IsDirectDiscovery = meta.IsDirectDiscovery,
            IsIsland = meta.IsIsland,
            IsLoose = meta.IsLoose,
            IsSynthetic= meta.IsSynthetic,
            KeyCount= meta.KeyCount,
            MetaId=meta.MetaId.Id.ToString(),
            Name= meta.Name,
            NonKeyUseCount= meta.NonKeyUseCount,
            NoOfFields= meta.NoOfFields,
            NoOfRows= meta.NoOfRows,
            RowPointerBits=meta.RowPointerBits,
            TotalBytes= meta.TotalBytes
        };
}
