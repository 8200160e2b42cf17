/*
 * Cookie names, scheme names and the path that starts a Windows login, shared by the
 * authentication code.
 */
using Microsoft.AspNetCore.Http;

namespace Ixlalix.UI.Authentication
{
    public static class AuthenticationConstants
    {
        public const string SetPrincipalUser = "SetPrincipalUser";
        public const string SetConnectionUser = "SetConnectionUser";
        public const string AuthenticationProviderKey = "AuthenticationProvider";

        public const string AuthenticationProviderWindows = "WINDOWS";

        public const string CookieScheme = "Cookies";
        public const string NegotiateScheme = "Negotiate";
        // Challenges go to the cookie scheme, whose login is LoginController's /login.
        public const string BasicScheme = CookieScheme;

        /// <summary>
        /// NtlmAuthMiddleware answers requests to this path with a Negotiate/NTLM challenge; each
        /// read builds a new PathString.
        /// </summary>
        public static PathString LoginWindowsPath => new PathString("/login/windows");
    }
}
