using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components;
using Ixlalix.UI.Extensions;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.UI.Pages.Analyze;

[Layout(typeof(UI.Shared.AnalysisLayout))]
[Route("/analysis")]
[Route("/analysis/{CollectorId}")]
[Route("/analysis/{CollectorId}/{strPageView}")]
[Microsoft.AspNetCore.Authorization.Authorize(Policy = "user-policy")]
public partial class PageAnalysis : ComponentBase
{
    [Inject] private IAnalysisService Api { get; set; }
    [Inject] private IAdminService AdminApi { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private SessionState GService { get; set; }
    [Inject] IProfileService ProfileService { get; set; }
    [Parameter] public string CollectorId { get; set; }
    [Parameter] public string StrPageView { get; set; }
    [SupplyParameterFromQuery] public string FlagTargetCategory { get; set; }

    private bool loading;
    private bool hasError;
    private PageView pageView;
    private Preferences preferences;

    public string ErrorMessage { get; set; } = null;
    /// <summary>
    /// An empty string counts as no error, just like null.
    /// </summary>
    public bool HasError => ErrorMessage != null && ErrorMessage?.Length > 0;

    private CollectorViewModel collector;

    private AppInfoViewModel app;
    List<AnalysisFlagViewModel> analysisFlags;
    private SfDialog CollectionDialog;
    private LineageCollectionViewModel lineageCollection;

    private bool IsCollectionOnDemand;
    private bool LoadRequested;
    private SfToast ToastAdmin;

    private string toastTitle;
    private string toastContent;
    private string toastCSS;

    public enum ToastStatus
    {
        Info,
        Success,
        Warning,
        Error
    }

    /// <summary>
    /// Runs each time the parameters are set.
    /// Once the page is loaded, update the PageView accordingly with the 
    /// page parameter, validate the collector id and re-render if it is missing.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The base call must run first so that CollectorId and StrPageView hold the new route
        // values.
        await base.SetParametersAsync(parameters);

        // While loading is false this is skipped, because OnInitializedAsync parses the view
        // itself. This branch handles later route changes on the same page instance.
        if (loading && StrPageView != null)
        {
            // The parse ignores case. An unknown view name leaves the current pageView unchanged.
            if (Enum.TryParse(StrPageView, true, out PageView viewTemp))
                pageView = viewTemp;

            var coll = await Api.GetCollector(CollectorId);
            hasError = coll is null;

            if (hasError)
            {
                StateHasChanged();
            }
            else
            {
                collector = coll;
                analysisFlags = (await Api.GetViewAsync<AnalysisFlagViewModel>(CollectorId, true, KpiScope.AllData)).ToList();
                app = (await Api.GetViewAsync<AppInfoViewModel>(CollectorId, true, KpiScope.AllData)).FirstOrDefault();
                lineageCollection = (await Api.GetViewAsync<LineageCollectionViewModel>(CollectorId, true, KpiScope.AllData)).FirstOrDefault();
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Hook for the first initialisation of the page, load all the collector data.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (!loading)
        {
            var temp = await Api.GetCollector(CollectorId);
            hasError = temp is null;

            if (!hasError)
            {
                GetFromDataModel();
                // The collector is fetched again here, and this result decides readiness and is
                // kept for rendering.
                var collector = await Api.GetCollector(CollectorId);

                // If the collection is not ready, redirect to the app list with the data connection params.
                if (collector == null || !collector.IsReady)
                {
                    // Initialise the URL to the app list.
                    string redirectUrl = "/applist";

                    if (collector != null)
                    {
                        // Build the query string for data connection and app ID.
                        List<string> queryParams = new();

                        // Find the matching server connection configuration.
                        var serverConfigs = await AdminApi.GetServerConnectionList(null);
                        var headerServer = ResolveHeaderServer(serverConfigs, collector);
                        if (headerServer != null)
                        {
                            // Values are escaped so ids that contain '&', '=' or path separators
                            // cannot break the query string.
                            queryParams.Add("connectionId=" + Uri.EscapeDataString(headerServer.Id));
                        }

                        // Encode the AppId, if any.
                        if (!string.IsNullOrEmpty(collector.AppId))
                        {
                            queryParams.Add("appId=" + Uri.EscapeDataString(collector.AppId));
                        }

                        // Append the query string to the redirect URL.
                        if (queryParams.Count > 0)
                        {
                            redirectUrl += "?" + string.Join("&", queryParams);
                        }
                    }

                    // This is client-side navigation that keeps history. The return skips the data
                    // load, so loading stays false for this instance.
                    Navigation.NavigateTo(redirectUrl, false, false);
                    return;
                }

                // Load the analysis data from the API.
                var td0 = await Api.GetViewAsync<AnalysisFlagViewModel>(CollectorId, true, KpiScope.AllData);
                // The findings are materialised once, so rendering does not re-enumerate the API
                // result.
                analysisFlags = td0.ToList();
                var td2 = await Api.GetViewAsync<AppInfoViewModel>(CollectorId, true, KpiScope.AllData);
                // App and lineage are null when the API returns no rows, and the markup must
                // tolerate that.
                app = td2.FirstOrDefault();
                this.collector = collector;
                var td5 = await Api.GetViewAsync<LineageCollectionViewModel>(CollectorId, true, KpiScope.AllData);
                lineageCollection = td5.FirstOrDefault();
                GService.MarkDefaultServer();
            }
            // This is set even when the collector lookup failed, so SetParametersAsync only
            // re-reads route changes after the first initialisation.
            loading = true;
        }

        if (loading && StrPageView != null)
        {
            if (Enum.TryParse(StrPageView, true, out PageView viewTemp))
                pageView = viewTemp;
        }
    }

    /// <summary>
    /// Loads the user preferences after the first render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Preferences stay null until after the first render, so the initial markup must
            // handle their absence. The explicit re-render shows them once loaded.
            preferences = await ProfileService.GetPreferences();
            StateHasChanged();
        }
    }

