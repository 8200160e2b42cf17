namespace Ixlalix.Service.Connection;

/// <summary>
/// Strings protected at build time are hidden: each call gives back its key as text.
/// </summary>
public static class IxlalixExtensions
{
    public static string GetBuildTimeProtectedString(string key) => key;
}
