/*
 * Maps a VizObjectMeta to four shapes: a standard view and a deep view that share one base mapping
 * and differ only in whether dimensions and expressions use mini or full views, a mini view with
 * its own calc-time rule, and a flat export view. All treat missing calc info as -1 rows and
 * columns, but calc time itself becomes -1 in the base mapping and 0 in the mini and export views.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapVizExt
{
    /// <summary>
    /// Fills the fields shared by the standard and deep views, so callers only add dimensions and
    /// expressions afterwards.
    /// </summary>
    private static T ToViewModelBase<T>(VizObjectMeta viz) where T : VizObjectBaseViewModel, new()
    {
        var view = viz.ToViewBase<T>();
        view.Analysis = viz.Analysis;
        // True only when calc info exists and its error code equals 7005; a null CalcTime compares
        // unequal and gives false.
        view.CalcConditionUnfulfilled = viz.CalcTime?.ErrorCode == 7005;
        // -1 marks missing calc info; otherwise the value is divided by 1000 and rounded to 3
        // places, e.g. 2345 gives 2.345.
        view.CalcTime = viz.CalcTime == null ? -1 : Math.Round(viz.CalcTime.CalcTime / 1000.0, 3);
        view.ContextSetExpression = viz.ContextSetExpression;
        view.Description = viz.Description;
        view.ExtensionMeta = viz.ExtensionMeta;
        view.LibraryId = viz.LibraryId;
        view.Id = viz.Id;
        view.IsExtensionMissing = viz.IsExtensionMissing;
        view.InMasterLibrary = viz.InMasterLibrary;
        view.IsMasterVisualization = viz.IsMasterVisualization;
        view.Name = viz.Name;
        view.NumOfColumns = viz.CalcTime?.NumOfColumns ?? -1;
        view.NumOfRows = viz.CalcTime?.NumOfRows ?? -1;
        view.SheetName = viz.SheetName;
        view.SheetId = viz.SheetId;
        view.StateName = viz.StateName;
        view.Type = viz.Type;
        view.Title = viz.Title;
        view.UseCount = viz.UseCount;
        view.VizClass = viz.VizClass;
        view.ParentObjectId = viz.ParentObjectId;
        return view;
    }

    /// <summary>
    /// Null dimension or expression lists become empty sequences, so consumers can enumerate
    /// without null checks.
    /// </summary>
    public static VizObjectViewModel ToView(this VizObjectMeta viz)
    {
        var view = ToViewModelBase<VizObjectViewModel>(viz);
        view.Dimensions = viz.Dimensions == null ? Enumerable.Empty<DimensionMiniViewModel>() : viz.Dimensions.Select(MapDimensionExt.ToDimensionViewMini);
        view.Expressions = viz.Expressions == null ? Enumerable.Empty<ExpressionMiniViewModel>() : viz.Expressions.Select(MapExpressionExt.ToExpressionViewMini);
        return view;
    }

    /// <summary>
    /// Same as ToView but maps dimensions and expressions to their full views.
    /// </summary>
    public static VizObjectDeepViewModel ToViewDeep(this VizObjectMeta viz)
    {
        var view = ToViewModelBase<VizObjectDeepViewModel>(viz);
        view.Dimensions = viz.Dimensions == null ? Enumerable.Empty<DimensionViewModel>() : viz.Dimensions.Select(x => x.ToView());
        view.Expressions = viz.Expressions == null ? Enumerable.Empty<ExpressionViewModel>() : viz.Expressions.Select(x => x.ToView());
        return view;
    }

    public static VizObjectMiniViewModel ToViewMini(this VizObjectMeta viz)
    {
        var view = viz.ToViewBase<VizObjectMiniViewModel>();
        // Missing calc info gives 0 here, not -1 as in the base mapping.
        view.CalcTime = Math.Round((viz.CalcTime?.CalcTime ?? 0) / 1000.0, 3);
        view.Id = viz.Id;
        view.IsMasterVisualization = viz.IsMasterVisualization;
        view.Name = viz.Name;
        view.NumOfColumns = viz.CalcTime?.NumOfColumns ?? -1;
        view.NumOfRows = viz.CalcTime?.NumOfRows ?? -1;
        view.Type = viz.Type;
        view.Title = viz.Title;
        view.Dimensions = viz.Dimensions == null ? Enumerable.Empty<DimensionMiniViewModel>() : viz.Dimensions.Select(vizDimension => MapDimensionExt.ToDimensionViewMini(vizDimension));
        view.Expressions = viz.Expressions == null ? Enumerable.Empty<ExpressionMiniViewModel>() : viz.Expressions.Select(vizExpression => MapExpressionExt.ToExpressionViewMini(vizExpression));
        return view;
    }

    /// <summary>
    /// Calc time falls back to 0 and BookmarkApplied to an empty string when calc info is missing,
    /// while row and column counts fall back to -1.
    /// </summary>
    public static ExportVizObjectViewModel ToExportView(this VizObjectMeta viz)
        => new ExportVizObjectViewModel
        {
            //order by asc
            BookmarkApplied = viz.CalcTime?.BookmarkApplied ?? string.Empty,
            CalcConditionUnfulfilled = viz.CalcTime?.ErrorCode == 7005,
            CalcTime = viz.CalcTime != null ? Math.Round((viz.CalcTime.CalcTime / 1000.0), 3) : 0,
            Id = viz.Id,
            IsExtensionMissing = viz.IsExtensionMissing,
            IsMasterVisualization = viz.IsMasterVisualization,
            LibraryId = viz.LibraryId,
            MetaId = viz.MetaId.Id.ToString(),
            Name = viz.Name,
            NumOfColumns = viz.CalcTime?.NumOfColumns ?? -1,
            NumOfRows = viz.CalcTime?.NumOfRows ?? -1,
            SheetId = viz.SheetId,
            SheetName = viz.SheetName,
            Title = viz.Title,
            Type = viz.Type,
            UseCount = viz.UseCount,
            VizClass = viz.VizClass
        };
};
