namespace Ixlalix.Service;

public static class IsOneOfExtensions
{
    /// <summary>
    /// True when the text equals one of the choices (ordinal comparison).
    /// </summary>
    public static bool IsOneOf(this string value, params string[] choices) => choices.Contains(value);
}
