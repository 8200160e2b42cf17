/*
 * Blazor page that selects a server connection for the signed-in user and shows its app list, from
 * which collectors are started. On initialisation it counts the configured connections: with one
 * it picks it; otherwise it asks the analysis service for the current configuration. It then loads
 * the collector views and applies the choice through OnConnectionSelected. Since Blazor runs
 * OnParametersSetAsync after OnInitializedAsync, a connectionId in the query string is applied
 * last and overrides that choice. OnConnectionSelected updates the shared application state, saves
 * the user and refreshes the app list.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Notifications;

namespace Ixlalix.UI.Pages.Analyze
{
    [Authorize(Policy = "user-policy")]
    [Layout(typeof(ApplistLayout))]
    [Route(@"/applist")]
    public partial class PageApplist
    {
        private string? _connectionId;
        private string? _appId;
        private bool _initialised = false;

        private QlikLoginValidator? QlikLoginValidator;
        private IEnumerable<CollectorViewModel>? CollectorViewModels;
        private AppList AppList { get; set; } = null!;
        private SfToast ErrorToast { get; set; } = null!;
        [Inject]
        private IUIUserService UserService { get; set; } = null!;
        [Inject]
        private IApplicationStateService ApplicationState { get; set; } = null!;
        [Inject]
        private IIxlalixConfigurationService ConfigurationService { get; set; } = null!;
        [Inject]
        private ILicenseAdminService LicenseAdminService { get; set; } = null!;
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        private IAdminService AdminService { get; set; } = null!;
        [Inject]
        private IAnalysisService AnalysisService { get; set; } = null!;

        [Parameter]
        [SupplyParameterFromQuery(Name = @"connectionId")]
        public string? ConnectionId
        {
            get => _connectionId;
            set => _connectionId = value;
        }

        [Parameter]
        [SupplyParameterFromQuery(Name = @"appId")]
        public string? AppId
        {
            get => _appId;
            set => _appId = value;
        }

        protected override async Task OnParametersSetAsync()
        {
            // Only a non-blank connectionId triggers a lookup. An id that matches no configured
            // connection is ignored, and the current selection stays.
            if (!string.IsNullOrWhiteSpace(ConnectionId))
            {
                var configurations = await AdminService.GetServerConnectionList();
                var config = configurations.FirstOrDefault(a => a.Id == ConnectionId);
                if (config != null)
                    await OnConnectionSelected(config);
            }
            await base.OnParametersSetAsync();
        }

        protected override async Task OnInitializedAsync()
        {
            var count = await AdminService.GetServerConnectionCount();

            // No server connections defined, go to the connection configuration.
            if (count == 0)
                NavigationManager.NavigateTo(@"/serverconnection", true, true);

            var baseUri = NavigationManager.BaseUri;
            var relativePath = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);

            ServerConnectionConfiguration? config = null;
            try
            {
                // If there is only one connection configured
                // just select it.
                if (count == 1)
                {
                    var configurations = await AdminService.GetServerConnectionList();
                    config = configurations.FirstOrDefault();
                }
                else
                    config = await AnalysisService.GetCurrentConnectionConfiguration();

                var temp = await AnalysisService.GetCollectorsView();
                CollectorViewModels = temp;
                // Marked initialised once the collectors are loaded, before the connection is
                // applied. If anything above throws, the flag stays false.
                _initialised = true;

                // A null config here clears the user's active connection rather than skipping the
                // call.
                await OnConnectionSelected(config);
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. The page keeps whatever state was set
                // before the exception.
                Console.WriteLine(ex.Message);
            }
        }

        private async Task GetCollectors()
        {
            var temp = await AnalysisService.GetCollectorsView();
            CollectorViewModels = temp;
        }

        private async Task SelectApp(string appid, CollectorOptions options)
        {
            var loginRequired = await QlikLoginValidator.CheckLoginRequired(false);

            if (loginRequired)
            {
                // forceLoad makes a full browser navigation to the login URL. The return ensures
                // no collector is started without a login.
                NavigationManager.NavigateTo(QlikLoginValidator.LoginUrl, true);
                return;
            }

            await AnalysisService.StartCollector(appid, options);
            // The collector views are reloaded so the new collector appears, then the component is
            // re-rendered on the renderer's context.
            await GetCollectors();
            await InvokeAsync(StateHasChanged);
        }

        public async Task OnConnectionSelected(ServerConnectionConfiguration? config)
        {
            var user = ApplicationState?.ApplicationState?.User;
            if (user != null)
            {
                if (config != null)
                {
                    // The Qlik user is replaced only when the connection actually changes.
                    // Reselecting the active connection keeps the existing Qlik user.
                    if (user.ActiveConnectionId != config.Id)
                    {
                        var connectionUser = AdminService.FindConnectionUser(user.UserCookie, config.Id);
                        if (connectionUser != null)
                        {
                            user.QlikUser = connectionUser;
                        }
                        else
                        {
                            // Setup as a guest
                            user.QlikUser = new Ixlalix.Shared.Model.User.QlikUser();
                        }
                        // For example, switching from connection "A" to "B" looks up the user's
                        // account for "B" and sets ActiveConnectionId to "B". If no account is
                        // found, a new guest QlikUser is used instead.
                        user.ActiveConnectionId = config.Id;
                    }
                }
                else
                    user.ActiveConnectionId = null;

                // The user is saved on every call, even when nothing changed.
                await UserService.SaveUser(user, false);

                ApplicationState.ApplicationState.ServerConnectionConfiguration = config;

                // AppList may still be unset when this runs during initialisation. In that case
                // the refresh is skipped.
                if (AppList != null)
                {
                    await AppList.RefreshApplist(false);
                }
            }
        }
    }
}
