/*
 * Holds figures for one table and field pairing: key type, subset ratio, information density,
 * duplicate, null and synthetic flags, non-null count, present and total distinct values, and a
 * cardinality string. All members are plain get/set wrappers with no checks, so ranges and
 * consistency between values, such as present against total distinct values, are not enforced
 * here.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportTableFieldViewModel : ExportBaseViewModel
{
    private string _tableName;

    private string _fieldName;

    private string _keyType;

    private double _subsetRatio;

    private double _informationDensity;

    private bool _hasDuplicates;

    private bool _hasNull;

    private bool _isSynthetic;

    /// <summary>
    /// NonNulls is a long, while the two distinct-value counts are int.
    /// </summary>
    private long _nonNulls;

    private int _presentDistinctValues;

    private int _totalDistinctValues;

    /// <summary>
    /// Cardinality is stored as text, not as a number, and like every string field in this class it
    /// starts null.
    /// </summary>
    private string _cardinality;

    public string TableName { get => _tableName; set => _tableName = value; }

    public string FieldName { get => _fieldName; set => _fieldName = value; }

    public string KeyType { get => _keyType; set => _keyType = value; }

    public double SubsetRatio { get => _subsetRatio; set => _subsetRatio = value; }

    public double InformationDensity { get => _informationDensity; set => _informationDensity = value; }

    public bool HasDuplicates { get => _hasDuplicates; set => _hasDuplicates = value; }

    public bool HasNull { get => _hasNull; set => _hasNull = value; }

    public bool IsSynthetic { get => _isSynthetic; set => _isSynthetic = value; }

    public long NonNulls { get => _nonNulls; set => _nonNulls = value; }

    public int PresentDistinctValues { get => _presentDistinctValues; set => _presentDistinctValues = value; }

    public int TotalDistinctValues { get => _totalDistinctValues; set => _totalDistinctValues = value; }

    public string Cardinality { get => _cardinality; set => _cardinality = value; }
}
