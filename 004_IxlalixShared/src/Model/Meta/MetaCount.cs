/*
 * Holds a total and a filtered count for one type label.
 */
namespace Ixlalix.Shared.Model.Meta;

public class MetaCount
{
    public string? Type { get; set; }
    public int TotalCount { get; set; }
    public int FilteredCount { get; set; }
}
