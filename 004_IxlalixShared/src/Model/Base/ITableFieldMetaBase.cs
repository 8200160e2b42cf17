/*
 * Describes one field within one table. It holds a Qlik.Engine KeyType, subset ratio, information
 * density, and duplicate, null and synthetic flags. It also has a long non-null count, present and
 * total distinct value counts as int, and an on-the-fly flag.
 */
using Qlik.Engine;

namespace Ixlalix.Shared.Model.Base;

public interface ITableFieldMetaBase : IMetaBase
{
    string TableName { get; set; }
    string FieldName { get; set; }
    KeyType KeyType { get; set; }
    double SubsetRatio { get; set; }
    double InformationDensity { get; set; }
    bool HasDuplicates { get; set; }
    bool HasNull { get; set; }
    bool IsSynthetic { get; set; }
    long NonNulls { get; set; }
    int PresentDistinctValues { get; set; }
    int TotalDistinctValues { get; set; }
    bool IsFieldOnTheFly { get; set; }
}
