/*
 * Manages stored app groups and runs them. A run matches each group member to a collector from the
 * collector service, loads the analysis models of finished collectors, and passes resolved and
 * unresolved members to AggregateAnalyzer for one combined result. Create, read, update and delete
 * go straight to the repository; update and delete also remove the cached run result for that
 * group. A run serves the cached result unless forceRefresh is set; otherwise it aggregates,
 * caches the result for ten minutes, and saves the group with a new LastRunDateTime.
 */
using LazyCache;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.MetaAnalyzers.Analyzers;
using Ixlalix.Shared.Model.AppGroups;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Services;

public class AppGroupService : IAppGroupService
{
    private readonly ILogger<AppGroupService> _logger;
    private readonly IAppGroupRepository _repository;
    private readonly ICollectorService _collectorService;
    private readonly IRequestStateService _requestStateService;
    /// <summary>
    /// Holds each group's last aggregate result under CacheKeyPrefix plus the group id.
    /// </summary>
    private readonly IAppCache _cache;
    // Kurze Cache-Lebensdauer: In-flight-Kollektoren ändern MetaModel / CompletedDateTime unabhängig vom
    // Gruppen-Save. Nach Ablauf wird die Aggregation frisch ausgeführt. Invalidiert bei Update/Delete.
    private static readonly TimeSpan AggregateCacheDuration = TimeSpan.FromMinutes(10);

    public AppGroupService(
        Microsoft.Extensions.Logging.ILogger<AppGroupService> logger,
        IAppGroupRepository repository,
        ICollectorService collectorService,
        IRequestStateService requestStateService,
        IAppCache cache)
    {
        // Every dependency is required, so a null argument fails at construction instead of at
        // first use.
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _repository = repository ?? throw new ArgumentException(nameof(repository));
        _collectorService = collectorService ?? throw new ArgumentException(nameof(collectorService));
        _requestStateService = requestStateService ?? throw new ArgumentException(nameof(requestStateService));
        _cache = cache ?? throw new ArgumentException(nameof(cache));
    }

    public IEnumerable<AppGroup> GetAppGroups() => _repository.GetAll();

    public AppGroup? GetAppGroup(string id) => _repository.Get(id);

    /// <summary>
    /// Loads the whole group only to test whether it exists.
    /// </summary>
    public bool HasAppGroup(string id) => _repository.Get(id) != null;

    public bool NameExists(string name, string? excludeId = null) => _repository.ExistsByName(name, excludeId);

    public AppGroup CreateAppGroup(AppGroup group)
    {
        // Any Id the caller supplied is replaced, so a create can never overwrite an existing
        // group.
        group.Id = Guid.NewGuid().ToString();
        // Falls back to an empty string when there is no request state or no user name.
        group.CreatedBy = _requestStateService.RequestState?.IxlalixUserName ?? string.Empty;
        // Resetting to default (DateTime.MinValue) marks a new group as never run.
        group.LastRunDateTime = default;
        return _repository.Save(group);
    }

    public AppGroup? UpdateAppGroup(string id, AppGroup group)
    {
        var existing = _repository.Get(id);
        if (existing == null)
        {
            return null;
        }

        group.Id = id;
        // The caller's LastRunDateTime is ignored, so only RunAppGroupAsync moves it forward.
        group.LastRunDateTime = existing.LastRunDateTime;
        var result = _repository.Save(group);
        // Runs after the save so the next run aggregates the new membership instead of returning
        // the old view.
        InvalidateCache(id);
        return result;
    }

    public bool DeleteAppGroup(string id)
    {
        var deleted = _repository.Delete(id);
        if (deleted)
        {
            InvalidateCache(id);
        }
        return deleted;
    }

