/*
 * Table meta data: row count as a long, field count as an int, plus direct discovery, synthetic
 * and loose flags.
 */
namespace Ixlalix.Shared.Model.Base;

public interface ITableMetaBase : IMetaBase
{
    string Name { get; set; }
    long NoOfRows { get; set; }
    int NoOfFields { get; set; }
    bool IsDirectDiscovery { get; set; }
    string Comment { get; set; }
    bool IsSynthetic { get; set; }
    bool IsLoose { get; set; }
}
