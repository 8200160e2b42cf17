/*
 * Records when an API key was last used. Each call stamps LastUsedAt on the in-memory key from the
 * configuration service, but saves the whole key configuration at most once per key every 30
 * minutes. The time of each key's last save is kept in a concurrent dictionary. It is checked once
 * without the lock and again under it, so concurrent calls do not both save.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services;

public class ApiKeyUsageTracker : IApiKeyUsageTracker
{
    private static readonly TimeSpan PersistInterval = TimeSpan.FromMinutes(30);

    private readonly IIxlalixConfigurationService configurationService;
    private readonly ILogger<ApiKeyUsageTracker> logger;
    private readonly ConcurrentDictionary<Guid, DateTime> lastRecordedTimes = new();
    private readonly object persistLock = new();

    public ApiKeyUsageTracker(IIxlalixConfigurationService configurationService, ILogger<ApiKeyUsageTracker> logger)
    {
        this.configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void RecordUse(Guid apiKeyId)
    {
        var apiKey = configurationService.GetApiKeyConfiguration()?.ApiKeys?
            .FirstOrDefault(k => k.Id == apiKeyId);
        if (apiKey is null)
        {
            // Unknown key ids, or a missing key configuration, are ignored without any error.
            return;
        }

        var now = DateTime.UtcNow;
        // Updated in memory on every call for a known key, even when the save below is skipped.
        apiKey.LastUsedAt = now;

        // Cheap pre-check: skip the lock path when the last persisted use is still fresh.
        if (lastRecordedTimes.TryGetValue(apiKeyId, out var previous) && now - previous <= PersistInterval)
        {
            return;
        }

        lock (persistLock)
        {
            // Re-check inside the lock; another thread may have just persisted.
            if (lastRecordedTimes.TryGetValue(apiKeyId, out previous) && now - previous <= PersistInterval)
            {
                return;
            }

            // Stamped before saving, so a failed save still holds off the next attempt for that
            // key for 30 minutes.
            lastRecordedTimes[apiKeyId] = now;
            try
            {
                configurationService.SaveApiKeyConfiguration();
            }
            catch (Exception ex)
            {
                // Save failures are only logged, and the in-memory LastUsedAt stays updated.
                logger.LogWarning(ex, "Failed to persist LastUsedAt for API key {ApiKeyId}", apiKeyId);
            }
        }
    }
}
