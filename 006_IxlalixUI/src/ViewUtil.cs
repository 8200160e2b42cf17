/*
 * Static helpers for views, with no shared state. They format percentages, give short labels for
 * types, and build hub links from a collector's HubUrl and AppId. They also scan HTML to find
 * where the span around a given text character ends.
 */
using Ixlalix.Shared.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Web;

namespace Ixlalix.UI
{
    public static class ViewUtil
    {
        /// <summary>
        /// The "0.#%" format keeps at most one decimal, so 0.1234 gives "12.3%" and 0.5 gives
        /// "50%".
        /// </summary>
        public static string FormatPercent(double value)
        {
            if (value == 1.0d) return $"{value:0%}";
            return $"{value:0.#%}";
        }

        /// <summary>
        /// Return a short label for the type of the argument
        /// </summary>
        public static string LabelForType(Type type)
        {
            // Matching is on the bare type name, so the namespace is ignored. Nullable<int> has
            // the name "Nullable`1" and falls to "generic", as does Guid or any other type not
            // listed.
            return type.Name switch
            {
                nameof(String) => "string",
                "Int32" => "int",
                "Int64" => "long",
                "UInt32" => "uint",
                "UInt64" => "ulong",
                "Boolean" => "bool",
                "Decimal" => "dec",
                "Double" => "dbl",
                "DateTime" => "date",
                "Single" => "single",
                "Byte" => "byte",
                "SByte" => "sbyte",
                "Int16" => "short",
                "UInt16" => "ushort",
                "Char" => "char",
                _ => "generic",
            };
        }

/// <summary>
/// A null collector or HubUrl becomes an empty prefix, and a null app id becomes an empty segment,
/// as in "/sense/app//sheet/x". The sheet id is URL-encoded, so a space becomes "+".
/// </summary>
public static string GetSheetUrl(CollectorViewModel collector, string sheetId) =>
    $"{collector?.HubUrl}/sense/app/{EncodeAppId(collector?.AppId)}/sheet/{HttpUtility.UrlEncode(sheetId)}";

public static string GetAppUrl(CollectorViewModel collector) =>
    $"{collector?.HubUrl}/sense/app/{EncodeAppId(collector?.AppId)}/overview";

public static string GetDataModelViewerUrl(CollectorViewModel collector) =>
    $"{collector?.HubUrl}/dataview/analyze/{EncodeAppId(collector?.AppId)}";

/// <summary>
/// The app id is URL-encoded. Null stays null and renders as an
/// empty segment.
/// </summary>
static string EncodeAppId(string appId) => appId is null ? null : HttpUtility.UrlEncode(appId);

/// <summary>
/// The path is appended exactly as given, with no encoding and no separator added.
/// </summary>
public static string GetThumbnailUrl(CollectorViewModel collector, string path) =>
    $"{collector?.HubUrl}{path}";

        /// <summary>
        /// Returns the index just past the closing span of the innermost span that encloses the
        /// textCount-th text character (counting from 1). It returns -1 if the text ends first. For
        /// "&lt;span&gt;ab&lt;/span&gt;c" with textCount 2, 'b' is counted at depth 1, and the
        /// "&lt;/span&gt;" ending at index 14 makes the result 15.
        /// </summary>
        public static int IndexAfterClosingSpanForTextCount(string html, int textCount)
        {
            if (html == null)
                throw new ArgumentNullException(nameof(html));
            if (textCount < 1)
                throw new ArgumentOutOfRangeException(nameof(textCount));
            int i = 0;
            int depth = 0;
            int searchTextCount = 0;
            bool found = false;
            int capturedDepth = -1;

            while (i < html.Length)
            {
                // Only tags starting with "<span" or "</span" are skipped and tracked. The
                // characters of any other tag, such as "<b>", count as text.
                if (html[i] == '<' && (html.Substring(i).StartsWith("<span", StringComparison.OrdinalIgnoreCase) || html.Substring(i).StartsWith("</span", StringComparison.OrdinalIgnoreCase)))
                {
                    int end = html.IndexOf('>', i + 1);
                    if (end == -1) throw new FormatException("Invalid HTML, missing '>' after '<'");

                    ReadOnlySpan<char> tag = html.AsSpan(i + 1, end - i - 1).Trim();

                    bool open = tag.StartsWith("span".AsSpan(), StringComparison.OrdinalIgnoreCase);
                    bool close = tag.StartsWith("/span".AsSpan(), StringComparison.OrdinalIgnoreCase);

                    if (open)
                    {
                        depth++;
                    }
                    else if (close)
                    {
                        // A close tag returns only at the depth where the target character was
                        // found. In "<span>a<span>b</span>c</span>" with textCount 1, the inner
                        // close is passed over and the outer one ends the search.
                        if (found && depth == capturedDepth)
                            return end + 1; // Index after closing tag

                        depth--;
                    }

                    i = end + 1;
                    continue;
                }

                // Every non-tag character counts, including entity text such as "&amp;", which
                // counts as five characters.
                searchTextCount++;

                // The depth is captured once, at the first character that reaches the count. Later
                // characters cannot move it.
                if (!found && searchTextCount >= textCount)
                {
                    found = true;
                    capturedDepth = depth;
                }

                i++;
            }

            // This is reached when there are fewer than textCount text characters, or when no
            // matching close tag follows the found character.
            return -1; // didn't find closing tag
        }
    }
}
