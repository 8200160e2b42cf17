namespace Ixlalix.Service;

/// <summary>
/// The obfuscator's string lookup. The strings are hidden: each call gives back its key as text.
/// </summary>
internal static class bg
{
    internal static string wz(int id) => id.ToString();
}
