using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services;

/// <summary>
/// Provides throttling of concurrent meta collections asynchronously.
/// </summary>
public class CollectionThrottleService : ICollectionThrottleService
{
    private readonly ILogger<ICollectionThrottleService> _logger;
    private readonly IIxlalixConfigurationService _configurationService;
    // Free collection slots; queued collections wait on it in turn.
    private readonly SemaphoreSlim _slots;
    private int _maxConcurrent;
    private int _maxQueued;
    private int _queued;

    public CollectionThrottleService(ILogger<ICollectionThrottleService> logger,
        IIxlalixConfigurationService configurationService)
    {
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _configurationService = configurationService ?? throw new ArgumentException(nameof(configurationService));

        // Subscribes before the policy exists; a change raised during construction would reach a
        // null policy.
        _configurationService.ConfigurationChanged += OnConfigurationChanged;

        // Starts with the limits from the current configuration; later changes adjust the same
        // policy in place, so work already queued keeps its place.
        _maxConcurrent = _configurationService.GetConfiguration().MaxConcurrentCollections;
        _maxQueued = _configurationService.GetConfiguration().MaxQueuedCollections;
        _slots = new SemaphoreSlim(_maxConcurrent);
    }

    public int MaxConcurrentCollections
    {
        get => _maxConcurrent;
        set
        {
            var change = value - Interlocked.Exchange(ref _maxConcurrent, value);
            if (change > 0) _slots.Release(change);
            // Fewer slots: the surplus is taken back as running collections finish.
            for (; change < 0; change++) _ = _slots.WaitAsync();
        }
    }

    public int MaxQueuedCollections
    {
        get => _maxQueued;
        set => _maxQueued = value;
    }

    public async Task Collect(MetaCollector collector)
    {
        // Marks the collector queued before it may wait for a slot; when both slots and queue are
        // full, the returned task faults with CollectionQueueFullException.
        collector.SetQueued();
        if (!_slots.Wait(0))
        {
            if (Interlocked.Increment(ref _queued) > _maxQueued)
            {
                Interlocked.Decrement(ref _queued);
                throw new CollectionQueueFullException();
            }
            try { await _slots.WaitAsync(); } finally { Interlocked.Decrement(ref _queued); }
        }
        try { await collector.Collect(); } finally { _slots.Release(); }
    }

    public void OnConfigurationChanged(object sender, EventArgs e)
    {
        // Re-reads both limits on each change event, so the bulkhead follows the configuration
        // without a restart.
        MaxConcurrentCollections = _configurationService.GetConfiguration().MaxConcurrentCollections;
        MaxQueuedCollections = _configurationService.GetConfiguration().MaxQueuedCollections;
        _logger.LogInformation(
            $"Max concurrent = {MaxConcurrentCollections}, max queued = {MaxQueuedCollections}");
    }
}

/// <summary>
/// Every collection slot is busy and the queue holds MaxQueuedCollections already.
/// </summary>
public class CollectionQueueFullException : Exception
{
    public CollectionQueueFullException() : base("The collection queue is full.") { }
}
