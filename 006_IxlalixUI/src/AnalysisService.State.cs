using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.ViewModels;
using Microsoft.Extensions.Caching.Memory;

// AnalysisService's helpers for cache keys, view caching, the current connection and the stored
// flag states (the counterpart of SaveDiffState).
internal sealed partial class AnalysisService
{
    private string GetConnectionId() => _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

    /// <summary>Key of the cached app list of the current connection and stream.</summary>
    private string GetCacheKey(string? stream) => $"Applist?connectionId={GetConnectionId()}&stream={stream}";

    /// <summary>Views are cached; the flag view is not, as its states change while the user works.</summary>
    private static bool IsCacheable(string path) => !path.Contains("/views/flags", StringComparison.OrdinalIgnoreCase);

    private static MemoryCacheEntryOptions GetCacheEntryOptions(string path) => new() { SlidingExpiration = TimeSpan.FromMinutes(10) };

    /// <summary>Applies the flag states stored for the collector to the fetched flags.</summary>
    private void LoadDiffState(string collectorId, IEnumerable<AnalysisFlagViewModel> flags)
    {
        var states = _uiRepository.LoadFlags(collectorId)?.ToDictionary(x => x.FlagId) ?? new();
        foreach (AnalysisFlagViewModel flag in flags)
        {
            if (states.TryGetValue(flag.Id, out var state))
            {
                flag.FlagState = state;
            }
        }
    }
}