    /// <summary>
    /// Completes synchronously. An unknown id yields null rather than an exception.
    /// </summary>
    public Task<AggregateResult?> RunAppGroupAsync(string id, bool forceRefresh = false)
    {
        var group = _repository.Get(id);
        if (group == null)
        {
            return Task.FromResult<AggregateResult?>(null);
        }

        var cacheKey = CacheKeyPrefix + id;
        // The property pattern matches only a non-null entry, so a miss or an expired entry falls
        // through to a fresh aggregation.
        if (!forceRefresh && _cache.Get<AggregateResult>(cacheKey) is { } cached)
        {
            return Task.FromResult<AggregateResult?>(cached);
        }

        var aggregate = AggregateGroup(group);
        // Unresolved members are cached too, so a member whose reload was just triggered stays
        // unresolved here until the entry expires, the group changes, or forceRefresh is passed.
        _cache.Add(cacheKey, aggregate, AggregateCacheDuration);

        // Set only when aggregation really ran; a cache hit leaves the timestamp and the stored
        // group unchanged.
        group.LastRunDateTime = DateTime.Now;
        _repository.Save(group);

        return Task.FromResult<AggregateResult?>(aggregate);
    }

/// <summary>
/// Löst die Mitglieder auf, stößt für liegengebliebene Kollektoren LoadCollector an, lädt die MetaModels der fertigen
/// Kollektoren und aggregiert sie unter Erhalt der Mitgliedsreihenfolge.
/// </summary>
    private AggregateResult AggregateGroup(AppGroup group)
    {
        // A null collector list is treated as empty, which leaves every member unresolved.
        var allCollectors = _collectorService.Collectors()?.ToList() ?? new List<CollectorViewModel>();

        var coll = new List<(AggregateMemberInfo, MetaModel)>();
        var unresolved = new List<AggregateMemberInfo>();

        // Members are visited in list order, and both result lists keep that order.
        foreach (var member in group.Members ?? new List<AppGroupMember>())
        {
            var (outcome, chosen, message) = ResolveMember(member, allCollectors);
            switch (outcome)
            {
                case ResolutionOutcome.Unresolved:
                    unresolved.Add(ToUnresolvedInfo(member, message));
                    continue;
                // The reload is only started. This run still reports the member as unresolved, and
                // a failed reload is logged and does not stop the other members.
                case ResolutionOutcome.AnalysisTriggered:
                    try
                    {
                        _collectorService.LoadCollector(chosen!.Id, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Auto-refresh of analysis for collector {CollectorId} failed in group {GroupId}", chosen!.Id, group.Id);
                    }
                    unresolved.Add(ToUnresolvedInfo(member, message));
                    continue;
                default:
                    try
                    {
                        var meta = _collectorService.GetMetaModel(chosen!.Id);
                        // A collector can be ready and still have no model; the member is then
                        // reported unresolved instead of being aggregated.
                        if (meta == null)
                        {
                            unresolved.Add(ToUnresolvedInfo(member, $"{member.AppName}: no analysis model is available for this collector."));
                            continue;
                        }
                        var info = new AggregateMemberInfo
                        {
                            AppId = member.AppId,
                            AppName = !string.IsNullOrEmpty(chosen.AppName) ? chosen.AppName! : member.AppName,
                            CollectionServer = member.CollectionServer,
                            SpaceOrStream = ResolveSpaceOrStream(chosen, meta, member),
                            ResolvedCollectorId = chosen.Id,
                            CollectionCompletedDateTime = chosen.CompletedDateTime,
                            CollectorVersion = chosen.CollectorVersion,
                            AnalysisVersion = chosen.AnalysisVersion,
                            Resolved = true,
                        };
                        coll.Add((info, meta));
                    }
                    catch (Exception ex)
                    {
                        // A load failure affects only this member; its exception message is kept
                        // in the unresolved entry.
                        _logger.LogError(ex, "Failed to load models for collector {CollectorId} in group {GroupId}", chosen!.Id, group.Id);
                        unresolved.Add(ToUnresolvedInfo(member, $"{member.AppName}: failed to load the analysis: {ex.Message}"));
                    }
                    break;
            }
        }

        return AggregateAnalyzer.Analyze(group, coll, unresolved);
    }

    private static ResolutionResult ResolveMember(AppGroupMember member, List<CollectorViewModel> all)
    {
        if (!string.IsNullOrEmpty(member.PinnedCollectorId))
        {
            // A pin is matched by id, case-insensitively, and never falls back to matching by app
            // and server.
            var pinned = all.FirstOrDefault(c => c != null && string.Equals(c.Id, member.PinnedCollectorId, StringComparison.OrdinalIgnoreCase));
            if (pinned is { IsReady: true })
            {
                return new ResolutionResult(ResolutionOutcome.Ready, pinned, null);
            }
            if (pinned != null && IsOrphanedIdle(pinned))
            {
                // Der konkrete REST-Kollektor läuft nicht mehr - nachstarten wie den Fall ohne Pin, nicht ewig in-Progress.
                return new ResolutionResult(ResolutionOutcome.AnalysisTriggered, pinned,
                    $"{member.AppName}: analysis is being recomputed. Try Run again when it finishes.");
            }
            // This result also covers a pinned collector that exists but is neither ready nor
            // idle.
            return new ResolutionResult(ResolutionOutcome.Unresolved, null,
                $"Pinned collector '{member.PinnedCollectorId}' was not found.");
        }

        // Null and empty CollectionServer values compare equal, because both sides are turned into
        // empty strings.
        var matching = all
            .Where(c => c != null
                && string.Equals(c.AppId, member.AppId, StringComparison.OrdinalIgnoreCase)
                && string.Equals(c.CollectionServer ?? string.Empty, member.CollectionServer ?? string.Empty, StringComparison.OrdinalIgnoreCase))
            .ToList();
        // Given two ready collectors for the same app and server, the one with the later
        // CompletedDateTime wins.
        var ready = matching.Where(c => c.IsReady).OrderByDescending(c => c.CompletedDateTime).FirstOrDefault();
        if (ready != null)
        {
            return new ResolutionResult(ResolutionOutcome.Ready, ready, null);
        }
        // Idle candidates are ranked by completion time. One that has never completed (default) is
        // ranked by its creation time instead, so the newest attempt gets the reload.
        var inProgress = matching.Where(IsOrphanedIdle).OrderByDescending(c => c.CompletedDateTime != default ? c.CompletedDateTime : c.CreatedDateTime).FirstOrDefault();
        if (inProgress != null)
        {
            return new ResolutionResult(ResolutionOutcome.AnalysisTriggered, inProgress,
                $"{member.AppName}: analysis is being recomputed. Try Run again when it finishes.");
        }
        return new ResolutionResult(ResolutionOutcome.Unresolved, null,
            $"{member.AppName}: no analysis found for this app. Open it once in the Dashboard first.");
    }

    /// <summary>
    /// Idle, aber noch nicht als abgeschlossen gespeichert: keine aktiven Analyzer. Nach Service- oder View-Neustart bleibt das
    /// oft stehen.
    /// </summary>
    private static bool IsOrphanedIdle(CollectorViewModel c)
    {
        // Compares the status as text against the enum name, ignoring case, so "idle" and "Idle"
        // both count.
        return string.Equals(c.Status, nameof(CollectorStatus.Idle), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Collector's value first, then the MetaModel's AppInfo. Then member default.
    /// </summary>
    private static string? ResolveSpaceOrStream(CollectorViewModel option, MetaModel? meta, AppGroupMember member)
    {
        // The null-conditional tolerates a null collector, although AggregateGroup always passes
        // the chosen one.
        var mfSpace = option?.SpaceOrStream;
        if (!string.IsNullOrEmpty(mfSpace))
        {
            return mfSpace;
        }
        var fromMeta = meta?.AppInfo?.SpaceOrStream;
        if (!string.IsNullOrEmpty(fromMeta))
        {
            return fromMeta;
        }
        return member.SpaceOrStream;
    }

    /// <summary>
    /// Carries only the member's stored values, with no collector id or versions, because no
    /// collector was used.
    /// </summary>
    private static AggregateMemberInfo ToUnresolvedInfo(AppGroupMember member, string? message)
    {
        return new AggregateMemberInfo
        {
            AppId = member.AppId,
            AppName = member.AppName,
            CollectionServer = member.CollectionServer,
            SpaceOrStream = member.SpaceOrStream,
            Resolved = false,
            ResolutionMessage = message,
        };
    }

/// <summary>
/// Innerer Cache-Schlüssel für den letzten Lauf einer Gruppe. Wird auch beim Invalidieren und Löschen verwendet (sonst stünde die alte Sicht bis zur Ablauf).
/// </summary>
    private void InvalidateCache(string groupId)
    {
        _cache.Remove(CacheKeyPrefix + groupId);
    }

    /// <summary>
    /// A group with id "abc" is cached under "appgroup-run:abc".
    /// </summary>
    private const string CacheKeyPrefix = "appgroup-run:";

    /// <summary>
    /// Collector is null only for Unresolved; the other outcomes always carry the chosen collector,
    /// which AggregateGroup relies on with its null-forgiving access.
    /// </summary>
    private sealed record ResolutionResult(ResolutionOutcome Outcome, CollectorViewModel? Collector, string? Message);

    private enum ResolutionOutcome
    {
        Ready,
        AnalysisTriggered,
        Unresolved
    }
}
