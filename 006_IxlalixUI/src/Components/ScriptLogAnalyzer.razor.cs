/*
 * Blazor component code that turns a parsed script log into view data: it orders statements,
 * groups runs of ordinary statements into collapsible groups, finds error lines, rebuilds script
 * text from statement line ranges, picks duration and kind colors, and filters field lineage.
 * Statements come from parseResult, and GetDisplayItems builds and caches the list whose GroupId
 * values the expand, select and error-location code refer to. MarkErrorLines must fill errorLines
 * before IsErrorStatement, GroupHasError or GetErrorLocations can report anything. On start it
 * reads the dark-mode preference and loads any LogLines, and after the first render it registers a
 * JavaScript theme listener that calls OnThemeChanged until Dispose unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.Enums;
using Ixlalix.UI.Model;
using Ixlalix.UI.Service;
using Ixlalix.UI.Service.ScriptLog;
using Ixlalix.Shared.Models.ScriptLog;
using Ixlalix.UI.Model.User;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase, IDisposable
{
    private string? logLines;
    private string? lastLogLines;
    private string? fileName;
    private ScriptLogParseResult? parseResult;
    private ScriptLogStatement? selectedStatement;
    private bool isLoading;
    private CancellationTokenSource? cancellationSource;
    private bool darkMode;
    private DotNetObjectReference<ScriptLogAnalyzer>? selfReference;
    private int pendingRenders;
    private FieldLineage? selectedField;
    private DataSourceSummary? selectedSource;
    private int? goToLineNumber;
    /// <summary>
    /// Cached result of GetDisplayItems, reused only while cachedSortMode still equals sortMode;
    /// the check ignores parseResult, so a new parse needs this cleared to be seen.
    /// </summary>
    private List<DisplayItem>? cachedDisplayItems;
    private string? cachedSortMode;
    private List<DataSourceSummary>? dataSources;
    private int activeTab;
    private IJSRuntime jsRuntime = null!;
    private IProfileService profileService = null!;
    private ScriptColorizer colorizer = null!;
    private ScriptLogParserService parserService = null!;
    private string selectedText = string.Empty;
    /// <summary>
    /// "DurationMs" and "LinesFetched" sort descending; any other value orders by log line, but
    /// only the exact value "FileOrder" also groups statements.
    /// </summary>
    private string sortMode = "FileOrder";
    private string extractedScriptMarkup = string.Empty;
    /// <summary>
    /// Both sets hold GroupId values handed out by GetDisplayItems, so they only stay meaningful
    /// while that list keeps its numbering.
    /// </summary>
    private readonly HashSet<int> expandedGroups = new();
    private readonly HashSet<int> selectedGroups = new();
    private string fieldFilter = string.Empty;
    private string fieldSortMode = "All";
    private string filterText = string.Empty;
    private string logContents = string.Empty;
    private int highlightedLine = -1;
    /// <summary>
    /// Log line numbers filled by MarkErrorLines and read by IsErrorStatement.
    /// </summary>
    private HashSet<int> errorLines = new();

    /// <summary>
    /// Compares case-insensitively, so "Include" and "INCLUDE" both match.
    /// </summary>
    private static readonly HashSet<string> lineNumberedSourceTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "include", "directive"
    };

    [Parameter]
    public string LogLines
    {
        get => logLines!;
        set => logLines = value;
    }

    private bool HasParseSuccess() => parseResult is not null && parseResult.Success;
    private bool HasNoLogLines() => string.IsNullOrEmpty(LogLines);

    protected override async Task OnInitializedAsync()
    {
        // Created before any render so OnAfterRenderAsync can hand it to JavaScript on the first
        // render.
        selfReference = DotNetObjectReference.Create(this);
        var preferences = await ProfileService.GetPreferences();
        darkMode = preferences.DarkMode;

        if (!string.IsNullOrEmpty(LogLines))
        {
            await LoadContentAsync(LogLines);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Registers only once; the script calls back OnThemeChanged through selfReference when
            // the theme changes.
            await JsRuntime.InvokeVoidAsync("ScriptLogUtils.registerThemeListener", selfReference);
        }
    }

    [JSInvokable]
    public void OnThemeChanged(bool isDark)
    {
        // Skips a re-render when the reported theme already matches.
        if (darkMode != isDark)
        {
            darkMode = isDark;
            // InvokeAsync runs StateHasChanged on the component's dispatcher, since this method is
            // called from JavaScript interop.
            InvokeAsync(StateHasChanged);
        }
    }

    public void Dispose()
    {
        // Unregisters the listener before the reference it calls through is disposed.
        JsRuntime.InvokeVoidAsync("ScriptLogUtils.unregisterThemeListener");
        selfReference?.Dispose();
    }

    private void CancelPending()
    {
        // Only signals the token; the source is neither disposed nor replaced here.
        cancellationSource?.Cancel();
    }

    private IEnumerable<ScriptLogStatement> GetOrderedStatements()
    {
        if (parseResult is null)
            return Array.Empty<ScriptLogStatement>();

        // LinesFetched null counts as 0, so statements without a fetch count sink to the bottom in
        // that mode.
        IEnumerable<ScriptLogStatement> stmts = sortMode switch
        {
            "DurationMs" => parseResult.Statements.OrderByDescending(s => s.DurationMs),
            "LinesFetched" => parseResult.Statements.OrderByDescending(s => s.LinesFetched ?? 0),
            _ => parseResult.Statements.OrderBy(s => s.LogLineNumber),
        };

        return stmts;
    }

    private List<DisplayItem> GetDisplayItems()
    {
        if (parseResult is null)
            return new List<DisplayItem>();

        if (cachedDisplayItems is not null && cachedSortMode == sortMode)
            return cachedDisplayItems;

        var sorted = GetOrderedStatements().ToList();

        // Without grouping, each item holds one statement and no GroupId is set.
        if (sortMode != "FileOrder")
        {
            // When sorting by duration or lines fetched, no grouping
            return sorted.Select(s => new DisplayItem
            {
                IsGroup = false,
                Statements = new List<ScriptLogStatement> { s }
            }).ToList();
        }

        var result = new List<DisplayItem>();
        var currentGroup = new List<ScriptLogStatement>();
        int groupId = 0;

        foreach (var stmt in sorted)
        {
            // Statements that fetch rows, load, call, include or exit each stand alone; any other
            // statement joins the run of neighbours before it.
            bool isStandalone = stmt.LinesFetched.HasValue
                || stmt.IsLoadStatement
                || stmt.IsCallBlock
                || stmt.StatementType.Equals("INCLUDE", StringComparison.OrdinalIgnoreCase)
                || stmt.StatementType.Equals("UNSUPPORTED", StringComparison.OrdinalIgnoreCase)
                || stmt.StatementType.Equals("DIRECTIVE", StringComparison.OrdinalIgnoreCase)
                || stmt.StatementType.Equals("EXIT", StringComparison.OrdinalIgnoreCase)
                || stmt.StatementType.Equals("EXIT_SCRIPT", StringComparison.OrdinalIgnoreCase);

            // Example in file order: SET a, SET b, LOAD c, LET d gives a group {a, b} with GroupId
            // 0 and IsGroup true, a single item for c, then {d} with GroupId 1 but IsGroup false.
            if (isStandalone)
            {
                // Flush any accumulated group first
                if (currentGroup.Count > 0)
                {
                    // Every flushed run takes an id, even a one-statement run, so ids stay unique
                    // among flushed runs.
                    result.Add(new DisplayItem
                    {
                        IsGroup = currentGroup.Count > 1,
                        GroupId = groupId++,
                        Statements = currentGroup.ToList()
                    });
                    currentGroup = new List<ScriptLogStatement>();
                }

                result.Add(new DisplayItem
                {
                    IsGroup = false,
                    Statements = new List<ScriptLogStatement> { stmt }
                });
            }
            else
            {
                currentGroup.Add(stmt);
            }
        }

        // Flush remaining group
        if (currentGroup.Count > 0)
        {
            // Uses groupId without incrementing, as no later run can need another id.
            result.Add(new DisplayItem
            {
                IsGroup = currentGroup.Count > 1,
                GroupId = groupId,
                Statements = currentGroup.ToList()
            });
        }

        cachedDisplayItems = result;
        cachedSortMode = sortMode;
        return result;
    }

    private void ToggleExpanded(int groupId)
    {
        if (expandedGroups.Contains(groupId))
            expandedGroups.Remove(groupId);
        else
            expandedGroups.Add(groupId);
        selectedStatement = null;
        selectedText = string.Empty;
    }

    private bool IsExpanded(int groupId) => expandedGroups.Contains(groupId);

    private void ToggleSelected(int groupId)
    {
        if (selectedGroups.Contains(groupId))
            selectedGroups.Remove(groupId);
        else
            selectedGroups.Add(groupId);
        selectedStatement = null;
        selectedText = string.Empty;
    }

    private bool IsSelected(int groupId) => selectedGroups.Contains(groupId);

    /// <summary>
    /// Error ids come from errorLines, so this returns nothing until MarkErrorLines has run; a
    /// grouped error carries its GroupId, an error inside a call block carries the call block's log
    /// line, and a plain error carries neither.
    /// </summary>
    private List<ErrorLocation> GetErrorLocations()
    {
        if (parseResult is null)
            return new List<ErrorLocation>();

        var locations = new List<ErrorLocation>();
        foreach (var item in GetDisplayItems())
        {
            if (item.IsGroup)
            {
                foreach (var stmt in item.Statements)
                {
                    if (IsErrorStatement(stmt))
                        locations.Add(new ErrorLocation(stmt.LogLineNumber, item.GroupId, null));
                }
                continue;
            }

            var single = item.Statements[0];
            if (single.IsCallBlock)
            {
                foreach (var inner in single.InnerStatements)
                {
                    if (IsErrorStatement(inner))
                        locations.Add(new ErrorLocation(inner.LogLineNumber, null, single.LogLineNumber));
                }
                continue;
            }

            if (IsErrorStatement(single))
                locations.Add(new ErrorLocation(single.LogLineNumber, null, null));
        }

        return locations;
    }

    private static string FormatDuration(TimeSpan ts)
    {
        // Examples: 0.4 ms gives "< 1ms", 1500 ms gives "1.5s", 90 s gives "1.5min".
        if (ts.TotalMilliseconds < 1)
            return "< 1ms";
        if (ts.TotalMilliseconds < 1000)
            return $"{ts.TotalMilliseconds:0.##}ms";
        if (ts.TotalSeconds < 60)
            return $"{ts.TotalSeconds:0.##}s";
        return $"{ts.TotalMinutes:0.##}min";
    }

    private string FormatPercentOfTotal(double durationMs)
    {
        // An empty total returns nothing instead of dividing by zero.
        if (parseResult is null || parseResult.TotalDuration.TotalMilliseconds == 0)
            return string.Empty;

        var pct = (durationMs / parseResult.TotalDuration.TotalMilliseconds) * 100;
        // Math.Round rounds halves to even, so with a total of 2000 ms a 9 ms statement (0.45%) or
        // a 10 ms one (0.5%) rounds to 0 and shows nothing, while 500 ms shows "25%".
        var rounded = (int)Math.Round(pct);
        if (rounded < 1) return string.Empty;
        return $"{rounded}%";
    }

    private static string FormatDurationBucket(double durationMs)
    {
        // Thresholds in milliseconds: under 100, under 1000, under 10000, then all longer
        // durations share the last color.
        if (durationMs < 100) return "#C5E5B0";
        if (durationMs < 1000) return "#E5E5A0";
        if (durationMs < 10000) return "#E5C8A0";
        return "#E5A0A0";
    }

    private static string GetStatementKindLabel(string stype)
    {
        // Uppercasing makes every rule case-insensitive; rules are tested in order and the first
        // match wins, so a type ending in MAPPING never reaches the later checks.
        var upper = stype.ToUpperInvariant();

        if (upper == "LOAD" || upper == "STORE")
            return "#4A8C2A";
        if (upper == "DROP")
            return "#C0392B"; // red
        if (upper == "CONCATENATE" || upper == "JOIN")
            return "#2A6EBB"; // blue
        if (upper.EndsWith("MAPPING") || upper == "REFERENCE" || upper == "ROUTING")
            return "#4A8C2A";
        if (upper.StartsWith("REGEX"))
            return "#8A7A2A"; // dark yellow
        if (upper == "SQL" || upper == "ODBC")
            return "#A85A20"; // dark orange
        if (upper.Contains("PRECEDING"))
            return "#2A8BA8"; // teal
        if (upper == "LET" || upper == "SET" || upper == "SUB")
            return "#2A6EBB";
        return "#4A8C2A"; // default green
    }

    private static string GetSlowStatementClass(ScriptLogStatement stmt)
    {
        // Both thresholds are strict: exactly 5000 ms gets the amber classes and exactly 1000 ms
        // gets none.
        if (stmt.DurationMs > 5000)
            return "text-red-600 dark:text-red-400 font-bold";
        if (stmt.DurationMs > 1000)
            return "text-amber-600 dark:text-amber-400 font-semibold";
        return string.Empty;
    }

    private void MarkErrorLines()
    {
        errorLines.Clear();

        if (parseResult is null) return;

        // Collect all statements with errors
        foreach (var stmt in parseResult.Statements)
        {
            if (stmt.HasError)
                errorLines.Add(stmt.LogLineNumber);
            if (stmt.IsCallBlock)
            {
                foreach (var inner in stmt.InnerStatements)
                {
                    if (inner.HasError)
                        errorLines.Add(inner.LogLineNumber);
                }
            }
        }

        // If execution failed, also mark the highest log line
        if (parseResult.Metadata.ExecutionFailed)
        {
            // Search all statements and their inner statements for the max LogLineNumber
            var maxLine = parseResult.Statements
                .Where(s => s.StartLineNumber > 0)
                .SelectMany(s => s.IsCallBlock ? s.InnerStatements.Append(s) : new[] { s })
                .Max(s => (int?)s.LogLineNumber);
            if (maxLine.HasValue)
                errorLines.Add(maxLine.Value);
        }
    }

    private bool IsErrorStatement(ScriptLogStatement stmt)
    {
        if (errorLines.Contains(stmt.LogLineNumber))
            return true;

        // Recurses through InnerStatements, so an error at any depth of nested call blocks marks
        // the outer block too.
        if (stmt.IsCallBlock && stmt.InnerStatements.Any(IsErrorStatement))
            return true;

        return false;
    }

    private bool GroupHasError(DisplayItem item)
    {
        return item.Statements.Any(IsErrorStatement);
    }

    private List<(int LineNumber, string Content)> GetScriptLines()
    {
        if (parseResult is null)
            return new List<(int, string)>();

        // Statements without a start line or with blank text are dropped; OrderBy is stable, so
        // among equal start lines the earliest in parse order comes first.
        var candidateStatements = parseResult.Statements
            .Where(s => s.StartLineNumber > 0)
            .Where(s => !string.IsNullOrWhiteSpace(s.ScriptText?.TrimEnd()))
            .OrderBy(s => s.StartLineNumber)
            .ToList();

        // Build unique entries keyed by start line
        var entries = new List<(int Start, string Text)>();
        var usedStarts = new HashSet<int>();

        foreach (var stmt in candidateStatements)
        {
            var text = stmt.ScriptText.TrimEnd();
            if (string.IsNullOrWhiteSpace(text))
                continue;

            // Skip start lines already taken
            if (!usedStarts.Add(stmt.StartLineNumber))
                continue;

            entries.Add((stmt.StartLineNumber, text + "\n"));

            // For LOAD statements, add a placeholder for the implicit RESIDENT
            if (stmt.StatementType.Equals("LOAD", StringComparison.OrdinalIgnoreCase))
            {
                entries.Add((stmt.EndLineNumber + 1, "*Ixlalix Status: RESIDENT not logged in Qlik engine.*\n"));
            }
        }

        // Re-sorts so the LOAD notes fall between the statements around them.
        return entries
            .OrderBy(e => e.Start)
            .ToList();
    }

    private List<ScriptLine> GetScriptLineModels()
    {
        var entries = GetScriptLines();
        if (entries.Count == 0)
            return new List<ScriptLine>();

        var lines = new List<ScriptLine>();
        bool first = true;
        foreach (var (startLine, text) in entries)
        {
            // Separator rows get line number 0, empty text and a true flag, and go only between
            // entries.
            if (!first)
                lines.Add(new ScriptLine(0, string.Empty, true));
            first = false;

            var splitLines = text.Split('\n');
            for (int i = 0; i < splitLines.Length; i++)
            {
                lines.Add(new ScriptLine(startLine + i, splitLines[i], false));
            }
        }

        return lines;
    }

    private string BuildScriptText()
    {
        var entries = GetScriptLines();
        if (entries.Count == 0)
            return string.Empty;

        var sb = new System.Text.StringBuilder();
        bool first = true;
        bool prevHadPlaceholder = false;
        foreach (var (_, text) in entries)
        {
            var lines = text.Split('\n');
            bool hasPlaceholder = lines.Length > 1;

            // Adds a blank line between entries when this one or the previous one splits into more
            // than one piece.
            if (!first && (hasPlaceholder || prevHadPlaceholder))
                sb.AppendLine();
            first = false;
            prevHadPlaceholder = hasPlaceholder;

            sb.AppendLine(text);
        }

        // TrimEnd drops the trailing newlines that AppendLine adds after each entry.
        return sb.ToString().TrimEnd();
    }

    private static string ExtractObjectName(string text)
    {
        // Returns the text between two markers from StringTable, or the whole text if either
        // marker is missing.
        int start = text.IndexOf(StringTable.Get(-874770896));
        if (start < 0)
            return text;

        // Skips a fixed 29 characters past the start of the first marker before searching for the
        // second.
        start += 29;
        int end = text.IndexOf(StringTable.Get(-874758159), start);
        if (end < 0)
            return text;

        return text.Substring(start, end - start);
    }

    private IEnumerable<FieldLineage> GetFieldLineages()
    {
        if (parseResult is null)
            return Array.Empty<FieldLineage>();

        IEnumerable<FieldLineage> fields = fieldSortMode switch
        {
            "ByLoadCount" => parseResult.FieldLineage.GetFieldsByLoadCount(),
            "ByTable" => parseResult.FieldLineage.GetFieldsAlphabetically().OrderBy(f => f.Tables.FirstOrDefault() ?? string.Empty),
            _ => parseResult.FieldLineage.GetFieldsAlphabetically(),
        };

        // A blank or whitespace-only filter shows all fields; otherwise matching is a
        // case-insensitive substring test applied lazily.
        if (!string.IsNullOrWhiteSpace(fieldFilter))
            fields = fields.Where(MatchesFieldFilter);

        return fields;
    }

    private bool MatchesFieldFilter(FieldLineage field) => field.FieldName.Contains(fieldFilter, StringComparison.OrdinalIgnoreCase);

    private void SelectField(FieldLineage field)
    {
        selectedField = field;
    }
}
