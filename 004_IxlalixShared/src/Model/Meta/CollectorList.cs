/*
 * Keeps an in-memory map from collector id to collector, filled from the repository's stored index
 * when constructed. The repository is resolved inside a short-lived service scope, so it is
 * disposed once loading finishes. After construction, Add, Remove and the lookups change or read
 * only the dictionary, never storage.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Model.Meta;

/// <summary>
/// Keep track of active collectors, loading the stored collector index on creation.
/// </summary>
public class CollectorList : ICollectorList, IDisposable
{
    private readonly IServiceProvider _serviceProvider;
    private Dictionary<string, Collector> _collectorList = new();

    public CollectorList(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        LoadCollectorIndex();
    }

    public void Add(string collectorId, Collector collector)
    {
        // Dictionary.Add throws ArgumentException if the id is already present.
        _collectorList.Add(collectorId, collector);
    }

    public bool Remove(string collectorId)
    {
        return _collectorList.Remove(collectorId);
    }
    public Collector? Collector(string collectorId)
    {
        _collectorList.TryGetValue(collectorId, out Collector? collector);
        return collector;
    }

    public IEnumerable<Collector> Collectors()
    {
        // Sorted oldest first by creation time on each call.
        return _collectorList.Values.OrderBy(x => x.CreatedDateTime);
    }

    public bool HasId(string id)
    {
        return _collectorList.TryGetValue(id, out _);
    }

    private void LoadCollectorIndex()
    {
        using var scope = _serviceProvider.GetRequiredService<IServiceScopeFactory>().CreateScope();
        var collectionRepository = scope.ServiceProvider.GetRequiredService<ICollectionRepository>();
        var collectors = collectionRepository.LoadCollectorIndex();

        foreach (var collector in collectors)
        {
            // Removing first lets a later index entry with the same Id replace an earlier one
            // instead of throwing; with two entries for "a", the last one read is kept.
            _collectorList.Remove(collector.Id);
            _collectorList.Add(collector.Id, collector);
        }
    }

    public void Dispose()
    {
    }
}
