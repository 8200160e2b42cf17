using Ixlalix.Shared.Model.Extended;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace Ixlalix.UI.Extensions;

/// <summary>
/// Extensions to NavigationManager.
/// </summary>
public static class NavigationManagerExtensions
{
    #region Methods

    /// <summary>
    /// Returns the specified query string value, deserialized as the generic type.
    /// </summary>
    /// <typeparam name="T">The type of the value to return.</typeparam>
    /// <param name="navManager">The NavigationManager.</param>
    /// <param name="key">The key of the query string.</param>
    /// <param name="value">The value of query string with the key.</param>
    /// <returns>True if a query string with the key could be read as the type; otherwise false.</returns>
    public static bool TryGetQueryString<T>(this NavigationManager navManager, string key, out T? value)
    {
        var uri = navManager.ToAbsoluteUri(navManager.Uri);

        if (QueryHelpers.ParseQuery(uri.Query).TryGetValue(key, out var valueFromQueryString))
        {
            // Matching ignores case. Enum.TryParse also accepts numeric text, including numbers
            // that match no defined member.
            if (typeof(T) == typeof(AnalysisFlagCategory) && Enum.TryParse((string?)valueFromQueryString, true, out AnalysisFlagCategory categoryValue))
            {
                value = (T)(object)categoryValue;
                return true;
            }

            // Accepts "true" or "false" in any case, but not "1" or "0".
            if (typeof(T) == typeof(bool) && bool.TryParse((string?)valueFromQueryString, out var boolValue))
            {
                value = (T)(object)boolValue;
                return true;
            }

            // int.TryParse uses the current culture and rejects values outside the Int32 range.
            if (typeof(T) == typeof(int) && int.TryParse((string?)valueFromQueryString, out var intValue))
            {
                value = (T)(object)intValue;
                return true;
            }

            // Always succeeds once the key is present, even with an empty value. Repeated keys are
            // joined with commas: "?a=x&a=y" gives "x,y".
            if (typeof(T) == typeof(string))
            {
                value = (T)(object)valueFromQueryString.ToString();
                return true;
            }

            // Uses the current culture, so "1.5" can fail or parse differently where the decimal
            // separator is a comma.
            if (typeof(T) == typeof(decimal) && decimal.TryParse((string?)valueFromQueryString, out var decValue))
            {
                value = (T)(object)decValue;
                return true;
            }
        }

        // An unsupported T, a missing key or a failed parse all end here with default.
        value = default;

        return false;
    }

    #endregion Methods
}
