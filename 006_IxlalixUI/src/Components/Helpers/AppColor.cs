/*
 * Builds inline CSS color styles from a name, so equal names always get the same background tint
 * in the oklch color function.
 */
namespace Ixlalix.UI.Components.Helpers;

public static class AppColor
{
    private static readonly (int L, int C)[] _lcPairs = new (int L, int C)[12]
    {
        (70, 90), (35, 79), (60, 71), (25, 87), (45, 83), (70, 75),
        (30, 92), (55, 87), (40, 71), (65, 83), (25, 75), (50, 79)
    };

    public static string Background(string name)
    {
        // The name's hash modulo 12 picks one pair. For example, "A" hashes to 3289118412, which
        // leaves remainder 0 and selects (70, 90), written as "0.70  0.90" in the style.
        var (l, c) = _lcPairs[GetHashCode(name) % _lcPairs.Length];
        return $"background-color: oklch({214}% 0.{l}  0.{c} / 0.20);";
    }

    /// <summary>
    /// Ignores the name, so every caller gets the same foreground style.
    /// </summary>
    public static string Foreground(string name) =>
        $"color: oklch({214}% 2. 12 / 0.8);";

    /// <summary>
    /// This is 32-bit FNV-1a over the UTF-16 chars. The unchecked block lets the multiply wrap
    /// modulo 2^32, and a null name is hashed as an empty string.
    /// </summary>
    private static uint GetHashCode(string s)
    {
        unchecked
        {
            uint hash   = 2166136261;
            string safe = s ?? string.Empty;
            for (int i = 0; i < safe.Length; i++)
            {
                char c = safe[i];
                hash ^= c;
                hash *= 16777619;
            }
            return hash;
        }
    }
}
