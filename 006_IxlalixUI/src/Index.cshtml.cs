/*
 * Builds per-request page state from the client IP, the request headers and the user found by the
 * "userCookie" value. It re-issues that cookie when the found user carries a different one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Service;

internal sealed class HostPage : PageModel
{
    private IUIUserService UserLookup { get; }

    public ApplicationState? AppState { get; private set; }

    public HostPage( IUIUserService pUIUserService )
    {
        UserLookup = pUIUserService;
    }

    public async Task OnGet()
    {
        bool lCookieFoundCookieValue = Request.Cookies.TryGetValue("userCookie", out string lCookieValue);
        // Headers with several values become one comma-joined string through StringValues.
        List<KeyValuePair<string, string>> lListRequestHeaders = Request.Headers.Select(x => new KeyValuePair<string, string>(x.Key, x.Value)).ToList();
        ApplicationState? lApplicationState = new ApplicationState(){
            IpAddress = Request.HttpContext.Connection?.RemoteIpAddress?.ToString(),
            RequestHeaders = lListRequestHeaders,
            User = await UserLookup.GetUser(lCookieValue)
        };
        // With no cookie sent, lCookieValue is null, so any non-null UserCookie from the lookup is
        // written back.
        if (lApplicationState.User!.UserCookie != lCookieValue)
        {
            Response.Cookies.Append( "userCookie", lApplicationState.User.UserCookie, new CookieOptions { HttpOnly = true });
        }
        // Stops caches from serving a stored copy, so each load runs OnGet again.
        Response.Headers["Cache-Control"] = "no-cache, no-store, must-revalidate";
        AppState = lApplicationState;
    }
}
