/*
 * Pairs a ribbon bucket with its total count and its count after filtering.
 */
using Ixlalix.Shared.Enums;

namespace Ixlalix.Shared.ViewModels;

public class MetaCountView
{
    public RibbonBucket Bucket { get; set; }
    public int TotalCount { get; set; }
    public int FilteredCount { get; set; }
}