    public void FireChange()
    {
        StateHasChanged();
    }

    private void GetFromDataModel()
    {
        NavigationManager nm = this.Navigation;
        nm.TryGetQueryString<bool>("fromDataModel", out IsCollectionOnDemand);
    }

    private void OpenCollectionDialog()
    {
        CollectionDialog.ShowAsync();
    }

    private async Task ReportLoadError(LoadAnalysisResult loadResult)
    {
        // A missing message is replaced so the toast never shows an empty body.
        string message = loadResult.Message ?? "Unknown error";
        await ShowToast("Collection can not be loaded", message, ToastStatus.Warning);
    }

    /// <summary>
    /// Show the admin toast.
    /// </summary>
    private async Task ShowToast(string title, string message, ToastStatus status)
    {
        toastTitle = title;
        toastContent = message;
        // Any status not listed, Info included, falls back to the info style.
        toastCSS = status switch
        {
            ToastStatus.Success => "e-toast-success",
            ToastStatus.Warning => "e-toast-warning",
            ToastStatus.Error => "e-toast-danger",
            _ => "e-toast-info"
        };

        // The title, content and style are rendered before the toast opens, so it does not show
        // the previous values. InvokeAsync allows calls from outside the renderer's context.
        await InvokeAsync(() => StateHasChanged());

        // The toast reference is null until the component has rendered it.
        if (ToastAdmin != null)
            await ToastAdmin.ShowAsync();
    }

    /// <summary>
    /// Finds the server connection configuration to pin the top-bar back-link to, so it keeps the
    /// same credentials as when the collection was loaded.
    /// </summary>
    private static ServerConnectionConfiguration ResolveHeaderServer(List<ServerConnectionConfiguration> serverConfigs, CollectorViewModel collector)
    {
        // The order of preference is: same host as the collection, then the desktop connection,
        // then the only connection. A null result leaves headerServer out of the status-page
        // query.
        if (serverConfigs == null || serverConfigs.Count == 0)
        {
            return null;
        }

        // Same Qlik Server as the app the collector loaded from.
        if (!string.IsNullOrEmpty(collector.CollectionServer))
        {
            // Host matching ignores case, so a collection server recorded as "QLIK01" still
            // matches a configuration host "qlik01". The first match wins when several share a
            // host.
            var byServer = serverConfigs.FirstOrDefault(c => string.Equals(c.Host, collector.CollectionServer, StringComparison.OrdinalIgnoreCase));
            if (byServer != null)
            {
                return byServer;
            }
        }

        // The configured Qlik Desktop connection, for apps that live on the local machine.
        if (collector.QlikPlatform == QlikPlatform.QlikDesktop || IsDesktopAppPath(collector.AppId))
        {
            var desktop = serverConfigs.FirstOrDefault(c => c.IsDesktop);
            if (desktop != null)
            {
                return desktop;
            }
        }

        // Single configured connection: use it.
        return serverConfigs.Count == 1 ? serverConfigs[0] : null;
    }

    /// <summary>
    /// Whether the app id is a local Qlik Desktop file path.
    /// </summary>
    private static bool IsDesktopAppPath(string appId)
    {
        if (string.IsNullOrEmpty(appId))
        {
            return false;
        }

        // A path such as "C:\apps\sales.qvf" matches on either test. "D:\x" matches only on the
        // drive-letter pattern. The length check keeps the indexing within bounds for ids shorter
        // than three characters.
        return appId.EndsWith(".qvf", StringComparison.OrdinalIgnoreCase) ||
               (appId.Length >= 3 && appId[1] == ':' && appId[2] == '\\');
    }
}
