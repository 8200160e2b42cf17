/*
 * Lists the apps of the active server connection in a collected grid and the offline or imported
 * apps in a second grid, and gives apps that have a collector a score and badges. RefreshApplist
 * drives loading. The collected list is streamed page by page into a pending buffer and flushed
 * into a SmartObservableCollection at throttled moments, and then the offline list is fetched,
 * filtered and cut down against it. Expanded rows are remembered by app ID in the sets returned by
 * AppListState.lrq() and AppListState.bns(), and are expanded again after data binds or on the
 * next render once a load ends. A SignalR hub connection, started without awaiting during
 * initialization, pushes collector progress and application updates, which reload the collector
 * list and re-render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using static Ixlalix.Shared.Model.Meta.Collector;
using Ixlalix.Shared.Model.QrsModel;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components;

public partial class AppList : ComponentBase
{
    #region Constants

#pragma warning disable CA1861 // Prefer 'static readonly' fields over constant array arguments
    /// <summary>
    /// Minimum gap between two unforced flushes of the pending buffer. For example, a page arriving
    /// 1 second after the last flush stays buffered, while one arriving at 3 seconds is flushed
    /// unless the grid counts as being interacted with.
    /// </summary>
    private static readonly TimeSpan _flushInterval = TimeSpan.FromSeconds(2.5);
    /// <summary>
    /// How long after a filter dialog opens the grid counts as being interacted with, which holds
    /// back unforced flushes; a filtering action ends the window early.
    /// </summary>
    private static readonly TimeSpan _gridInteractionCooldown = TimeSpan.FromSeconds(60);
    /// <summary>
    /// CSS class that RowDataBound adds to rows of apps that have no collector and are not open.
    /// </summary>
    private static readonly string[] _blockedAppsRowItems = ["text-danger"];
#pragma warning restore CA1861

    #endregion Constants

    #region Parameters

    [Parameter]
    public EventCallback<AppIdentifierViewModel> OnClick { get; set; }

    [Parameter]
    public string? HighlightAppId { get; set; }

    [CascadingParameter]
    public Preferences? Preferences { get; set; }

    #endregion Parameters

    #region Inject

    [Inject]
    private IApplicationStateService ApplicationStateService { get; set; } = null!;

    [Inject]
    private IAnalysisService AnalysisService { get; set; } = null!;

    [Inject]
    private IAdminService AdminService { get; set; } = null!;

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private ILocalStorageService LocalStorageService { get; set; } = null!;

    [Inject]
    private ILogger<AppList> Logger { get; set; } = null!;

    [Inject]
    private IProfileService ProfileService { get; set; } = null!;

    [Inject]
    private IIxlalixConfigurationService ConfigurationService { get; set; } = null!;

    [Inject]
    private ILicenseAdminService LicenseService { get; set; } = null!;

    [Inject]
    private IDataSanitationService DataSanitationService { get; set; } = null!;

    [Inject]
    private IJSRuntime JS { get; set; } = null!;

    [Inject]
    private StorageKeyTracker AppListState { get; set; } = null!;

    #endregion Inject

    #region Fields

    /// <summary>
    /// Collector list used for scores, badges and row styling, reloaded on hub events and after
    /// starting a collector; several members dereference it with !, so it has to be loaded before
    /// they run.
    /// </summary>
    private IEnumerable<CollectorViewModel>? _allCollectors;
    private SfGrid<AppIdentifierViewModel>? _collectedApplistGrid;
    private SfGrid<AppIdentifierViewModel>? _offlineApplistGrid;
    private QlikLoginValidator? _loginValidator;
    private SfDialog? _userDialog;
    private HubConnection? _hubConnection;
    private bool _pageInitialized;
    private bool _isRefreshingApplist;
    private bool _isStreamingApps;
    private double _appMemQuotaThreshold;
    /// <summary>
    /// Rows of the collected grid; RefreshApplist sets it to null while the list is rebuilt.
    /// </summary>
    private SmartObservableCollection<AppIdentifierViewModel>? _allAppsViewModel;
    /// <summary>
    /// Time a filter dialog was opened; null when no interaction window is running.
    /// </summary>
    private DateTime? _gridInteractionStart;
    /// <summary>
    /// Set when a collected load finishes, so that the next OnAfterRenderAsync expands the
    /// remembered rows again once the grid exists.
    /// </summary>
    private bool _expandedAppsPendingScore;
    /// <summary>
    /// Offline counterpart, set at the end of RefreshApplist.
    /// </summary>
    private bool _expandedOfflineAppsPendingScore;
    /// <summary>
    /// Grid IDs whose ExpandRowsAsync pass is running. Together with _gridExpandDeferredIds it
    /// allows one pass per grid at a time, plus one replay for requests that arrive during it.
    /// </summary>
    private readonly HashSet<string> _gridExpandPendingIds = new();
    private readonly HashSet<string> _gridExpandDeferredIds = new();
    private IEnumerable<AppIdentifierViewModel>? _allOfflineAppsViewModel;
    private ServerConnectionConfiguration? _activeConfig;
    private bool _showCollectedOnly;
    private SfToast? _toastObj;
    /// <summary>
    /// Apps received from the stream but not yet added to _allAppsViewModel; FlushPendingApps moves
    /// them.
    /// </summary>
    private readonly List<AppIdentifierViewModel> _pendingApps = new();
    /// <summary>
    /// View-model instances expanded in the collected grid; any entry holds back unforced flushes.
    /// </summary>
    private readonly HashSet<AppIdentifierViewModel> _expandedApps = new();
    /// <summary>
    /// MinValue makes the first throttle check pass.
    /// </summary>
    private DateTime _lastFlush = DateTime.MinValue;
    /// <summary>
    /// Row count reported by the grid after binding or filtering; -1 means no count yet, which
    /// hides the blocked-apps text.
    /// </summary>
    private int _collectedDataBoundCount = -1;
    private int _offlineDataBoundCount = -1;
    private string _toastContent = string.Empty;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Falls back to 500 rows when no Preferences cascade or it has no page size.
    /// </summary>
    private int GetPageSize()
    {
        return Preferences?.PageSize ?? 500;
    }

    /// <summary>
    /// Determines whether the collected grid holds more rows than fit on one page.
    /// </summary>
    private bool IsPagingRequired()
    {
        // A count of -1 compares the full list; otherwise the smaller of the bound and full counts
        // is used. For example, 300 bound rows of 620 with a page size of 500 gives 300, which is
        // not above 500, so the result is false; a bound count of 0 returns true.
        if (_collectedDataBoundCount != 0)
        {
            return (_collectedDataBoundCount < 0 ? _allAppsViewModel!.Count : Math.Min(_collectedDataBoundCount, _allAppsViewModel!.Count)) > GetPageSize();
        }

        return true;
    }

    private IxlalixConfiguration GetConfiguration()
    {
        return ConfigurationService.GetConfiguration();
    }

    private ProjectProperties GetProjectConfiguration()
    {
        return ConfigurationService.GetProjectConfiguration().ProjectProperties;
    }

    private string GetBlockedAppsHeader()
    {
        // Text appears only once a bound count exists and is below the full collected count. For
        // example, 40 of 120 rows after a filter yields the formatted text with 40 and a trailing
        // space.
        if (_collectedDataBoundCount == -1 || !(_collectedDataBoundCount < _allAppsViewModel?.Count))
        {
            return string.Empty;
        }

        return string.Format(PageAnalysis.Text_BlockedApps, _collectedDataBoundCount) + " ";
    }

    private string GetBlockedAppsTemplateHtml()
    {
        // Offline counterpart: empty until a count exists and whenever it is at or above the
        // offline total.
        if (_offlineDataBoundCount == -1 || _offlineDataBoundCount >= _allOfflineAppsViewModel!.Count())
        {
            return string.Empty;
        }

        return string.Format(PageAnalysis.Text_BlockedApps, _offlineDataBoundCount) + " ";
    }

    private int GetTotalAppCount()
    {
        // Includes buffered apps not yet flushed, so the total keeps growing during streaming even
        // while flushes are held back.
        return (_allAppsViewModel?.Count ?? 0) + _pendingApps.Count;
    }

    protected override async Task OnInitializedAsync()
    {
        // Not awaited, so loading does not wait for the hub; StartHubConnection logs its own
        // failures.
        _ = StartHubConnection();
        // Each ?. tolerates a missing configuration piece and falls back to 1.0, which warns only
        // when the static size exceeds the whole memory quota.
        _appMemQuotaThreshold = ConfigurationService?.GetProjectConfiguration()?.ProjectProperties?.AppMemQuotaThreshold ?? 1.0;

        // Collectors load before the first refresh because ApplyCollectors and the badge code read
        // them.
        await LoadCollectorsAsync();
        // RefreshApplist does no loading until this flag is set.
        _pageInitialized = true;
        if (_allAppsViewModel is null)
        {
            await RefreshApplist(false);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Read from local storage

            if (await LocalStorageService.GetItemAsync<bool>(LocalStorageKeys.PreferenceCollectedOnly) is bool preferenceCollectedOnly)
            {
                // Local storage is reached through JS interop, which Blazor permits here after the
                // first render.
                _showCollectedOnly = preferenceCollectedOnly;
            }
        }

        // Restores the collected grid's remembered expansions once streaming has ended and the
        // grid exists. The flag is cleared before awaiting, so renders triggered during the await
        // do not start a second restore.
        if (_expandedAppsPendingScore && _collectedApplistGrid is not null && _allAppsViewModel is not null && !_isStreamingApps)
        {
            _expandedAppsPendingScore = false;
            await ExpandGridRowsAsync(_collectedApplistGrid, AppListState.lrq(), _expandedApps, "grdCollectedAppList", _activeConfig?.Id);
        }
        // Offline expansions are tracked only by ID, so no instance set is passed.
        if (_expandedOfflineAppsPendingScore && _offlineApplistGrid is not null && _allOfflineAppsViewModel is not null)
        {
            _expandedOfflineAppsPendingScore = false;
            await ExpandGridRowsAsync(_offlineApplistGrid, AppListState.bns(), null, "grdOfflineAppList", "grdOfflineAppListPanel");
        }

        // Handle deep linking: programmatically expand the row.
        if (!string.IsNullOrEmpty(HighlightAppId))
        {
            // The collected list is searched first and the method returns on a match, so the
            // offline list is searched only when the app is not in the collected list.
            if (_allAppsViewModel is not null && _collectedApplistGrid is not null)
            {
                var record = _allAppsViewModel.FirstOrDefault(r => r.AppId == HighlightAppId);
                if (record is not null)
                {
                    HighlightAppId = null; // Stop looping
                    // ExpandCollapseDetailRowAsync toggles the detail row, so it is called only
                    // for a row that is not already expanded; otherwise the row would collapse.
                    if (!_expandedApps.Contains(record))
                    {
                        await _collectedApplistGrid.ExpandCollapseDetailRowAsync(record);
                    }
                    return;
                }
            }

            if (_allOfflineAppsViewModel is not null && _offlineApplistGrid is not null)
            {
                var record = _allOfflineAppsViewModel.FirstOrDefault(r => r.AppId == HighlightAppId);
                if (record is not null)
                {
                    HighlightAppId = null; // Stop looping
                    // The offline check uses the remembered ID set rather than an instance set.
                    if (!AppListState.bns().Contains(record.AppId))
                    {
                        await _offlineApplistGrid.ExpandCollapseDetailRowAsync(record);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the expansion pass and then asks the page script to scroll the expanded rows into view.
    /// A script failure is logged at debug level and does not fail the render.
    /// </summary>
    private async Task ExpandGridRowsAsync(SfGrid<AppIdentifierViewModel> grid, HashSet<string> expandedAppIds, HashSet<AppIdentifierViewModel>? expandedApps, string gridId, string? scrollScope)
    {
        await ExpandRowsAsync(grid, expandedAppIds, expandedApps, gridId);

        try
        {
            await JS.InvokeVoidAsync("scrollToExpandedRows", gridId, scrollScope);
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Error scrolling expanded rows into view: {Message}", ex.Message);
        }
    }

    private async Task OnCollectedGridDataBound(object args)
    {
        // Skipped while apps stream or a refresh runs, since each flush rebinds the grid; the
        // restore then happens through _expandedAppsPendingScore after loading ends.
        if (_isStreamingApps || _isRefreshingApplist)
        {
            return;
        }

        await ExpandRowsAsync(_collectedApplistGrid!, AppListState.lrq(), _expandedApps, "grdCollectedAppList");
    }

    private async Task OnOfflineGridDataBound(object args)
    {
        // The offline grid is loaded in one call, so each bind expands the remembered rows again.
        await ExpandRowsAsync(_offlineApplistGrid!, AppListState.bns(), null, "grdOfflineAppList");
    }

    private async Task ExpandRowsAsync(SfGrid<AppIdentifierViewModel> grid, HashSet<string> expandedAppIds, HashSet<AppIdentifierViewModel>? expandedApps, string gridId)
    {
        // Returns at once for a null grid or when no IDs are remembered.
        if (grid is null || expandedAppIds.Count == 0) return;

        // A request arriving while rows of the same grid are being expanded is replayed once the current pass completes.
        if (_gridExpandPendingIds.Contains(gridId))
        {
            _gridExpandDeferredIds.Add(gridId);
            return;
        }

        _gridExpandPendingIds.Add(gridId);

        try
        {
            do
            {
                // Each iteration clears the deferred mark first, so a request arriving during this
                // pass sets it again and causes exactly one more pass.
                _gridExpandDeferredIds.Remove(gridId);

                // Small delay to ensure Syncfusion has finished rendering the data rows.
                await Task.Delay(150);

                // Rows are expanded only when the script returns 0. Only rows in CurrentViewData,
                // the data currently shown, whose ID is remembered are toggled.
                if (await JS.InvokeAsync<int>("scrollToGridRow", gridId) == 0)
                {
                    var allItems = grid.CurrentViewData ?? Enumerable.Empty<object>();
                    var appsToExpand = allItems.OfType<AppIdentifierViewModel>()
                        .Where(x => expandedAppIds.Contains(x.AppId))
                        .ToList();

                    foreach (AppIdentifierViewModel app in appsToExpand)
                    {
                        await grid.ExpandCollapseDetailRowAsync(app);
                        // The collected grid also records the instances; the offline grid passes
                        // null.
                        expandedApps?.Add(app);
                    }
                }
            }
            while (_gridExpandDeferredIds.Contains(gridId));
        }
        catch (Exception ex)
        {
            // Errors are logged at debug level and swallowed. The finally block clears both marks,
            // so a later request can start a fresh pass.
            Logger.LogDebug(ex, PageAnalysis.ERROR_GridExpandRow, ex.Message);
        }
        finally
        {
            _gridExpandPendingIds.Remove(gridId);
            _gridExpandDeferredIds.Remove(gridId);
        }
    }

    private async Task ScrollIntoView(string gridId, string? scrollScope)
    {
        try
        {
            await JS.InvokeVoidAsync("appListGridScrollFix", gridId, scrollScope);
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, PageAnalysis.ERROR_ScrollIntoView, ex.Message);
        }
    }

    /// <summary>
    /// Order matters: the collected list is loaded first, and only with an active connection ID;
    /// the offline list is then cut down against it by Except. Before initialization the method
    /// only toggles the refreshing flag.
    /// </summary>
    public async Task RefreshApplist(bool forceRefresh = false)
    {
        _isRefreshingApplist = true;

        if (_pageInitialized)
        {
            if (!string.IsNullOrEmpty(ApplicationStateService.ApplicationState?.User?.ActiveConnectionId))
            {
                // Signal UI that we are loading before the collection is rebuilt
                _isRefreshingApplist = true;
                // Nulling the list and rendering shows the empty state before streaming begins.
                _allAppsViewModel = null;
                StateHasChanged();

                await RefreshAppsAsync(forceRefresh);

                // Recomputes scores and badges over the whole list with the current collectors;
                // each flushed batch already received them at flush time.
                ApplyCollectors(_allCollectors, _allAppsViewModel);
                _isRefreshingApplist = false;
            }
            else
            {
                // With no active connection, the collected grid gets an empty list and no server
                // call is made.
                _allAppsViewModel = new SmartObservableCollection<AppIdentifierViewModel>();
            }
            await ScrollIntoView("grdOfflineAppList", "grdOfflineAppListPanel");

            await RefreshOfflineApps(forceRefresh);
            ApplyCollectors(_allCollectors, _allOfflineAppsViewModel);

            // Offline rows are expanded again on the next render.
            _expandedOfflineAppsPendingScore = true;
            StateHasChanged();
        }

        _isRefreshingApplist = false;
    }

    private async Task LoadCollectorsAsync()
    {
        _allCollectors = await AnalysisService.GetCollectorsView();
    }

    private async Task ShowUserDialog()
    {
        await _userDialog!.ShowAsync();
    }

    private async Task LogoutAsync()
    {
        try
        {
            // The user is marked unauthenticated before the server call, so the flag stays false
            // even if the call fails; failures are shown in the toast.
            ApplicationStateService.ApplicationState.User.QlikUser.IsAuthenticated = false;
            await AdminService.RemoveConnectionUser(ApplicationStateService.ApplicationState.User.UserCookie, ApplicationStateService.ApplicationState.User.ActiveConnectionId);
            await RefreshApplist(true);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error logging out: {Message}", ex.Message);
            _toastContent = ex.Message;
            await _toastObj!.ShowAsync();
        }
    }

    private async Task CollectedOnlyChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        // Stores the field's current value rather than reading args, then reloads only the
        // collected list; the offline list is left as it was.
        await LocalStorageService.SetItemAsync(LocalStorageKeys.PreferenceCollectedOnly, _showCollectedOnly);
        await RefreshAppsAsync(false);
        StateHasChanged();
    }

    private Task RefreshApplistClick() => RefreshApplist(true);

    private void OnShowCollectedOnlyChanged(bool value)
    {
        _showCollectedOnly = value;
    }

    // ── App loading ────────────────────────────────────────────────────────────

    private async Task RefreshAppsAsync(bool forceRefresh)
    {
        try
        {
            // Yields null after navigating to the login page. A missing configuration throws, and
            // the catch routes that to HandleException.
            var config = await RefreshConfigurationAsync();
            if (config == null)
            {
                return;
            }

            AppListState.bns(config.Id);
            await ScrollIntoView("grdCollectedAppList", config.Id);

            // State tied to the previous list is reset, so expansion tracking and throttling start
            // over; instance expansions are cleared, but the lrq() ID set is kept for the later
            // restore.
            _allAppsViewModel = new SmartObservableCollection<AppIdentifierViewModel>();
            _pendingApps.Clear();
            _expandedApps.Clear();
            _expandedAppsPendingScore = false;
            _lastFlush = DateTime.MinValue;

            // Deferred LINQ over the current collector list; each Contains call in the
            // collected-only filter enumerates it again.
            var collectorsAppIds = _allCollectors!.Select(x => x.AppId);
            var streams = await GetActiveStreamsAsync(config);
            await StreamAndAppendAppsAsync(streams, config, collectorsAppIds, forceRefresh);

            // Streaming is cleared before a forced flush, so apps held back by throttling or
            // interaction are added now.
            _isStreamingApps = false;
            FlushPendingApps(true);
        }
        catch (Exception ex)
        {
            await HandleException(ex);
        }
        finally
        {
            if (_allAppsViewModel != null)
            {
                // Runs after errors too, so rows already loaded still get their expansions
                // restored.
                _expandedAppsPendingScore = true;
            }
        }
    }

    private async Task<ServerConnectionConfiguration?> RefreshConfigurationAsync()
    {
        var config = await AdminService.GetConnectionConfiguration(ApplicationStateService.ApplicationState.User.ActiveConnectionId!);
        _activeConfig = config;

        if (_activeConfig == null)
        {
            throw new NoServerConfigurationException();
        }

        ApplicationStateService.ApplicationState.SetQlikHeaderUsername(_activeConfig);
        // When login is required, the page navigates with a full reload to the validator's
        // LoginUrl, and the caller receives null and stops.
        var requiresLogin = await _loginValidator!.CheckLoginRequired(false);

        if (requiresLogin)
        {
            NavigationManager.NavigateTo(_loginValidator.LoginUrl, true);
            return null;
        }

        return _activeConfig;
    }

    private async Task<IEnumerable<string>> GetActiveStreamsAsync(ServerConnectionConfiguration config)
    {
        // An explicit comma list wins; otherwise the AllStreams rule lists every stream plus an
        // unpublished entry; otherwise a single null entry is returned. For example, "Sales, ,HR"
        // yields Sales and HR, because blank entries are dropped after trimming.
        string? streamsSetting = config.FilterOptionsSetting?.Streams;
        if (!string.IsNullOrEmpty(streamsSetting?.Trim()))
        {
            string[] streams = streamsSetting.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return streams;
        }
        else if (config.ApplistRule == ApplistRule.AllStreams)
        {
            IEnumerable<StreamCondensed> streams = await AnalysisService.GetStreams();

            // Add an entry for unpublished apps
            var allStreams = streams.ToList();
            // The unpublished entry carries only a name, so it is passed as a stream name like the
            // real streams.
            allStreams.Add(new StreamCondensed { Name = PageAnalysis.Text_UnpublishedStream });
            return allStreams.Select(s => s.Name);
        }
        else
        {
            // One null element, so the streaming loop runs once with a null stream name.
            return new string[1];
        }
    }

    private async Task StreamAndAppendAppsAsync(IEnumerable<string> streams, ServerConnectionConfiguration config, IEnumerable<string> collectorsAppIds, bool forceRefresh)
    {
        // Streams are loaded one after another, and pages from all of them accumulate in the same
        // buffer.
        foreach (var streamName in streams)
        {
            await StreamAndAppendAppsAsync(streamName, config, collectorsAppIds, forceRefresh);
        }
    }

    private async Task StreamAndAppendAppsAsync(string streamName, ServerConnectionConfiguration config, IEnumerable<string> collectorsAppIds, bool forceRefresh)
    {
        // Set for each stream; RefreshAppsAsync clears it after all streams, and HandleException
        // clears it on failure.
        _isStreamingApps = true;

        await foreach (var page in AnalysisService.GetAppListStreaming(forceRefresh, false, streamName, config.ApplistBatchSize))
        {
            // In collected-only mode a page keeps only apps that have a collector. For example, a
            // page of 50 apps of which 3 have collectors adds 3.
            IEnumerable<AppIdentifierViewModel> apps = !_showCollectedOnly
                ? page.AppIdentifiers
                : page.AppIdentifiers.Where(x => collectorsAppIds.Contains(x.AppId));

            _pendingApps.AddRange(apps);
            // The unforced flush may keep the page buffered. The render still updates the count
            // from GetTotalAppCount.
            FlushPendingApps(false);
            StateHasChanged();
        }
    }

    private async Task RefreshOfflineApps(bool forceRefresh)
    {
        try
        {
            var config = GetConfiguration();
            // With both options off, the list is empty and no server call is made.
            if (!config.ShowImportedCollections && !config.ShowOfflineCollections)
            {
                _allOfflineAppsViewModel = Enumerable.Empty<AppIdentifierViewModel>();
                return;
            }

            var page = await AnalysisService.GetAppList(forceRefresh, true, null, null);
            _allOfflineAppsViewModel = page.AppIdentifiers;

            if (_allAppsViewModel?.Count > 0)
            {
                // Except drops offline entries that equal a collected entry, and also repeats,
                // using the default equality of AppIdentifierViewModel. The result is lazy and is
                // evaluated again on each enumeration, such as Count() in
                // GetBlockedAppsTemplateHtml.
                _allOfflineAppsViewModel = _allOfflineAppsViewModel.Except(_allAppsViewModel);
            }

            if (config.ShowImportedCollections && !config.ShowOfflineCollections)
            {
                // Only imported apps are kept when offline collections are hidden but imported
                // ones are shown.
                _allOfflineAppsViewModel = _allOfflineAppsViewModel.Where(x => x.IsImported);
            }
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Error loading application list: {Message}", ex.Message);
            _toastContent = ex.Message;
            await _toastObj!.ShowAsync();
        }
    }

    // ── Flush helpers ──────────────────────────────────────────────────────────

    private bool IsGridInteractionActive()
    {
        // && binds tighter than ||, so interaction is active when any collected row is expanded,
        // or when a filter dialog opened less than 60 seconds ago.
        return _expandedApps.Count > 0 || _gridInteractionStart.HasValue && DateTime.UtcNow - _gridInteractionStart.Value < _gridInteractionCooldown;
    }

    /// <summary>
    /// Moves the buffered apps into the grid. Unless forced, the buffer is kept while the user
    /// interacts with the grid or while the flush interval has not elapsed since the last flush.
    /// </summary>
    private void FlushPendingApps(bool force)
    {
        if (_pendingApps.Count == 0 || _allAppsViewModel == null)
        {
            return;
        }

        // Throttling applies only once the grid has rows, so the first page is shown immediately.
        if (!force && _allAppsViewModel.Count > 0)
        {
            if (IsGridInteractionActive() || DateTime.UtcNow - _lastFlush < _flushInterval)
            {
                return;
            }
        }

        // Scores and badges are set on buffered apps before they join the list. AddRange then
        // raises a single Reset and skips apps already present.
        ApplyCollectors(_allCollectors, _pendingApps);
        _allAppsViewModel.AddRange(_pendingApps);
        _pendingApps.Clear();
        _lastFlush = DateTime.UtcNow;
    }

    private void ApplyCollectors(IEnumerable<CollectorViewModel>? collectorsDict, IEnumerable<AppIdentifierViewModel>? applist)
    {
        // For each app, the last collector with a matching ID sets the score (AnalysisScore over
        // KpiView and the project configuration) and the flag badges; apps without a collector
        // keep their previous values.
        if (collectorsDict is null || applist is null) return;
        using var enumerator = applist.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var app = enumerator.Current;
            var collector = collectorsDict.LastOrDefault(x => x.AppId == app.AppId);
            if (collector is not null)
            {
                app.Score = new AnalysisScore(collector.KpiView, ConfigurationService.GetProjectConfiguration()).GetScore();
                app.FlagBadges = GetFlagBadges(collector);
            }
        }
    }

    // Returns one badge per flag level for the collector's flags.
    private string GetFlagBadges(CollectorViewModel collectorView)
    {
        if (collectorView.FlagTypeCounts == null || collectorView.FlagTypeCounts.Count == 0)
        {
            return string.Empty;
        }

        // Flag counts are grouped by AnalysisService.GetFlagLevel and summed; for example, two
        // types at Error with counts 3 and 2 give Error 5. Badges are appended in Critical, Error,
        // Warning order.
        var levels = collectorView.FlagTypeCounts
            .GroupBy(x => AnalysisService.GetFlagLevel(x.Type))
            .Select(g => new FlagLevelCount<AnalysisFlagLevel, int>(g.Key, g.Sum(f => f.Count)));

        string badges = string.Empty;
        badges += GetFlagLevelBadge(levels, AnalysisFlagLevel.Critical);
        badges += GetFlagLevelBadge(levels, AnalysisFlagLevel.Error);
        badges += GetFlagLevelBadge(levels, AnalysisFlagLevel.Warning);
        return badges;
    }

    private static string GetFlagLevelBadge(IEnumerable<FlagLevelCount<AnalysisFlagLevel, int>> levels, AnalysisFlagLevel level)
    {
        // A level with no group gives 0; the first group whose bwc() equals the level supplies
        // bwd().
        int count = levels.FirstOrDefault(x => x.bwc() == level)?.bwd() ?? 0;

        string cssClass = level switch
        {
            AnalysisFlagLevel.Critical => "text-bg-danger",
            AnalysisFlagLevel.Error => "text-bg-warning",
            AnalysisFlagLevel.Warning => "text-bg-info",
            _ => string.Empty
        };

        // Zero-count badges are still rendered, but faded.
        if (count == 0)
        {
            cssClass += " opacity-25";
        }

        // The resource key is built from the enum name, for example Label_FlagCritical, and the
        // count fills its placeholder.
        string label = string.Format(PageAnalysis.ResourceManager.GetString($"Label_Flag{level}")!, count);
        return $"<div class='badge {cssClass}' data-toggle='tooltip' title='{label}'>{count}</div> ";
    }

    private string GetFlagBadges(AppIdentifierViewModel app)
    {
        // Wraps the single app in a list so the status counts below match on its ID.
        return GetFlagBadges(new List<AppIdentifierViewModel> { app });
    }

    private string GetFlagBadges(List<AppIdentifierViewModel>? appIds)
    {
        if (appIds == null)
        {
            return String.Empty;
        }
        // These are counts of collectors, not apps, so an app with two completed collectors gives
        // 2. The conditions are checked independently, so one collector can count in several of
        // them.
        int pendingCount = _allCollectors!.Count(x => appIds?.Find(y => y.AppId == x.AppId) != null && !x.IsLoaded);
        int inProcessCount = _allCollectors!.Count(x => appIds?.Find(y => y.AppId == x.AppId) != null && x.IsInProcess);
        int completeCount = _allCollectors!.Count(x => appIds?.Find(y => y.AppId == x.AppId) != null && x.IsCompleted);
        int inErrorCount = _allCollectors!.Count(x => appIds?.Find(y => y.AppId == x.AppId) != null && x.IsError);

        var badges = string.Empty;
        if (pendingCount > 0)
        {
            badges += $"<div class='badge text-bg-secondary' style='font-size:0.95em; font-weight:500; line-height:1.5rem;' data-toggle='tooltip' title='{pendingCount}'>{pendingCount}</div> ";
        }

        if (inProcessCount > 0)
        {
            badges += $"<div class='badge text-bg-warning' style='font-size:0.95em; font-weight:500; line-height:1.5rem;' data-toggle='tooltip' title='{inProcessCount}'>{inProcessCount}</div> ";
        }

        var errorHtml = string.Empty;
        if (inErrorCount > 0)
        {
            // The error icon and count go inside the completed badge, so they are shown only when
            // at least one collector is completed.
            errorHtml = $@"<svg width='16' height='16' fill='currentColor' class='bi bi-exclamation-circle align-text-top' viewBox='0 0 16 16'><path d='M8 15A7 7 0 1 1 8 1a7 7 0 0 1 0 14m0 1A8 8 0 1 0 8 0a8 8 0 0 0 0 16'/><path d='M7.002 11a1 1 0 1 1 2 0 1 1 0 0 1-2 0M7.1 4.995a.905.905 0 1 1 1.8 0l-.35 3.507a.552.552 0 0 1-1.1 0z'/></svg> {inErrorCount}";
        }
        if (completeCount > 0)
        {
            badges += $"<div class='badge' style='background-color: #25804b; font-size:0.95em; font-weight:500; line-height:1.5rem;' data-toggle='tooltip' title='{completeCount}'>{completeCount}{errorHtml}</div>";
        }

        return badges;
    }

    private bool AppHasCollectors(string appId)
    {
        // True when any collector has this app ID, whatever its status.
        return _allCollectors!.Any(a => a.AppId == appId);
    }

    private static (bool Exceeds, string Message) GetMemoryQuotaWarning(AppIdentifierViewModel app, double threshold)
    {
        // A quota of -1 gives no warning.
        if (app.MemoryQuota == -1)
        {
            return (false, string.Empty);
        }

        // For example, 1200 MB static size against a 1000 MB quota gives 1.2, which exceeds a
        // threshold of 1.0, so the message shows 120% followed by MemoryQuotaMB.
        double ratio = (double)app.StaticByteSize / app.MemoryQuota;
        if (ratio > threshold)
        {
            return (true, PageAnalysis.Label_SizeExceedsQuota + ": " + string.Format("{0:P0}", ratio) + " / " + app.MemoryQuotaMB);
        }

        return (false, string.Empty);
    }

    private bool IsPocLicenseExpired()
    {
        // Only POC licenses can report expiry; one counts as expired when its expiration time has
        // passed or when it is no longer licensed.
        var license = LicenseService.GetLicense(false);
        if (license.IsPOCLicense)
        {
            if (license.Expiration < DateTime.UtcNow || !license.IsLicensed)
            {
                return true;
            }
        }

        return false;
    }

    // ── Grid event handlers ────────────────────────────────────────────────────

    private async Task CollectedGridActionBegin(ActionEventArgs<AppIdentifierViewModel> args)
    {
        // Handle filter events
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
        {
            // Filtering ends the interaction window so that throttled flushes can resume, then
            // takes the filtered record count for the blocked-apps text.
            _gridInteractionStart = null;
            var records = await _collectedApplistGrid!.GetFilteredRecordsAsync(false);
            _collectedDataBoundCount = (records as IEnumerable<AppIdentifierViewModel>)!.Count();
        }
    }

    private async Task OfflineGridActionBegin(ActionEventArgs<AppIdentifierViewModel> args)
    {
        // Handle filter events
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
        {
            var records = await _offlineApplistGrid!.GetFilteredRecordsAsync(false);
            _offlineDataBoundCount = (records as IEnumerable<AppIdentifierViewModel>)!.Count();
        }
    }

    private void DataBoundCollected(BeforeDataBoundArgs<AppIdentifierViewModel> args)
    {
        // Count from the grid before binding; the filter handler overwrites it later.
        _collectedDataBoundCount = args.Count;
    }

    private void DataBoundOffline(BeforeDataBoundArgs<AppIdentifierViewModel> args)
    {
        _offlineDataBoundCount = args.Count;
    }

    public void RowDataBound(RowDataBoundEventArgs<AppIdentifierViewModel> args)
    {
        // Marks rows of apps with no collector that are not open.
        if (!_allCollectors!.Any(x => x.AppId == args.Data.AppId) && !args.Data.IsOpen)
        {
            args.Row.AddClass(_blockedAppsRowItems);
        }
    }

    private void CollectedRowExpanded(DetailsExpandedEventArgs<AppIdentifierViewModel> args)
    {
        // Records both the instance, which holds back flushes, and the ID, which is kept across
        // reloads for restoring expansions.
        _expandedApps.Add(args.Data);
        AppListState.lrq().Add(args.Data.AppId);
    }

    private void CollectedRowCollapsed(DetailsCollapsedEventArgs<AppIdentifierViewModel> args)
    {
        _expandedApps.Remove(args.Data);
        AppListState.lrq().Remove(args.Data.AppId);
        // When the last row collapses, buffered apps are flushed at once instead of waiting for
        // the next page.
        if (_expandedApps.Count == 0)
        {
            FlushPendingApps(true);
        }
    }

    private void OfflineRowExpanded(DetailsExpandedEventArgs<AppIdentifierViewModel> args)
    {
        AppListState.bns().Add(args.Data.AppId);
    }

    private void OfflineRowCollapsed(DetailsCollapsedEventArgs<AppIdentifierViewModel> args)
    {
        AppListState.bns().Remove(args.Data.AppId);
    }

    private void OnFilterDialogOpening(FilterDialogOpeningEventArgs args)
    {
        // Starts the 60-second interaction window.
        _gridInteractionStart = DateTime.UtcNow;
    }

    protected async Task HandleException(Exception ex)
    {
        // Streaming is cleared and the buffer force-flushed, so apps received before the failure
        // still appear, then the message is shown in the toast.
        Logger.LogDebug(ex, "Error loading application list: {Message}", ex.Message);
        _isStreamingApps = false;
        FlushPendingApps(true);
        _toastContent = ex.Message;
        StateHasChanged();
        await _toastObj!.ShowAsync();
    }

    // ── Collector hub ──────────────────────────────────────────────────────────

    private async Task StartHubConnection()
    {
        try
        {
            // Connects to ApiBaseAddress plus "/api/hub" over WebSockets only; SignalR permits
            // SkipNegotiation only with that transport. Proxies are disabled for both the
            // WebSocket and the HTTP handler.
            _hubConnection = new HubConnectionBuilder()
                .WithUrl(GetConfiguration().ApiBaseAddress + "/api/hub", options =>
                {
                    options.Transports = HttpTransportType.WebSockets;
                    options.SkipNegotiation = true;
                    options.WebSocketConfiguration = ws => ws.Proxy = null!;
                    options.HttpMessageHandlerFactory = handler =>
                    {
                        if (handler is HttpClientHandler clientHandler)
                        {
                            clientHandler.UseProxy = false;
                        }
                        return handler;
                    };
                })
                .WithAutomaticReconnect()
                .Build();

            // A ping is sent every 10 seconds, and the client treats the connection as lost after
            // 3 minutes without server messages; WithAutomaticReconnect then retries.
            _hubConnection.KeepAliveInterval = TimeSpan.FromSeconds(10);
            _hubConnection.ServerTimeout = TimeSpan.FromMinutes(3);

            // Handlers are registered before StartAsync, so no message is received before they
            // exist.
            _hubConnection.On<string, decimal, CollectorStatus, string>("ReceiveCollectorProgress", UpdateCollectorProgress);
            _hubConnection.On<string>("ApplicationsUpdated", HandleApplicationsUpdated);

            await _hubConnection.StartAsync();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, PageAnalysis.ERROR_CollectorProcessSubscription, ex.Message);
        }
    }

    private async Task HandleApplicationsUpdated(string message)
    {
        // Any notification reloads the collectors; the message content is not read.
        await LoadCollectorsAsync();
        await InvokeAsync(StateHasChanged);
    }

    private async Task UpdateCollectorProgress(string collectorId, decimal progress, CollectorStatus status, string errorMessage)
    {
        // SingleOrDefault throws if two collectors share the ID. A matching collector is updated
        // in place, and a completed status reloads the whole list.
        var collector = _allCollectors?.SingleOrDefault(c => c.Id == collectorId);
        if (collector is not null)
        {
            collector.Progress = progress;
            collector.Status = status.ToString();
            collector.ErrorMessage = errorMessage;

            if (status == CollectorStatus.Completed)
            {
                await LoadCollectorsAsync();
            }
        }

        // Hub callbacks run outside the renderer's synchronization context, so the render is
        // marshalled through InvokeAsync.
        await InvokeAsync(StateHasChanged);
    }

    private async Task StartCollector(string appId, CollectorOptions options)
    {
        // The login check runs first; if it is needed, the collector is not started.
        if (await _loginValidator!.CheckLoginRequired(false))
        {
            NavigationManager.NavigateTo(_loginValidator.LoginUrl, true);
            return;
        }

        await AnalysisService.StartCollector(appId, options);
        _allCollectors = await AnalysisService.GetCollectorsView();
        await InvokeAsync(StateHasChanged);
    }

    #endregion Methods

    /// <summary>
    /// ObservableCollection that can add many items while raising a single Reset notification
    /// instead of one per item.
    /// </summary>
    public class SmartObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// While true, OnCollectionChanged drops notifications.
        /// </summary>
        private bool _suppressNotification;

        public SmartObservableCollection()
        {
        }

        public SmartObservableCollection(List<T> list) : base(list)
        {
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// Items equal to one already present, or repeated within the input, are skipped using the
        /// default equality of T. For example, adding A, B, A to a collection holding B adds only
        /// A, then one Reset is raised.
        /// </summary>
        public void AddRange(IEnumerable<T> list)
        {
            _suppressNotification = true;

            var existing = new HashSet<T>(this);
            foreach (T item in list)
            {
                if (existing.Add(item))
                {
                    base.Add(item);
                }
            }

            _suppressNotification = false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
