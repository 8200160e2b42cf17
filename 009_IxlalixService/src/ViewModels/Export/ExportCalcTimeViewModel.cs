/*
 * Holds one record of calculation time and result shape for an object as plain get/set properties
 * over backing fields, with no logic beyond the fields' starting values.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportCalcTimeViewModel : ExportBaseViewModel
{
    private string _objectId;

    private double _calcTime;

    private int _numOfColumns;

    /// <summary>
    /// MeasureCount and DimensionCount start at -1 rather than 0, so a record whose counts were
    /// never assigned reads differently from one that really has zero measures or dimensions.
    /// </summary>
    private int _measureCount = -1;

    private int _dimensionCount = -1;

    private int _numOfRows;

    /// <summary>
    /// BookmarkApplied starts as an empty string, while ObjectId has no initializer and stays null
    /// until assigned.
    /// </summary>
    private string _bookmarkApplied = string.Empty;

    private int _errorCode;

    private bool _calcConditionUnfulfilled;

    public string ObjectId { get => _objectId; set => _objectId = value; }

    public double CalcTime { get => _calcTime; set => _calcTime = value; }

    public int NumOfColumns { get => _numOfColumns; set => _numOfColumns = value; }

    public int MeasureCount { get => _measureCount; set => _measureCount = value; }

    public int DimensionCount { get => _dimensionCount; set => _dimensionCount = value; }

    public int NumOfRows { get => _numOfRows; set => _numOfRows = value; }

    public string BookmarkApplied { get => _bookmarkApplied; set => _bookmarkApplied = value; }

    public int ErrorCode { get => _errorCode; set => _errorCode = value; }

    public bool CalcConditionUnfulfilled { get => _calcConditionUnfulfilled; set => _calcConditionUnfulfilled = value; }
}
