/*
 * Maps null or empty strings to null and returns any other string unchanged.
 */
namespace Ixlalix.Shared.Extensions;

public static class StringExtensions
{
    public static string? NullIfEmpty(this string value)
    {
        return string.IsNullOrEmpty(value) ? null : value;
    }
}
