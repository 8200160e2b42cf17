/*
 * Holds the measured calculation result for one object: timing, row and column size, error code,
 * the selection or bookmark in effect, and whether it came from a master visualization. Measure
 * and dimension counts start at -1 until set.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Model.Extended
{
    public class CalcTimeMeta : MetaBase, ICalcTimeBase
    {
        public string ObjectId { get; set; }
        public string ObjectName { get; set; }
        public int CalcTime { get; set; }
        public int MeasureCount { get; set; } = -1;
        public int DimensionCount { get; set; } = -1;
        public int NumOfColumns { get; set; }
        public int NumOfRows { get; set; }
        public int ErrorCode { get; set; }
        public string SelectApplied { get; set; } = "";
        public string BookmarkApplied { get; set; } = "";
        public string Description { get; set; } = "";
        public bool IsReusedFromMasterViz { get; set; }
        public string MasterVizId { get; set; } = "";
    }
}
