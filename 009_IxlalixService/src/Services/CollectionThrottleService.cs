using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.MutableBulkheadPolicy;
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
    private readonly AsyncMutableBulkheadPolicy _bulkheadPolicy;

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
        _bulkheadPolicy = AsyncMutableBulkheadPolicy.Create(_configurationService.GetConfiguration().MaxConcurrentCollections,
            _configurationService.GetConfiguration().MaxQueuedCollections);
    }

    public int MaxConcurrentCollections
    {
        get => _bulkheadPolicy.MaxParallelization;
        set => _bulkheadPolicy.MaxParallelization = value;
    }

    public int MaxQueuedCollections
    {
        get => _bulkheadPolicy.MaxQueueingActions;
        set => _bulkheadPolicy.MaxQueueingActions = value;
    }

    public Task Collect(MetaCollector collector)
    {
        // Marks the collector queued before it may wait for a bulkhead slot; when both slots and
        // queue are full, the returned task faults with the policy's rejection.
        collector.SetQueued();
        return _bulkheadPolicy.ExecuteAsync(async () => { await collector.Collect(); });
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
