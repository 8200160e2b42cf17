/*
 * Fetches collectors, analysis views, app lists, bookmarks, calculations and parse results for the
 * UI from the backend API through IHttpService, and keeps many of them in the shared IAppCache.
 * View responses are cached under keys that start with the collector id. Each of them is also tied
 * to a per-collector CancellationTokenSource stored under the bare collector id, so
 * RemoveFromCache on that id expires the whole group at once. App lists are cached per stream key
 * and can be read whole, page by page, or streamed in batches. Most failures are logged and turned
 * into empty or default results, while parsing, HTML, log upload and app list errors are thrown to
 * the caller.
 */
using LazyCache;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Polly;
using Ixlalix.Shared;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.QrsModel;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;
using Ixlalix.UI.Service;
using Ixlalix.UI.Mapping;
using Dorretor;
using Dorretor.AST;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Web;

internal sealed partial class AnalysisService : IAnalysisService
{
    /// <summary>
    /// Serves every relative-path API call, and also hands out its HttpClient for the streaming app
    /// list and the raw HTML request.
    /// </summary>
    private readonly IHttpService _httpService;
    private readonly Microsoft.Extensions.Logging.ILogger<AnalysisService> _logger;
    private readonly SessionState _sessionState;
    /// <summary>
    /// Holds the per-collector token sources, view responses, app lists, bookmarks and streams
    /// under plain string keys, so collector ids, view keys and URL paths all share one key space.
    /// </summary>
    private readonly IAppCache _appCache;
    private readonly IUiRepository _uiRepository;
    private readonly IAdminService _adminService;
    private readonly IApplicationStateService _applicationStateService;
    private readonly IIxlalixConfigurationService _config;
    private readonly IAnalysisPrimerService _analysisPrimerService;

    public AnalysisService(
        IHttpService httpService,
        Microsoft.Extensions.Logging.ILogger<AnalysisService> logger,
        SessionState sessionState,
        IAppCache appCache,
        IUiRepository uiRepository,
        IAdminService adminService,
        IApplicationStateService applicationStateService,
        IIxlalixConfigurationService configService,
        IAnalysisPrimerService analysisPrimerService)
    {
        // Every dependency is required; a null one throws ArgumentException carrying the parameter
        // name as its message.
        _httpService = httpService ?? throw new ArgumentException(nameof(httpService));
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _sessionState = sessionState ?? throw new ArgumentException(nameof(sessionState));
        _appCache = appCache ?? throw new ArgumentException(nameof(appCache));
        _uiRepository = uiRepository ?? throw new ArgumentException(nameof(uiRepository));
        _adminService = adminService ?? throw new ArgumentException(nameof(adminService));
        _applicationStateService = applicationStateService ?? throw new ArgumentException(nameof(applicationStateService));
        _config = configService ?? throw new ArgumentException(nameof(configService));
        _analysisPrimerService = analysisPrimerService ?? throw new ArgumentException(nameof(analysisPrimerService));
    }

    /// <summary>
    /// Any exception becomes null, so EnsureCollectorLoadedAsync treats a failed request the same
    /// as a collector that does not exist.
    /// </summary>
    public async Task<CollectorViewModel?> GetCollector(string collectorId)
    {
        try
        {
            return await _httpService.Get<CollectorViewModel>(Urls.Collector_GetCollector + collectorId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, Urls.Action_GetView);
        }

        return null;
    }

