using System.Threading.Tasks;
using Ixlalix.Service.MetaCollectors;

namespace Ixlalix.Service.Services;

/// <summary>
/// Limits how many collections run at once.
/// </summary>
public interface ICollectionThrottleService
{
    /// <summary>
    /// Max concurrent collections running simultaneously.
    /// </summary>
    int MaxConcurrentCollections { get; set; }
    /// <summary>
    /// Max number of collections waiting their turn. 0 = no queue limit.
    /// </summary>
    int MaxQueuedCollections { get; set; }


    /// <summary>
    /// Queue a collection for execution. Will be queued if others are already in
    /// progress. Throws <see cref="CollectionQueueFullException"/> if the queue is full.
    /// </summary>
    Task Collect(MetaCollector collector);
}
