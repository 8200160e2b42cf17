/*
 * Internal meta item that records an object's calculation time and result dimensions, along with
 * the selection and bookmark applied at that time.
 */
namespace Ixlalix.Shared.Model.Base;

internal interface ICalcTimeBase : IMetaBase
{
    string ObjectId { get; set; }
    int CalcTime { get; set; }
    int NumOfColumns { get; set; }
    int NumOfRows { get; set; }
    string SelectApplied { get; set; }
    string BookmarkApplied { get; set; }
    string Description { get; set; }
}
