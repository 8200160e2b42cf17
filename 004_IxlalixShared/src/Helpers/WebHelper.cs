/*
 * Sets or replaces one query-string parameter in an absolute or relative URL, then rebuilds the
 * query with escaped keys and values.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.WebUtilities;

namespace Ixlalix.Shared.Helpers
{
    public class WebHelper
    {
        public static string SetQueryParameter(string url, string parameterName, string parameterValue)
        {
            if (String.IsNullOrEmpty(url) || String.IsNullOrEmpty(parameterName))
            {
                // A null or empty URL or parameter name returns the URL unchanged.
                return url;
            }
            try
            {
                Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);

                // If the URL is relative, use a dummy base to parse it.
                if (!uri.IsAbsoluteUri)
                {
                    uri = new Uri("https://temp.com" + (url.StartsWith("/") ? "" : "/") + url);
                }

                var query = QueryHelpers.ParseQuery(uri.Query);
                // A null value becomes empty, giving "name=". For example, "/list?page=2" with
                // page set to 3 yields "/list?page=3".
                query[parameterName] = parameterValue ?? String.Empty;

                // Only the first value of a repeated key survives the rebuild.
                string newQueryString = string.Join("&", query.Select(kvp =>
                    $"{Uri.EscapeDataString(kvp.Key)}={Uri.EscapeDataString(kvp.Value.FirstOrDefault() ?? "")}"));

                string updatedUrl = uri.IsAbsoluteUri
                    ? uri.GetLeftPart(UriPartial.Path)
                    : uri.LocalPath;

                // Stripping the placeholder host returns a relative input as a path starting with
                // a slash, so "items" becomes "/items?...".
                if (updatedUrl.StartsWith("https://temp.com"))
                {
                    updatedUrl = updatedUrl.Substring("https://temp.com".Length);
                }

                return updatedUrl + (String.IsNullOrEmpty(newQueryString) ? "" : "?" + newQueryString);
            }
            catch (Exception)
            {
                throw new ApplicationException("Error adding query parameter to URL: " + url);
            }
        }
    }
}
