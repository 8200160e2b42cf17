/*
 * Snapshot of collection capacity: the maxima for running and queued collections, the current
 * count of each, and the loaded count.
 */
namespace Ixlalix.Shared.Model.Service;

public class CollectionsStatusData
{
    public int MaxConcurrentCollections { get; init; }
    public int MaxQueuedCollections { get; init; }
    public int CurrentRunningCollections { get; init; }
    public int CurrentQueuedCollections { get; init; }
    public int LoadedCollections { get; init; }
}
