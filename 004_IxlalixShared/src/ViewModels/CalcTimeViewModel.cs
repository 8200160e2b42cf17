/*
 * Records one object's calculation-time measurement: how long it took, the size of the result in
 * rows and columns, any error code, and which selection or bookmark was applied.
 */
using static Ixlalix.Shared.Model.Meta.Collector;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// One sheet/visualization calc-time report: duration, row/column counts, error code.
    /// </summary>
    public class CalcTimeViewModel : MetaBaseViewModel
    {
        public string ObjectName { get; set; }

        [Display(Name = "Calc Time")]
        public double CalcTime { get; set; }

        public int NumOfColumns { get; set; }

        public int NumOfRows { get; set; }

        public int ErrorCode { get; set; }

        public bool CalcConditionUnfulfilled { get; set; }

        // -1 = unknown.
        public int MeasureCount { get; set; } = -1;

        /// <summary>
        /// Uses the same -1 convention as MeasureCount, so 0 is a real count.
        /// </summary>
        public int DimensionCount { get; set; } = -1;

        public string SelectApplied { get; set; } = "";

        public string BookmarkApplied { get; set; } = "";
    }
}
