/*
 * Signs the user in to a Qlik server connection, or takes the Windows path, then sends them back
 * to the page that asked. On load it either starts the login for the connection named in the
 * query, or builds a list of connections from configuration and shows a drop-down. Picking an
 * entry, or the only eligible entry when function is "login", calls HandleConnectionChange. That
 * method registers this component with JavaScript and sends the browser to the server's login
 * page; the script later calls SetUser with a JSON result. SetUserFromLogin stores the Qlik user
 * in application state and navigates according to function and returnUrl.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;
using System.Text.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;

namespace Ixlalix.UI.Pages.Analyze;

[Layout(typeof(Shared.AnalysisLayout))]
[Route("/qlikauthenticate")]
public class PageQlikAuthenticate : ComponentBase, IDisposable
{
    /// <summary>
    /// Query values read by the page. returnUrl is where the user goes after sign-in, function
    /// picks what happens then, and connectionId preselects a connection.
    /// </summary>
    [Parameter, SupplyParameterFromQuery]
    public string returnUrl { get; set; }
    [Parameter, SupplyParameterFromQuery]
    public string function { get; set; }
    [Parameter, SupplyParameterFromQuery]
    public string connectionId { get; set; }

    /// <summary>
    /// Created in HandleConnectionChange and passed to the "loginAnonymous" script so JavaScript
    /// can call SetUser on this instance. Dispose releases it; it stays null on the Windows path
    /// and while the picker is showing.
    /// </summary>
    public DotNetObjectReference<PageQlikAuthenticate> objectRef;

    #region Inject services

    [Inject]
    private IUIUserService _userService { get; set; }
    [Inject]
    private IApplicationStateService _appState { get; set; }
    [Inject]
    private IQlikAuthService _authService { get; set; }
    [Inject]
    private IAdminService _dataService { get; set; }
    [Inject]
    private IIxlalixConfigurationService _configService { get; set; }
    [Inject]
    private NavigationManager _navigationManager { get; set; }
    [Inject]
    private IJSRuntime _js { get; set; }
    [Inject]
    private ILogger<PageQlikAuthenticate> _logger { get; set; } = default!;

    #endregion

    #region State Variables

    /// <summary>
    /// Always rendered in the login-error div, so an empty string shows no message.
    /// </summary>
    private string _errorMessage = string.Empty;
    private List<ServerConnectionConfiguration> _connections = new List<ServerConnectionConfiguration>();
    /// <summary>
    /// Set once the connection list is built. Together with an empty connectionId it decides
    /// whether the picker is rendered.
    /// </summary>
    private bool _loginSelect = false;
    /// <summary>
    /// Shows the "logging in" panel with its Cancel button while the browser is being sent to the
    /// server login page.
    /// </summary>
    private bool _loggingIn = false;
    private SfDropDownList<string, ServerConnectionConfiguration> _connectionDropDown;

    #endregion

    #region Component Initialization

    protected override async Task OnInitializedAsync()
    {
        // A connectionId in the query skips the picker and starts the login at once. If the
        // connection can't be found, only the error text is shown.
        if (!string.IsNullOrEmpty(connectionId))
        {
            var curConnection = await _dataService.GetConnectionConfiguration(connectionId);
            if (curConnection != null)
            {
                await HandleConnectionChange(curConnection);
            }
            else
            {
                _errorMessage = Resources.Pages.Analyze.PageQlikAuthenticate.Error_NoConnection;
            }
        }
        else
        {
            if (_configService.GetConfiguration().UseAuthenticationWindows)
            {
                // A pseudo-connection whose Id "W" is the marker HandleConnectionChange checks for
                // Windows sign-in.
                _connections.Add(new ServerConnectionConfiguration() { Id = "W", Name = Resources.Pages.Analyze.PageQlikAuthenticate.Text_Login_WindowAuthentication, UseForLogin = true });
            }
            if (_configService.GetConfiguration().UseAuthenticationQlik)
            {
                _connections.AddRange(await _dataService.GetServerConnectionList());
            }
            if (function == "login")
            {
                // In login mode only connections flagged for login and able to be used for login
                // remain. With exactly one left, the login starts without asking.
                _connections = _connections.Where(x => x.UseForLogin && x.CanUseForLogin).ToList();
                if (_connections.Count == 1)
                {
                    var conn = _connections.First();
                    // Setting connectionId hides the picker on render, and SetUserFromLogin later
                    // sends this id to the server.
                    connectionId = conn.Id;
                    await HandleConnectionChange(conn);
                }
            }
            _loginSelect = true;
        }
    }

    #endregion

    #region Connection Handling

    /// <summary>
    /// Handles the drop-down's ValueChange. A null ItemData, for example when the selection is
    /// cleared, is ignored. _connectionDropDown is set by the render's reference capture before any
    /// selection can fire.
    /// </summary>
    private async Task HandleConnectionChange(ChangeEventArgs<string, ServerConnectionConfiguration> args)
    {
        if (args.ItemData != null)
        {
            var selectedConnection = args.ItemData;
            connectionId = selectedConnection.Id;

            await _connectionDropDown.HidePopupAsync();
            await HandleConnectionChange(selectedConnection);
        }
    }

    /// <summary>
    /// Windows sign-in does not call the server login page. It reloads the site root and keeps
    /// returnUrl, when there is one, as a query value.
    /// </summary>
    private async Task HandleConnectionChange(ServerConnectionConfiguration authServer)
    {
        // Forcing a reload means the Windows login is handled by the root page's full load rather
        // than by this component. For example, a returnUrl of "/applist" becomes
        // "/?returnUrl=/applist".
        if (authServer.Id == "W")
        {
            _logger.LogDebug("Redirecting to {returnUrl}");
            _navigationManager.NavigateTo($"/{(string.IsNullOrEmpty(returnUrl) ? string.Empty : $"?returnUrl={returnUrl}")}", true);
            return;
        }
        _loggingIn = true;

        objectRef = DotNetObjectReference.Create(this);
        await _js.InvokeVoidAsync("loginAnonymous", objectRef);

        // Static-header connections get the decrypted web integration id as identity on the host's
        // login page. Other types use a nonce from the data service on the proxy URL. In both
        // cases JavaScript opens the page in the same tab.
        if (authServer.ConnectionType == ServerConnectionType.StaticHeader)
        {
            await _js.InvokeVoidAsync("redirectTo", $"{authServer.Host}/login?identity={DataProtection.Unprotect(authServer.WebIntegrationId)}", "_self");
        }
        else
        {
            string nonce = _dataService.GetNonce();
            await _js.InvokeVoidAsync("redirectTo", $"{authServer.GetProxyUrl()}/login?identity={nonce}", "_self");
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Clears the active connection so the abandoned one is not reused, then forces a full reload
    /// of the app list.
    /// </summary>
    private void Cancel_OnClick()
    {
        if(_appState?.ApplicationState?.User?.ActiveConnectionId != null)
        {
            _appState.ApplicationState.User.ActiveConnectionId = null;
        }
        _navigationManager.NavigateTo("/applist", true);
    }

    /// <summary>
    /// Called from JavaScript under the name "SetUser" with the login page's JSON result. Property
    /// names match case-insensitively, and the result sits under IxlalixLoginResult.
    /// </summary>
    [JSInvokable("SetUser")]
    public async void SetUserFromLogin(string text)
    {
        try
        {
            string jsonString = text.ToString();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            LoginResult? loginResult = JsonSerializer.Deserialize<LoginResultMessage>(jsonString, options)?.IxlalixLoginResult;
            // A result counts as successful only if both ErrorCode and ErrorMessage are null. On
            // failure ErrorMessage is shown when not empty, otherwise ErrorCode.
            if (loginResult.ErrorCode == null && loginResult.ErrorMessage == null)
            {
                BaseResponse<QlikUserProperties> res = await _authService.GetUserForTempFile(loginResult.UserTempFileId, connectionId, loginResult.QlikUserId);
                if (res.IsSuccessful)
                {
                    var curUser = _appState.ApplicationState?.User;
                    if (curUser == null)
                    {
                        _errorMessage = "Something went wrong, please try again";
                        StateHasChanged();
                        return;
                    }
                    // The Qlik identity is written onto the current user, registered for this
                    // connection and user cookie, and saved before any navigation, so the target
                    // page already sees it.
                    curUser.QlikUser.UserName = res.Data.UserId;
                    curUser.QlikUser.UserIdId = res.Data.UserIdId;
                    curUser.QlikUser.IsAuthenticated = true;
                    _dataService.AddConnectionUser(curUser.UserCookie, connectionId, curUser.QlikUser);
                    await _userService.SaveUser(curUser);

                    // For both functions a non-empty returnUrl must resolve to this site's own
                    // scheme, host and port. Otherwise the user stays here with an error.
                    if ((function == "login" || function == "closeModelDialog") && !string.IsNullOrEmpty(returnUrl) && !IsLocalUrl(returnUrl))
                    {
                        _errorMessage = "Invalid return URL";
                        StateHasChanged();
                    }
                    else if (function == "login")
                    {
                        // Close the wizard as this is just a login request
                        string curTicket = _authService.PushTicket(res.Data);
                        // The pushed ticket travels as a query value. With returnUrl "/report" the
                        // browser loads "/report?ticket=<ticket>".
                        _navigationManager.NavigateTo($"{returnUrl}?ticket={curTicket}", true);
                    }
                    else if (function == "closeModelDialog")
                    {
                        // With no returnUrl nothing navigates, and the page stays as it is.
                        if (string.IsNullOrEmpty(returnUrl))
                        {
                            return;
                        }
                        _logger.LogDebug("Redirecting to {returnUrl}");
                        if (string.IsNullOrEmpty(connectionId))
                        {
                            _navigationManager.NavigateTo(returnUrl, true);
                            return;
                        }
                        // The chosen connectionId is written into returnUrl's query so the target
                        // page knows which connection was signed in.
                        _navigationManager.NavigateTo(WebHelper.SetQueryParameter(returnUrl, "connectionId", connectionId), true);
                    }
                    else
                    {
                        _errorMessage = "Unknow function requested";
                        StateHasChanged();
                    }
                }
                else
                {
                    _errorMessage = res.Message; 
                    StateHasChanged();
                }
            }
            else
            {
                _errorMessage = !string.IsNullOrEmpty(loginResult.ErrorMessage) ? loginResult.ErrorMessage : loginResult.ErrorCode;
                StateHasChanged();
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Resolves url against the app's base URI and compares the scheme, user info, host and port
    /// parts, ignoring case. A relative path such as "/applist" always matches, while an absolute
    /// URL on another host does not. An unparsable URL counts as not local.
    /// </summary>
    private bool IsLocalUrl(string url)
    {
        try
        {
            Uri target = _navigationManager.ToAbsoluteUri(url);
            Uri baseUri = new Uri(_navigationManager.BaseUri);
            return string.Equals(target.GetLeftPart(UriPartial.Authority), baseUri.GetLeftPart(UriPartial.Authority), StringComparison.OrdinalIgnoreCase);
        }
        catch (UriFormatException)
        {
            return false;
        }
    }
    #endregion

    #region Rendering

    /// <summary>
    /// Blazor's diff matches frames by these fixed sequence numbers, so each call site must keep
    /// its own constant number. The numbers 10 to 16 are shared with the drop-down's child-content
    /// method and its reference capture.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The picker appears only after the list is built and while no connection is chosen. Once
        // connectionId is set, even by auto-selection, it disappears.
        if (string.IsNullOrEmpty(connectionId) & _loginSelect)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "login-panel");
            __builder.OpenElement(2, "h4");
            __builder.AddContent(3, Resources.Pages.Analyze.PageQlikAuthenticate.Text_LoginToIxlalix);
            __builder.CloseElement();
            // With Windows and Qlik authentication both turned off in configuration, or no
            // connection passing the login filter, only this message is shown.
            if (_connections.Count == 0)
            {
                __builder.AddMarkupContent(4, "<p>No connections available.</p>");
            }
            else
            {
                __builder.OpenComponent<SfDropDownList<string, ServerConnectionConfiguration>>(5);
                __builder.AddComponentParameter(6, "DataSource", (IEnumerable<ServerConnectionConfiguration>)_connections);
                __builder.AddComponentParameter(7, "Placeholder", Resources.Pages.Analyze.PageQlikAuthenticate.Text_Login_Select);
                __builder.AddComponentParameter(8, "Width", "300px");
                __builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildConnectionDropDownContent);
                // Stores the rendered drop-down instance so the selection handler can close its
                // popup.
                __builder.AddComponentReferenceCapture(16, CaptureConnectionDropDown);
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
        if (_loggingIn)
        {
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "login-panel");
            __builder.AddContent(19, Resources.Pages.Analyze.PageQlikAuthenticate.Text_LoggingIn);
            __builder.AddMarkupContent(20, "<br>");
            __builder.OpenComponent<SfButton>(21);
            __builder.AddComponentParameter(22, "Content", Resources.Pages.Analyze.PageQlikAuthenticate.Button_Cancel);
            __builder.AddComponentParameter(23, "CssClass", "e-primary");
            __builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel_OnClick));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        __builder.OpenElement(25, "div");
        __builder.AddAttribute(26, "class", "login-error");
        __builder.AddContent(27, _errorMessage);
        __builder.CloseElement();
    }

    /// <summary>
    /// Renders the drop-down's child content. The field settings map the drop-down's text and value
    /// to Name and Id. The events component routes ValueChange to the ChangeEventArgs overload of
    /// HandleConnectionChange.
    /// </summary>
    private void BuildConnectionDropDownContent(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<DropDownListFieldSettings>(10);
        __builder.AddComponentParameter(11, "Text", "Name");
        __builder.AddComponentParameter(12, "Value", "Id");
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n                            ");
        __builder.OpenComponent<DropDownListEvents<string, Ixlalix.Shared.Connection.ServerConnectionConfiguration>>(14);
        __builder.AddComponentParameter(15, "ValueChange", RuntimeHelpers.TypeCheck<EventCallback<ChangeEventArgs<string, ServerConnectionConfiguration>>>(EventCallback.Factory.Create<ChangeEventArgs<string, ServerConnectionConfiguration>>(this, HandleConnectionChange)));
        __builder.CloseComponent();
    }

    private void CaptureConnectionDropDown(object __value)
    {
        _connectionDropDown = (SfDropDownList<string, ServerConnectionConfiguration>)__value;
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Unregisters the JavaScript login hook before releasing the object reference. If the circuit
    /// has already gone, the disconnect error is ignored so the reference is still disposed.
    /// </summary>
    public async void Dispose()
    {
        try
        {
            await _js.InvokeVoidAsync("removeLoginAnonymous");
        }
        catch (JSDisconnectedException)
        {
        }
        objectRef?.Dispose();
    }

    #endregion

    /// <summary>
    /// JSON envelope sent by the login script. SetUserFromLogin reads only IxlalixLoginResult from
    /// it.
    /// </summary>
    public class LoginResultMessage
    {
        public LoginResult IxlalixLoginResult { get; set; }

    }
    /// <summary>
    /// Of these fields, only the error fields, QlikUserId and UserTempFileId are read here. The
    /// temp file id and Qlik user id are passed to GetUserForTempFile.
    /// </summary>
    public class LoginResult
    {
        public string ErrorMessage { get; set; }
        public string ErrorCode { get; set; }
        public string QlikUserId { get; set; }
        public string QlikUserDirectory { get; set; }
        public string QlikUserEmail { get; set; }
        public string QlikUserName { get; set; }
        public string UserTempFileId { get; set; }
    }
}
