namespace Ixlalix.UI.Authentication;

/// <summary>
/// The policy scheme that forwards each request to the Negotiate or the cookie scheme.
/// </summary>
public static class CombinedAuthPolicy
{
    public const string AuthenticationSchemeName = "CombinedAuthPolicy";
}
