/*
 * Maps a SheetMeta either to a display view that totals the calculation time of its sheet objects
 * and maps child collections through their own extension methods, or to a flat export view of
 * scalar fields.
 */
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Service.ViewModels.Export;

namespace Ixlalix.Service.Mapping;

public static class MapSheetExt
{
    public static SheetViewModel ToView(this SheetMeta meta, string collectorVersion = "0.0.0")
    {
        var view = meta.ToViewBase<SheetViewModel>();
        view.Approved = meta.Approved;
        // Objects without calc info count as 0; the sum is divided by 1000 and rounded to 3
        // places, e.g. 1500 and 250 give 1.75.
        view.CalcTime = Math.Round(meta.SheetObjects.Sum(x => x.CalcTime?.CalcTime ?? 0) / 1000.0, 3);
        view.Description = meta.Description;
        view.Expressions = meta.Expressions.Select(x => x.ToView());
        view.ChildFlags = meta.ChildFlags.ToViewMini();
        view.Id = meta.Id;
        view.Name = meta.Name;
        // A null object count becomes -1.
        view.ObjectCount = meta.ObjectCount ?? -1;
        view.OwnerName = meta.OwnerName;
        view.Published = meta.Published;
        view.Rank = meta.Rank;
        view.SheetObjects = meta.SheetObjects.Select(x => x.ToViewMini());
        view.ShowConditionExpression = meta.ShowConditionExpression;
        view.StateName = meta.StateName;
        view.Status = meta.Status.ToString();
        // Collector versions before 3.0.17 get the literal "none" instead of the thumbnail.
        view.Thumbnail = Shared.Helpers.Util.IsVersionBefore(collectorVersion, "3.0.17") ? "none" : meta.Thumbnail;

        return view;
    }

    public static ExportSheetViewModel ToExportView(this SheetMeta meta) =>
        new ExportSheetViewModel
        {
            Id = meta.Id,
            Name = meta.Name,
            Description = meta.Description,
            Rank = meta.Rank,
            Published = meta.Published,
            Approved= meta.Approved,
            OwnerName= meta.OwnerName,
            MetaId= meta.MetaId.Id.ToString()
        };
}
