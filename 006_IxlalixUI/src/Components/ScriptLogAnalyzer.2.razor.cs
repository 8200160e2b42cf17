using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared.Models.ScriptLog;
using Ixlalix.UI.Resources.Components;
using Ixlalix.UI.Service;
using Ixlalix.UI.Service.ScriptLog;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase, IDisposable
{
    [Inject] IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] IProfileService ProfileService { get; set; } = null!;
    [Inject] Ixlalix.UI.Service.ScriptLog.ScriptColorizer Colorizer { get; set; } = null!;
    [Inject] Ixlalix.UI.Service.ScriptLog.ScriptLogParserService ParserService { get; set; } = null!;

    // Filter fields


    private static string GetSourceDisplayName(string sourceType)
    {
        // Returns an icon class name rather than readable text; unknown types fall back to a
        // generic file icon.
        return sourceType.ToUpperInvariant() switch
        {
            "QVD" => "bi-file-earmark-bar-graph",
            "SQL" => "bi-server",
            "CSV" => "bi-filetype-csv",
            "INLINE" => "bi-file-earmark-code",
            "LIBCONNECT" => "bi-database",
            "EXCEL" => "bi-file-spreadsheet",
            "LIBCONNECTION" => "bi-database",
            _ => "bi-file-earmark"
        };
    }

    private static string TruncatePath(string text, int maxLength)
    {
        if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
        {
            return text;
        }

        // Keeps the tail after the last slash or backslash where it fits. For example,
        // "C:/data/folder/file.qvd" (23 chars) with maxLength 16 has a 9-char tail "/file.qvd",
        // leaving 16-9-3=4 head chars: "C:/d.../file.qvd".
        var lastSeparator = text.LastIndexOfAny(['/', '\\']);
        if (lastSeparator > 0 && text.Length - lastSeparator < maxLength - 3)
        {
            var availableLength = maxLength - (text.Length - lastSeparator) - 3;
            return text.Substring(0, availableLength) + "..." + text.Substring(lastSeparator);
        }

        // Used when there is no separator or the tail alone is too long: plain head cut plus
        // "...".
        return text.Substring(0, maxLength - 3) + "...";
    }

    private static bool LooksLikeSqlStatement(string lineContent)
    {
        if (string.IsNullOrEmpty(lineContent))
        {
            return false;
        }

        var trimmed = lineContent.TrimStart();
        var spaceIndex = trimmed.IndexOf(' ');
        // A line whose first space-delimited token is an integer is rejected before any marker
        // check.
        if (spaceIndex > 0 && int.TryParse(trimmed.AsSpan(0, spaceIndex), out _))
        {
            return false;
        }

        if (lineContent.StartsWith("@EXECUTE START", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Otherwise the result is true only if the lowercased line contains one of these marker
        // substrings.
        var lowerContent = lineContent.ToLowerInvariant();
        return lowerContent.Contains("localhost")
            || lowerContent.Contains("reloadlogfiles.aspx")
            || lowerContent.Contains("log debugger")
            || lowerContent.Contains("editor.js")
            || lowerContent.Contains("beta\\scripteditor")
            || lowerContent.Contains("logdebug/scripteditor")
            || lowerContent.Contains("http/")
            || lowerContent.Contains("https/")
            || lowerContent.Contains("debugger - v")
            || lowerContent.Contains("loaddata.ashx");
    }

    private void SetSelectedTabIndex(int tabIndex)
    {
        pendingRenders = tabIndex;
    }

    private List<DataSourceSummary> BuildDataSourceSummaries()
    {
        // Returns an empty list without caching, so a later parse can still populate dataSources.
        if (parseResult == null)
        {
            return [];
        }

        if (dataSources != null)
        {
            return dataSources;
        }

        // Top-level statements plus one level of inner statements, keyed by start line, with a
        // null LinesFetched counted as 0.
        var rowsByLine = parseResult.Statements
            .Concat(parseResult.Statements.SelectMany(s => s.InnerStatements))
            .GroupBy(s => s.StartLineNumber)
            .ToDictionary(g => g.Key, g => g.Sum(s => s.LinesFetched ?? 0));

        var allSources = parseResult.FieldLineage.AllFields
            .SelectMany(f => f.Sources.Select(s => new
            {
                FieldName = f.FieldName,
                Source = s
            }))
            .ToList();

        var result = allSources
            .GroupBy(x => (x.Source.SourceType, x.Source.SourcePath ?? string.Empty,
                lineNumberedSourceTypes.Contains(x.Source.SourceType) ? x.Source.ScriptLineNumber : 0))
            .Select(g => new DataSourceSummary(
                g.Key.Item1,
                string.IsNullOrEmpty(g.Key.Item2) ? null : g.Key.Item2,
                ExtractLibraryName(g.Key.Item2) ?? g.First().Source.DefaultLibConnectionName,
                g.Select(x => x.Source.TableName)
                    .Where(t => !string.IsNullOrEmpty(t))
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .OrderBy(t => t, StringComparer.OrdinalIgnoreCase)
                    .ToList(),
                g.Select(x => x.FieldName)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                    .ToList(),
                g.Select(x => x.Source.ScriptLineNumber).Distinct().Count(),
                g.Select(x => x.Source.ScriptLineNumber).Distinct().Sum(line => rowsByLine.GetValueOrDefault(line, 0)),
                TimeSpan.FromMilliseconds(g.GroupBy(x => x.Source.LogLineNumber).Sum(lg => lg.First().Source.Duration.TotalMilliseconds))))
            .ToList();

        dataSources = result;
        return result;
    }

    private IEnumerable<DataSourceSummary> GetFilteredSummaries()
    {
        var sources = BuildDataSourceSummaries();

        // A whitespace-only filter is ignored; matches are case-insensitive on type, path, any
        // table or any field name.
        if (!string.IsNullOrWhiteSpace(filterText))
        {
            sources = sources
                .Where(s =>
                    s.SourceType.Contains(filterText, StringComparison.OrdinalIgnoreCase) ||
                    (s.SourcePath?.Contains(filterText, StringComparison.OrdinalIgnoreCase) ?? false) ||
                    s.Tables.Any(t => t.Contains(filterText, StringComparison.OrdinalIgnoreCase)) ||
                    s.FieldNames.Any(f => f.Contains(filterText, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        // Sorts by type with the default comparer, then by path with null treated as empty.
        return sources
            .OrderBy(s => s.SourceType)
            .ThenBy(s => s.SourcePath ?? string.Empty);
    }

    private void SetSelectedSource(DataSourceSummary source)
    {
        selectedSource = source;
    }

    private static string GetFileName(DataSourceSummary source)
    {
        if (!string.IsNullOrEmpty(source.SourcePath))
        {
            var path = source.SourcePath;
            var lastSeparator = path.LastIndexOfAny(['/', '\\']);
            return lastSeparator >= 0 ? path.Substring(lastSeparator + 1) : path;
        }

        return source.SourceType;
    }

    private static string? ExtractLibraryName(string? path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        const string libConnect = "LIB://";
        var startIndex = path.IndexOf(libConnect, StringComparison.OrdinalIgnoreCase);
        if (startIndex < 0)
        {
            return null;
        }

        var remainder = path[(startIndex + libConnect.Length)..];
        var end = remainder.IndexOfAny(['/', '\\']);
        var name = end >= 0 ? remainder[..end] : remainder;

        return string.IsNullOrWhiteSpace(name) ? null : name;
    }
}
