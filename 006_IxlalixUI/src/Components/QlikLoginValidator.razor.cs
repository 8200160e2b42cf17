/*
 * Decides whether the current user has to log in to the Qlik server for the active connection, and
 * can show a hidden modal dialog whose button forces navigation to the server's qlikauthenticate
 * endpoint. CheckLoginRequired loads the connection configuration into a field that LoginUrl later
 * reads. CheckLoginRequired must therefore run before Login or LoginUrl is used. The dialog
 * instance comes from a reference capture made during rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Connection;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components
{
    public class QlikLoginValidator : ComponentBase
    {
        /// <summary>
        /// Stays null until the component has rendered and the reference capture has run. Calling
        /// CheckLoginRequired(true) before then reaches dialog! with no instance.
        /// </summary>
        private SfDialog? dialog;

        /// <summary>
        /// Set only by CheckLoginRequired and read by LoginUrl for the connection id.
        /// </summary>
        private ServerConnectionConfiguration? connectionConfiguration;

        [Inject]
        private ILogger<QlikLoginValidator> Logger { get; set; } = null!;

        [Inject]
        private IApplicationStateService ApplicationStateService { get; set; } = null!;

        [Inject]
        private IAdminService AdminService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddComponentParameter(1, "Width", "400px");
            builder.AddComponentParameter(2, "Height", "auto");
            builder.AddComponentParameter(3, "IsModal", true);
            // The dialog starts hidden and is opened only through ShowAsync in CheckLoginRequired.
            builder.AddComponentParameter(4, "Visible", false);
            builder.AddComponentParameter(5, "Header", "Login required");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(7, "div");
                content.AddMarkupContent(8, "<p>You need to log in to the server to continue.</p>");
                content.OpenElement(9, "div");
                content.AddAttribute(10, "class", "e-footer-content");
                content.OpenComponent<SfButton>(11);
                content.AddComponentParameter(12, "Content", "Login");
                content.AddComponentParameter(13, "IsPrimary", true);
                content.AddComponentParameter(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Login));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            // Stores the rendered SfDialog instance so that code outside rendering can call
            // ShowAsync on it.
            builder.AddComponentReferenceCapture(15, value => dialog = (SfDialog)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        public async Task<bool> CheckLoginRequired(bool showDialog = false)
        {
            connectionConfiguration = await AdminService.GetConnectionConfiguration(ApplicationStateService.ApplicationState.User.ActiveConnectionId);
            Logger.LogDebug($"<{nameof(connectionConfiguration.ConnectionType)} = {connectionConfiguration?.ConnectionType.ToString() ?? "null"}");
            // Login is checked only for Qlik-login connections, or for QCS connections that use
            // OAuth2 with user impersonation. Every other connection type returns false without
            // looking at authentication.
            if (connectionConfiguration!.IsQlikLogin || (connectionConfiguration.IsQcs && connectionConfiguration.QcsAuthMethod == Ixlalix.Shared.Connection.QcsAuthMethod.OAuth2 && connectionConfiguration.QcsImpersonateUser))
            {
                bool isAuthenticated = ApplicationStateService.ApplicationState.User.QlikUser.IsAuthenticated;
                bool connectionValidated = false;
                // When the user is not authenticated, the server validation call is skipped and
                // connectionValidated stays false. Either flag being false then leads to a true
                // result.
                if (isAuthenticated)
                {
                    connectionValidated = await AdminService.ValidateConnection(connectionConfiguration.Id);
                }
                Logger.LogDebug($"<{nameof(ApplicationStateService.ApplicationState.User.QlikUser.IsAuthenticated)} = {isAuthenticated}, <{nameof(connectionValidated)} = {connectionValidated}");
                // A true result means a login is needed. For example, an authenticated user whose
                // connection fails validation still gets true, and sees the dialog if showDialog
                // is set.
                if (!isAuthenticated || !connectionValidated)
                {
                    if (showDialog)
                    {
                        await dialog!.ShowAsync();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void Login()
        {
            Logger.LogDebug($"Redirecting to <{nameof(LoginUrl)}>");
            // forceLoad true makes a full browser request instead of client-side routing, so the
            // server endpoint handles the URL.
            NavigationManager.NavigateTo(LoginUrl, true);
        }

        /// <summary>
        /// NavigationManager.BaseUri ends with a slash, so the endpoint path is appended directly,
        /// followed by the id of the connection loaded in CheckLoginRequired.
        /// </summary>
        public string LoginUrl => $"{NavigationManager.BaseUri}qlikauthenticate?connectionId={connectionConfiguration!.Id}";
    }
}
