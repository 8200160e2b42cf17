/*
 * Middleware that starts a Windows (Negotiate/NTLM) login for requests that are not yet
 * authenticated. OPTIONS requests and signed-in users pass straight through. A request to the
 * Windows login path, or one carrying the SetPrincipalUser cookie set to "true", gets a 401
 * challenge and the pipeline stops there. Anything else passes on. The first challenge sets that
 * cookie for one minute, so while it lives every unauthenticated request is challenged, whatever
 * its path.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Ixlalix.UI.Authentication
{
    public class NtlmAuthMiddleware : IMiddleware
    {
        public async Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            // An absent cookie leaves the value null, which never equals "true".
            context.Request.Cookies.TryGetValue(AuthenticationConstants.SetPrincipalUser, out var setPrincipalCookie);

            if (context.Request.Method == HttpMethods.Options)
            {
                await next.Invoke(context);
            }
            else if (context.User.Identity != null && context.User.Identity.IsAuthenticated)
            {
                await next.Invoke(context);
            }
            else if (context.Request.Path != null && context.Request.Path.Equals(AuthenticationConstants.LoginWindowsPath)
                     || setPrincipalCookie == "true")
            {
                // https://github.com/dotnet/aspnetcore/issues/21924
                context.Response.StatusCode = (int)System.Net.HttpStatusCode.Unauthorized;
                context.Response.Headers.WWWAuthenticate = new Microsoft.Extensions.Primitives.StringValues(
                new string[] { "Negotiate", "NTLM" });
                // Echoing the request's Connection header keeps the client's keep-alive choice,
                // which the connection-bound NTLM handshake relies on.
                context.Response.Headers[Microsoft.Net.Http.Headers.HeaderNames.Connection] =
                    context.Request.Headers[Microsoft.Net.Http.Headers.HeaderNames.Connection];
                if (setPrincipalCookie != "true")
                {
                    // SetPrincipalUser Set to True on the client side so access denied error is not thrown
                    // Hack to get negotiate login back to work
                    context.Response.Cookies.Append(AuthenticationConstants.SetPrincipalUser, "true", new Microsoft.AspNetCore.Http.CookieOptions()
                    { HttpOnly = true, MaxAge = TimeSpan.FromMinutes(1) });
                }
                //Do not call next, otherwise infinity loop
            }
            else
            {
                await next.Invoke(context);
            }
        }
    }
}