    /// <summary>
    /// Returns an empty list when the response is unsuccessful or the call throws; the offline app
    /// lists build on this result.
    /// </summary>
    public async Task<IEnumerable<CollectorViewModel>> GetCollectorsView()
    {
        var collectors = new List<CollectorViewModel>();
        const string path = Urls.Collector_SelectView;
        try
        {
            var responseDto = await _httpService.Get<ViewResponseDto<List<CollectorViewModel>>>(path);

            if (responseDto.IsSuccessful)
            {
                collectors = responseDto.Data;
            }
            else
            {
                _logger.LogError(responseDto.Message);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return collectors;
    }

    /// <summary>
    /// The request path comes from the view type T. An unsupported type gives a null path, which is
    /// logged and yields an empty list. Cacheable paths go through the cache and all other paths
    /// call the API directly. The result is then optionally narrowed to the session's user uid
    /// filter.
    /// </summary>
    public async Task<IEnumerable<T>> GetViewAsync<T>(string collectorId, bool filter = true, KpiScope scope = KpiScope.All)
    {
        var response = new List<T>();
        var path = ApiPaths.GetViewUrl(typeof(T), collectorId);

        if (path is null)
        {
            _logger.LogError(UiConstants.Log_BadType, typeof(T).Name);
            return response;
        }

        try
        {
            _logger.LogDebug(UiConstants.Log_GetViewFormat, path);

            if (path is not null)
            {
                // Scope Based Caching Enhancement
                // Does the AppCache contain a SystemCacheVersion cancellation token source?
                var cacheToken = await _appCache.GetAsync<CancellationTokenSource>(collectorId);

                // The token source is stored with NeverRemove and expires only when its own token
                // is cancelled. After RemoveFromCache(collectorId), the next call finds nothing
                // here and creates a fresh source, and later view entries link to that new source.
                if (cacheToken is null)
                {
                    cacheToken = new CancellationTokenSource();
                    var options = new MemoryCacheEntryOptions();
                    options.Priority = CacheItemPriority.NeverRemove;
                    options.AddExpirationToken(new CancellationChangeToken(cacheToken.Token));
                    _appCache.Add(collectorId, cacheToken, options);
                }

                // The cache key is the collector id followed by the view path, so the same view
                // type is cached separately for each collector.
                var viewUrl = $"{collectorId}{path}";
                var cachedDto = await _appCache.GetAsync<ViewResponseDto<List<T>>>(viewUrl);
                // This is read before GetOrAddAsync, so it records whether the entry existed
                // before this call rather than whether it exists now.
                var fromCache = cachedDto is not null;
                ViewResponseDto<List<T>> responseDto;

                if (IsCacheable(path))
                {
                    var viewOptions = GetCacheEntryOptions(path);
                    // Linking each view entry to the collector's token means that cancelling that
                    // one source drops every cached view of the collector.
                    viewOptions.AddExpirationToken(new CancellationChangeToken(cacheToken.Token));

                    responseDto = await _appCache.GetOrAddAsync<ViewResponseDto<List<T>>>(viewUrl,
                                                                                          async () => await _httpService.Get<ViewResponseDto<List<T>>>(path),
                                                                                          viewOptions);

                    if (!responseDto.IsSuccessful)
                    {
                        // An unsuccessful response is evicted at once so the next call retries the
                        // API instead of serving a cached failure. This call still uses it and
                        // logs its message below.
                        _appCache.Remove(viewUrl);
                    }
                }
                else
                {
                    responseDto = await _httpService.Get<ViewResponseDto<List<T>>>(path);
                }

                if (responseDto.IsSuccessful)
                {
                    response = responseDto.Data;
                }
                else
                {
                    _logger.LogError(responseDto.Message);
                }

                // LoadDiffState runs only for flag lists that were fetched fresh in this call, not
                // for lists served from the cache.
                if (!fromCache && response is IEnumerable<AnalysisFlagViewModel>)
                {
                    LoadDiffState(collectorId, response as IEnumerable<AnalysisFlagViewModel>);
                }

                // Check for userFilter
                if (filter && response is not null && response.FirstOrDefault() is IMetaBaseViewModel && _sessionState.GetUserUidFilter().Any())
                {
                    // Filtering only applies when filter is set, the first item implements
                    // IMetaBaseViewModel and the session filter is non-empty. Items whose MetaId
                    // is not in the filter are dropped. Where builds a new list, so the cached
                    // list keeps every item.
                    response = response.Where(x => _sessionState.GetUserUidFilter().Contains(((IMetaBaseViewModel)x).MetaId)).ToList();
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return response;
    }

    /// <summary>
    /// Reads the view unfiltered and returns the item whose MetaId.Id equals id, or null when there
    /// is none or the view could not be loaded.
    /// </summary>
    public async Task<T?> GetViewSingle<T>(string collectorId, int id) where T : MetaBaseViewModel
    {
        await GetViewAsync<T>(collectorId, false);
        var response = await GetViewAsync<T>(collectorId, false);
        return response.FirstOrDefault(x => x.MetaId.Id == id);
    }

    public async Task<MetaBaseViewModel?> GetViewSingle(string collectorId, MetaIdViewModel metaId)
    {
        // Maps the type name carried by the meta id to a view type. "MetaExpressionViewModel"
        // resolves to the ExpressionViewModel view, "TableFieldViewModel" resolves to
        // TableFieldView, and any other name returns null.
        return metaId.Type switch
        {
                nameof(AnalysisFlagViewModel) => await GetViewSingle<AnalysisFlagViewModel>(collectorId, metaId.Id),
                nameof(ActionViewModel) => await GetViewSingle<ActionViewModel>(collectorId, metaId.Id),
                nameof(BookmarkViewModel) => await GetViewSingle<BookmarkViewModel>(collectorId, metaId.Id),
                nameof(ExpressionViewModel) => await GetViewSingle<ExpressionViewModel>(collectorId, metaId.Id),
                nameof(ExtensionViewModel) => await GetViewSingle<ExtensionViewModel>(collectorId, metaId.Id),
                nameof(FieldViewModel) => await GetViewSingle<FieldViewModel>(collectorId, metaId.Id),
                nameof(DimensionViewModel) => await GetViewSingle<DimensionViewModel>(collectorId, metaId.Id),
                "MetaExpressionViewModel" => await GetViewSingle<ExpressionViewModel>(collectorId, metaId.Id),
                nameof(SheetViewModel) => await GetViewSingle<SheetViewModel>(collectorId, metaId.Id),
                nameof(SheetExpressionViewModel) => await GetViewSingle<SheetExpressionViewModel>(collectorId, metaId.Id),
                nameof(TableViewModel) => await GetViewSingle<TableViewModel>(collectorId, metaId.Id),
                "TableFieldViewModel" => await GetViewSingle<TableFieldView>(collectorId, metaId.Id),
                nameof(VariableViewModel) => await GetViewSingle<VariableViewModel>(collectorId, metaId.Id),
                nameof(VizObjectViewModel) => await GetViewSingle<VizObjectViewModel>(collectorId, metaId.Id),
                _ => null,
        };
    }

    public void RemoveFromCache(string path)
    {
        // Cancels the token source stored under path. For a collector id this expires every view
        // entry linked to it in GetViewAsync. When no source is stored under the key, nothing
        // happens.
        var cancellationTokenSource = _appCache.Get<CancellationTokenSource>(path);
        cancellationTokenSource?.Cancel();
    }

    public async Task<List<List<MetaPropertyViewModel>>> GetFlagDetail(string collectorId, int flagId)
    {
        List<List<MetaPropertyViewModel>> response = new();
        try
        {
            // The URL joins the collector id and the flag id. On an exception the empty list
            // created above is returned.
            response = await _httpService.Get<List<List<MetaPropertyViewModel>>>(Urls.Collector_GetId
                                                     + collectorId + Urls.Flag_GetFlagDetail
                                                     + flagId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }
        return response;
    }

    public async Task<string> GetMetaRaw(string collectorId, int id)
    {
        // Fills the collector id and meta id placeholders of the URL template.
        var url = Urls.Meta_SelectMetaRaw.Replace(UiConstants.Api_CollectorId, collectorId)
                                         .Replace(UiConstants.Api_Id, id.ToString());
        var metaDto = await _httpService.Get<ViewResponseDto<string>>(url);

        // Callers always get a string: the raw meta on success, or the response message on
        // failure.
        return metaDto.IsSuccessful ? metaDto.Data : metaDto.Message;
    }

    public async Task StartCollector(string appId, CollectorOptions options)
    {
        try
        {
            // The collector returned by the POST is discarded, and errors are only logged, so
            // callers cannot tell from this method whether creation succeeded.
            var dto = new CreateCollectorRequestDto()
            {
                AppId = appId,
                CollectorOptions = options,
                ConnectionId = GetConnectionId(),
                RequestSource = "UI"
            };

            await _httpService.Post<CreateCollectorRequestDto, CollectorViewModel>(
                Urls.Collector_CreateCollector,
                dto);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }
    }

    public async Task<IEnumerable<MetaIdViewModel>> ExpandSelect(string collectorId, int metaId, bool siblings = false)
    {
        // Wraps the single id in a one-element array and reuses the multi-id overload.
        return await ExpandSelect(collectorId, new int[] { metaId }, siblings);
    }

    public async Task<IEnumerable<MetaIdViewModel>> ExpandSelect(string collectorId, IEnumerable<int> metaIds, bool siblings = false)
    {
        try
        {
            var dto = new SelectionsRequestDto()
            {
                MetaIds = metaIds,
                Siblings = siblings,
            };

            // On an exception an empty sequence is returned.
            return await _httpService.Post<SelectionsRequestDto, IEnumerable<MetaIdViewModel>>(Urls.Collector_GetCollector + collectorId + Urls.Lineage_ExpandSelect, dto);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return Enumerable.Empty<MetaIdViewModel>();
    }

    public async Task<IEnumerable<int>> GetFlagCohort(string collectorId, int id)
    {
        // The collector id is URI-escaped. On success the ids of the flag's RefCohort are
        // returned; otherwise the flag id is logged and the result is empty.
        var flagDtoResponse = await _httpService.Get<ViewResponseDto<AnalysisFlag>>($"Flag/{Uri.EscapeDataString(collectorId)}/{id}");

        if (flagDtoResponse.IsSuccessful)
        {
            return flagDtoResponse.Data.RefCohort.Select(x => x.Id);
        }

        _logger.LogError(UiConstants.Log_CollectorNotFound, id);
        return Enumerable.Empty<int>();
    }

    public AnalysisFlagLevel GetFlagLevel(AnalysisFlagType type)
    {
        // Falls back to Low when the project configuration has no properties for this flag type.
        return _config.GetProjectConfiguration().GetProperties(type)?.Level ?? AnalysisFlagLevel.Low;
    }

    public AnalysisFlagLevel GetCustomFlagLevel(string type)
    {
        // Uses the first custom rule whose Name equals type, and falls back to Low when there are
        // no rules or none match.
        return _config.GetCustomFlagRules()?.Rules?.FirstOrDefault(r => r.Name == type)?.Level ?? AnalysisFlagLevel.Low;
    }

    public async Task<AppIdentifierPageViewModel> GetAppList(bool forceRefresh = false, bool offline = false, string? nextPage = null, string? stream = null)
    {
        if (offline)
        {
            var collectors = await GetCollectorsView();

            // Offline mode keeps one collector per AppId, the first in each group, maps it to an
            // app identifier and returns everything in one page with no paging.
            var apps = collectors.GroupBy(app => app.AppId)
                                 .Select(g => g.FirstOrDefault())
                                 .Select(x => x.ToAppIdentiferView())
                                 .Distinct();

            return new AppIdentifierPageViewModel() { AppIdentifiers = apps.ToList() };
        }
        else
        {
            return await GetCachedAppList(forceRefresh, nextPage, stream);
        }
    }

    private async Task<AppIdentifierPageViewModel> GetCachedAppList(bool forceRefresh, string? nextPage, string? stream)
    {
        // Scope Based Caching Enhancement
        // Only cache for on-line KPI access
        // Check for cache reset first
        if (forceRefresh)
        {
            // Dropping the cached list before the lookup forces this call to go to the API.
            _appCache.Remove(GetCacheKey(stream));
        }

        var path = Urls.Applist_SelectStream + GetConnectionId() + (!string.IsNullOrEmpty(stream)
                                                                      ? Urls.Home_StreamMarker + stream
                                                                      : string.Empty);

        var applist = await _appCache.GetAsync<List<AppIdentifierViewModel>>(GetCacheKey(stream));

        // The cached list is only served for a first-page request; any nextPage value always goes
        // to the API.
        if (applist is not null && string.IsNullOrEmpty(nextPage))
        {
            return new AppIdentifierPageViewModel()
            {
                AppIdentifiers = applist
            };
        }

        if (!string.IsNullOrEmpty(nextPage))
        {
            path = path + Urls.Applist_NextPageMarker + nextPage;
        }

        var response = await _httpService.Get<GetApplistResponseDto>(path);

        if (response.IsSuccessful)
        {
            // this is the first request so just return it
            if (string.IsNullOrEmpty(nextPage))
            {
                // A first page replaces whatever list was cached for this stream key.
                _appCache.Add(GetCacheKey(stream), response.Data.AppIdentifiers);
                return response.Data;
            }

            // append the results to the cache
            var cachedResults = await _appCache.GetAsync<List<AppIdentifierViewModel>>(GetCacheKey(stream));
            if (cachedResults is not null)
            {
                // Later pages are appended to the cached list and re-added, so the cache
                // accumulates every page fetched so far. The caller still receives only the new
                // page.
                cachedResults.AddRange(response.Data.AppIdentifiers);
                _appCache.Add(GetCacheKey(stream), cachedResults);
            }
            else
            {
                _appCache.Add(GetCacheKey(stream), response.Data.AppIdentifiers);
            }

            return response.Data;
        }

        // An unsuccessful response is thrown as ApplistException rather than returned.
        throw new Ixlalix.Shared.Exceptions.ApplistException(response.Message);
    }

    public async IAsyncEnumerable<AppIdentifierPageViewModel> GetAppListStreaming(bool forceRefresh = false, bool offline = false, string? stream = null, int batchSize = 500)
    {
        if (offline)
        {
            var collectors = await GetCollectorsView();

            var apps = collectors.GroupBy(app => app.AppId)
                                 .Select(g => g.FirstOrDefault())
                                 .Select(x => x.ToAppIdentiferView())
                                 .Distinct()
                                 .ToList();

            // Yield the offline apps in batches for consistency
            for (var skip = 0; skip < apps.Count; skip += batchSize)
            {
                // Pages are cut by index. For example, 1200 apps with batchSize 500 yield pages of
                // 500, 500 and 200 with NextPage "500", "1000" and null. An empty list yields no
                // pages at all.
                var page = apps.Skip(skip).Take(batchSize).ToList();
                var hasMore = skip + batchSize < apps.Count;
                yield return new AppIdentifierPageViewModel()
                {
                    AppIdentifiers = page,
                    NextPage = hasMore ? (skip + batchSize).ToString() : null
                };
            }
        }
        else
        {
            await foreach (var page in GetOnlineAppListStreaming(forceRefresh, stream, batchSize))
            {
                yield return page;
            }
        }
    }

    private async IAsyncEnumerable<AppIdentifierPageViewModel> GetOnlineAppListStreaming(bool forceRefresh, string? stream, int batchSize)
    {
        if (forceRefresh)
        {
            // Clearing the entry first forces the streaming branch below instead of replaying the
            // cache.
            _appCache.Remove(GetCacheKey(stream));
        }

        var url = $"apps/streaminglist?connectionId={GetConnectionId()}" +
                 (!string.IsNullOrEmpty(stream) ? Urls.Home_StreamMarker + stream : string.Empty);

        var cachedApps = await _appCache.GetAsync<List<AppIdentifierViewModel>>(GetCacheKey(stream));

        if (cachedApps is not null)
        {
            // A cached list is replayed in the same index-based batches as the offline branch.
            for (var skip = 0; skip < cachedApps.Count; skip += batchSize)
            {
                var page = cachedApps.Skip(skip).Take(batchSize).ToList();
                var hasMore = skip + batchSize < cachedApps.Count;
                yield return new AppIdentifierPageViewModel()
                {
                    AppIdentifiers = page,
                    NextPage = hasMore ? (skip + batchSize).ToString() : null
                };
            }
        }
        else
        {
            // Stream the JSON response and yield batches as they arrive
            var stream_response = _httpService.GetHttpClient()
                .GetFromJsonAsAsyncEnumerable<GetApplistResponseDto>(url);
            // Collects every page so the full list can be cached once streaming ends.
            var allResults = new List<AppIdentifierViewModel>();

            await foreach (var response in stream_response)
            {
                if (!response.IsSuccessful)
                {
                    // A failed element throws mid-stream; pages already yielded stay with the
                    // caller, and nothing is cached.
                    throw new Ixlalix.Shared.Exceptions.ApplistException(response.Message);
                }

                allResults.AddRange(response.Data.AppIdentifiers);

                yield return response.Data;
            }

            // Cache the complete result set
            _appCache.Add(GetCacheKey(stream), allResults);
        }
    }

    public async Task<AppBookmarks?> GetAppBookmarks(string appId, bool forceRefresh = false)
    {
        // HttpUtility.UrlEncode returns null for a null app id, which is caught by the check
        // below.
        appId = HttpUtility.UrlEncode(appId);
        if (appId is null)
        {
            return null;
        }

        var path = $"{Urls.App_GetAppbookmarks}{appId}/bookmarks?connectionId={GetConnectionId()}";
        // Local fetch function, reused by both the refresh path and the cache path.
        async Task<BaseResponse<AppBookmarks>> response() => await _httpService.Get<BaseResponse<AppBookmarks>>(path);

        if (forceRefresh)
        {
            // A forced refresh bypasses the cache and does not update the cached entry.
            return (await response()).Data;
        }

        // The key is the full path including the connection id, so bookmarks are cached for 15
        // minutes per app and connection.
        BaseResponse<AppBookmarks> cachedResponse = await _appCache.GetOrAddAsync<BaseResponse<AppBookmarks>>(path, response, DateTimeOffset.Now.AddMinutes(15));
        return cachedResponse.Data;
    }

    public async Task SaveFlags(string collectorId)
    {
        // Uses the filtered view, so only the flags that pass the session's user filter are saved.
        var flags = (await GetViewAsync<AnalysisFlagViewModel>(collectorId, filter: true))?.ToList();
        await SaveDiffState(collectorId, flags);
    }

    private async Task SaveDiffState(string collectorId, IEnumerable<AnalysisFlagViewModel> flags)
    {
        // Only each flag's FlagState is handed to the repository.
        _uiRepository.SaveFlags(collectorId, flags.Select(x => x.FlagState));
    }

    public async Task<BaseResponse<CalculateResult>> Calculate(string appId, string[] dimensions, string[] measures, string bookmarkTitle, string chartFilter)
    {
        try
        {
            var dto = new CalculateRequestDto()
            {
                ConnectionId = GetConnectionId(),
                Dimensions = dimensions,
                Expressions = measures,
                Bookmark = bookmarkTitle,
                ContextSetExpression = chartFilter
            };

            // The app id is URL-encoded. An exception becomes a BaseResponse built from its
            // message instead of being thrown.
            return await _httpService.Post<CalculateRequestDto, BaseResponse<CalculateResult>>($"{Urls.Calculate_Object}{HttpUtility.UrlEncode(appId)}{Urls.Calculate_Object_V2}", dto).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return new BaseResponse<CalculateResult>(ex.Message);
        }
    }

    public async Task<BaseResponse<IEnumerable<AppOpenProgressData>>> GetAppOpenData(string connectionId, string appId)
    {
        var path = Urls.Applist_SelectOpenStatus + appId + Urls.Applist_ConnectionMarker + connectionId;

        try
        {
            // Errors come back as a failed BaseResponse carrying the exception message.
            return await _httpService.Get<BaseResponse<IEnumerable<AppOpenProgressData>>>(path);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return new BaseResponse<IEnumerable<AppOpenProgressData>>(ex.Message);
        }
    }

    public async Task<ServerConnectionConfiguration> GetCurrentConnectionConfiguration()
    {
        // Looks up the configuration for this service's current connection id.
        return await _adminService.GetConnectionConfiguration(GetConnectionId());
    }

    public async Task<ParseExpressionResponseDto<ExpressionNodeViewModel>> ParseExpression(string expression, List<ExpressionIdentifierViewModel>? nameList)
    {
        try
        {
            var qlikParser = new QlikParserFacade();
            var result = qlikParser.GetTreeForText(expression, true);

            if (result.Correct)
            {
                // A caller-supplied nameList is used as given. Otherwise one entry is built per
                // Name node, from its first id and its start line and column.
                nameList = nameList ?? result.Root.DescendantsByType<Name>().Select(x => new ExpressionIdentifierViewModel()
                {
                    Identifier = x.Ids[0].Id,
                    IdentifierType = ExpressionIdentifier.Type.dimension, // just to avoid screen flashes
                    StartLine = x.SpecifiedPosition.Start.Line,
                    StartColumn = x.SpecifiedPosition.Start.Column,
                }).ToList();
                var expressionNode = new ExpressionNode(result.Root, nameList);

                return new ParseExpressionResponseDto<ExpressionNodeViewModel>(expressionNode.ToView());
            }

            // A parse with issues throws with the first issue's message; the catch below logs it
            // and rethrows, so callers always see the failure.
            throw new ApplicationException(UiConstants.Error_ParseFormat + result.Issues.FirstOrDefault()?.Message);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            throw;
        }
    }

    public void PrimeAnalysis(string collectorId)
    {
        // Passes this service itself to the primer along with the collector id.
        _analysisPrimerService.Run(this, collectorId);
    }

    /// <summary>
    /// Returns Successful at once if the collector is ready. Otherwise it requests a model load
    /// when none is loaded, then polls until the collector is ready, in error, gone, or the timeout
    /// passes. With the defaults of 180 s and 500 ms, that is at most about 360 checks, fewer when
    /// each request takes time.
    /// </summary>
    public async Task<LoadAnalysisResult> EnsureCollectorLoadedAsync(string collectorId, int timeoutSeconds = 180, int pollIntervalMs = 500)
    {
        try
        {
            // Check if collector is already ready
            var collector = await GetCollector(collectorId);
            if (collector is null)
            {
                return LoadAnalysisResult.NotFound();
            }

            if (collector.IsReady)
            {
                return LoadAnalysisResult.Successful();
            }

            if (!collector.ModelIsLoaded)
            {
                // attempt a load of the collector
                var laodResult = await _adminService.LoadModel(collectorId);
                if (!laodResult)
                {
                    _logger.LogWarning("Model Not Loaded: {collectorId}", collectorId);
                    return LoadAnalysisResult.LoadFailed("Collector could not be loaded.");
                }
            }

            var timeout = TimeSpan.FromSeconds(timeoutSeconds);
            var startTime = DateTime.UtcNow;

            while (DateTime.UtcNow - startTime < timeout)
            {
                // The delay comes before each check, so the first poll happens one interval after
                // the load request.
                await Task.Delay(pollIntervalMs);

                collector = await GetCollector(collectorId);

                // GetCollector also returns null on request errors, so a transient failure during
                // polling ends the wait as NotFound.
                if (collector is null)
                {
                    _logger.LogWarning("Model Not Found: {collectorId}", collectorId);
                    return LoadAnalysisResult.NotFound();
                }

                // If ready, return success
                if (collector.IsReady)
                {
                    return LoadAnalysisResult.Successful();
                }

                if (collector.IsError)
                {
                    _logger.LogWarning("Collector in Error State: {collectorId}, Error: {errorMessage}", collectorId, collector.ErrorMessage);
                    return LoadAnalysisResult.Error(collector.ErrorMessage ?? "Collector loading failed");
                }
            }

            _logger.LogWarning("Timed Out", collectorId);
            // Reached only when the elapsed time exceeds the timeout without a ready, error or
            // missing result.
            return LoadAnalysisResult.Timeout(timeoutSeconds);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error Ensuring {collectorId} Is Load", collectorId);
            // Any exception is reported as an Error result rather than thrown.
            return LoadAnalysisResult.Error(ex.Message);
        }
    }

    public async Task<AppAdditionalMeta> GetAppAdditionalMeta(string collectorId, string appId)
    {
        try
        {
            // A null app id returns null; an unsuccessful response or an exception returns a new,
            // empty AppAdditionalMeta.
            appId = HttpUtility.UrlEncode(appId);
            if (appId is null)
            {
                return null!;
            }

            var path = $"{Urls.App_GetApp}{appId}/metadata?connectionId={GetConnectionId()}";
            var result = await _httpService.Get<BaseResponse<AppAdditionalMeta>>(path);

            if (result.IsSuccessful)
            {
                return result.Data;
            }

            return new();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return new();
        }
    }

    public async Task<string?> GetHtmlView(string collectorId, string template = "default")
    {
        try
        {
            // The collector id is escaped and the template is inserted as given. The body text is
            // returned whatever the status code.
            using var request = new HttpRequestMessage(HttpMethod.Get, $"Action/{Uri.EscapeDataString(collectorId)}/HTML?template={template}");

            var response = await _httpService.GetHttpClient().SendAsync(request);
            var responseContent = await response.Content.ReadAsStringAsync();

            return responseContent;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            throw;
        }
    }

    public async Task<IEnumerable<StreamCondensed>?> GetStreams()
    {
        var path = Urls.Menu_StreamView + GetConnectionId();
        // Streams are cached for five seconds per connection id, keyed by the request path.
        var streams = await _appCache.GetOrAddAsync(path, () => _httpService.Get<IEnumerable<StreamCondensed>>(path), DateTimeOffset.Now.AddSeconds(5));
        return streams;
    }

    public async Task<ScriptLogAnalysis?> GetScriptLogAnalysis(IBrowserFile infile)
    {
        try
        {
            using HttpClient httpClient = new();

            // Uses its own HttpClient rather than the shared service client, with an absolute URL
            // built from the configured ApiBaseAddress and an internal token under the
            // ApiProtection scheme.
            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(nameof(ApiProtection), ApiProtection.GenerateInternalToken());
            // The read limit passed to OpenReadStream equals the file's own size, so the whole
            // file can be read.
            using var content = new StreamContent(infile.OpenReadStream(infile.Size));
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("multipart/form-data");
            var response = await httpClient.PostAsync(_config.GetConfiguration().ApiBaseAddress + Urls.UploadReloadLog, content);

            // A non-success status is turned into an ApplicationException carrying the response
            // body, which the catch logs and rethrows.
            if (!response.IsSuccessStatusCode)
            {
                var responseMessage = await response.Content.ReadAsStringAsync();
                throw new ApplicationException("Api Error: " + responseMessage);
            }

            var resultString = await response.Content.ReadAsStringAsync();

            // The JSON body is deserialized into the analysis result.
            return resultString.DeserializeJson<ScriptLogAnalysis>();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            throw;
        }
    }
}
