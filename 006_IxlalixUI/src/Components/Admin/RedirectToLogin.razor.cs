/*
 * Decides at initialization whether to send the user to the login page or to show a message, and
 * renders one element holding that message. With no-authentication mode off and UI security
 * allowed, it forces a full-page load of the login path and passes the current URI as the
 * return-URL parameter. With no-authentication mode on, it stores a resource text that the render
 * shows instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components.Admin;

/// <summary>
/// This component redirects users to the login path if security is enabled, or shows relevant text if authentication is turned off
/// </summary>
public class RedirectToLogin : ComponentBase
{
	/// <summary>
	/// Stays empty when neither branch in OnInitializedAsync applies, so the element renders with
	/// no text.
	/// </summary>
	private string _noLoginMessage = string.Empty;

	[CascadingParameter] private Task<AuthenticationState>? AuthenticationState { get; set; }
	[Inject] IAdminService service {get;set;}
	[Inject] IIxlalixConfigurationService confService {get;set;}
	[Inject] NavigationManager navigationManager {get;set;}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, StringTable.bhg(-874727064));
		builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874729872));
		builder.AddContent(2, _noLoginMessage);
		builder.CloseElement();
	}

	protected override async Task OnInitializedAsync()
	{
		var configuration = confService.GetConfiguration();
		if (!configuration.UseAuthenticationNone && configuration.Features.UiSecurityAllowed)
		{
			// The second argument is forceLoad, so the browser does a full load of the login URL
			// rather than client-side routing.
			navigationManager.NavigateTo($"{Resources.Pages.Login.PathLogin}?{Resources.Pages.Login.PathLoginReturnUrlParameter}={navigationManager.Uri}{StringTable.bhg(-874729685)}", true);
		}
		else if (configuration.UseAuthenticationNone)
		{
			_noLoginMessage = Resources.RedirectToLogin.RedirectToLogin_Text_InvalidLicense;
		}
	}
}
