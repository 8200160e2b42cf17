/*
 * Maps calculation-time records for objects into a view model with a rounded time and into an
 * export row that keeps the raw time.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Service.Mapping;

namespace Ixlalix.Service.Mapping;

public static class MapCalcTimeExt
{
    public static CalcTimeViewModel ToView(this CalcTimeMeta meta)
    {
        var view = meta.ToViewBase<CalcTimeViewModel>();
        view.BookmarkApplied = meta.BookmarkApplied;
        // This flag is true exactly when ErrorCode equals 7005. ErrorCode itself is also copied to
        // the view.
        view.CalcConditionUnfulfilled = meta.ErrorCode == 7005;
        // Divides by 1000 and rounds to three decimals, so 1234 becomes 1.234 and 5 becomes 0.005.
        view.CalcTime = Math.Round(meta.CalcTime / 1000d, 3);
        view.DimensionCount = meta.DimensionCount;
        view.ErrorCode = meta.ErrorCode;
        view.MeasureCount = meta.MeasureCount;
        view.NumOfColumns = meta.NumOfColumns;
        view.NumOfRows = meta.NumOfRows;
        view.ObjectName = meta.ObjectName;
        view.SelectApplied = meta.SelectApplied;
        return view;
    }

    /// <summary>
    /// The export row keeps CalcTime unscaled and unrounded, and it carries ObjectId instead of
    /// ObjectName.
    /// </summary>
    public static ExportCalcTimeViewModel ToExportView(this CalcTimeMeta meta)
    {
        return new ExportCalcTimeViewModel
        {
            BookmarkApplied = meta.BookmarkApplied,
            CalcConditionUnfulfilled = meta.ErrorCode == 7005,
            CalcTime = meta.CalcTime,
            DimensionCount = meta.DimensionCount,
            ErrorCode = meta.ErrorCode,
            MeasureCount = meta.MeasureCount,
            MetaId = meta.MetaId.Id.ToString(),
            NumOfColumns = meta.NumOfColumns,
            NumOfRows = meta.NumOfRows,
            ObjectId = meta.ObjectId
        };
    }
}
