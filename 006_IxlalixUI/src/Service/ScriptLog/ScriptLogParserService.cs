/*
 * Turns the raw text of a script execution log into a parse result through five stages that
 * ParseLog runs in a fixed order. Lines become timestamped entries, system messages fill the
 * metadata, entries are grouped into statements (subroutine blocks carry inner statements), and
 * the statements feed a field lineage index. Each stage works only on the previous stage's output,
 * so the grouping rules in BuildStatements decide what every later stage sees. The shown methods
 * share no instance state, only static precompiled regexes with one common timeout and string
 * lookups from StringTable. Every exception raised in the stages, cancellation included, is caught
 * in ParseLog and returned as an unsuccessful result.
 */
namespace Ixlalix.UI.Service.ScriptLog;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Service for parsing Qlik Sense script log content.
/// Uses pre-compiled regex patterns for optimal performance.
/// </summary>
public partial class ScriptLogParserService
{
    // Pre-compiled regex with timeout for ReDoS protection and better performance
    private static readonly TimeSpan RegexTimeout = TimeSpan.FromMilliseconds(5000);
    /// <summary>
    /// Group 1 is the timestamp (8 digits, a dot, 9 digits and a signed 4-digit offset), group 2 is
    /// the optional number after a word and a colon, and group 3 is the rest. Only lines with the
    /// literal INFO level match, so ParseLogEntries drops all others. Example: a line whose middle
    /// reads 'INFO Main:12 LOAD a' gives line number 12 and content 'LOAD a'.
    /// </summary>
    private static readonly Regex LogLineRegex = new(
        @"^(\d{8}\.\d{9}[+-]\d{4})\s+INFO\s+(?:\w+:(\d+))?\s*(.*)$",
        RegexOptions.Compiled, RegexTimeout);

    // LOAD pattern matches FROM, RESIDENT, INLINE, or AUTOGENERATE; group 2 is the field list.
    private static readonly Regex LoadCountRegex = new(
        @"(LOAD\s)(.+?)(?:FROM|RESIDENT|INLINE|AUTOGENERATE)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled, RegexTimeout);

    /// <summary>
    /// The pattern is anchored at both ends, so it matches only a trimmed message that is exactly a
    /// row-count line: 'NoOfRows: 1200' captures 1200. Besides being summed in BuildStatement, a
    /// match also marks a load as finished while entries are grouped.
    /// </summary>
    private static readonly Regex NoOfRowsRegex = new(
        @"^NoOfRows:\s*([0-9]+)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled, RegexTimeout);

    /// <summary>
    /// Parses complete log file content and extracts structured execution information
    /// </summary>
    /// <param name="logContent">Raw log file content</param>
    /// <param name="cancellationToken">Cancellation token for cooperative cancellation</param>
    /// <returns>Parse result with statements, metadata, and field lineage</returns>
    public ScriptLogParseResult ParseLog(string logContent, CancellationToken cancellationToken = default)
    {
        // All stages run inside this try. Any exception, a regex timeout included, becomes a
        // result with Success false and the exception message instead of reaching the caller.
        try
        {
            // This check runs once before splitting, so a token that is already cancelled does no
            // work; the later stages poll the token again at intervals.
            cancellationToken.ThrowIfCancellationRequested();

            // Split into lines
            var lines = logContent.Split('\n').Select(l => l.TrimEnd('\r')).ToList();

            // Parse log entries
            var entries = ParseLogEntries(lines, cancellationToken);

            // Extract metadata
            var metadata = ExtractMetadata(entries, cancellationToken);

            // Build statement objects
            var statements = BuildStatements(entries, cancellationToken);

            // Build field lineage index
            var fieldLineage = BuildFieldLineageIndex(statements, cancellationToken);

            // Calculate total duration
            var firstTimestamp = metadata.ExecutionStarted ?? entries.FirstOrDefault()?.Timestamp ?? DateTimeOffset.MinValue;
            // When the log has no start or finish message and no entries at all, both ends fall
            // back to DateTimeOffset.MinValue, so TotalDuration is zero rather than an error.
            var lastTimestamp = metadata.ExecutionFinished ?? entries.LastOrDefault()?.Timestamp ?? DateTimeOffset.MinValue;

            // LineCount counts every split line, blank ones included, and a trailing newline adds
            // one empty line: 'a\nb\n' splits into three lines.
            return new ScriptLogParseResult
            {
                Success = true,
                Statements = statements,
                Metadata = metadata,
                TotalDuration = lastTimestamp - firstTimestamp,
                LineCount = lines.Count,
                FieldLineage = fieldLineage
            };
        }
        catch (OperationCanceledException)
        {
            // Cancellation comes back as an ordinary unsuccessful result with a fixed message, so
            // callers must check Success rather than catch OperationCanceledException.
            return new ScriptLogParseResult { Success = false, ErrorMessage = "Parsing cancelled." };
        }
        catch (Exception ex)
        {
            // Only the message is kept; the exception type and stack trace are not carried into
            // the result.
            return new ScriptLogParseResult { Success = false, ErrorMessage = ex.Message };
        }
    }

    #region Stage 1: Parse Log Entries

    /// <summary>
    /// Parses log lines into ScriptLogEntry objects.
    /// Format: timestamp INFO ([script]:lineNumber) content
    /// Lines without timestamp format are skipped.
    /// Inline // comments are stripped from the content.
    /// </summary>
    private static List<ScriptLogEntry> ParseLogEntries(List<string> lines, CancellationToken cancellationToken)
    {
        var entries = new List<ScriptLogEntry>();

        for (int i = 0; i < lines.Count; i++)
        {
            if (i % 1000 == 0) cancellationToken.ThrowIfCancellationRequested();

            var line = lines[i];

            // Blank lines are skipped, but i still advances, so LogLineNumber below stays the
            // 1-based position in the split text.
            if (string.IsNullOrWhiteSpace(line))
                continue;

            // Leading whitespace is removed because the regex is anchored with ^; RawLine keeps
            // the untrimmed text.
            var trimmedLine = line.TrimStart();
            var match = LogLineRegex.Match(trimmedLine);

            if (match.Success)
            {
                var timestampStr = match.Groups[1].Value;
                var lineNumberStr = match.Groups[2].Value;
                var content = match.Groups[3].Value;

                // Strip inline comments that start with // after trimming
                content = StripInlineComment(content);

                // The nine digits after the dot are read as HHmmss followed by three fraction
                // digits. A line that matched the regex but fails this parse is dropped silently,
                // the same as a line that does not match.
                if (DateTimeOffset.TryParseExact(timestampStr, "yyyyMMdd.HHmmssfffzzz",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var timestamp))
                {
                    int? lineNumber = null;
                    // An absent group gives an empty string, and a digit run too large for int
                    // fails TryParse; in both cases the entry keeps a null line number.
                    if (!string.IsNullOrEmpty(lineNumberStr) && int.TryParse(lineNumberStr, out var ln))
                    {
                        lineNumber = ln;
                    }

                    // An entry with a line number whose content is empty after comment stripping
                    // is discarded, so a script line holding only a // comment leaves no entry.
                    // Entries without a line number are kept even when their content is empty.
                    if (lineNumber == null || !string.IsNullOrWhiteSpace(content))
                    {
                        // LogLineNumber is i + 1, the 1-based line in the split text.
                        // FindCallInnerStatements later compares these values to place info
                        // messages between script entries.
                        entries.Add(new ScriptLogEntry
                        {
                            LogLineNumber = i + 1,
                            Timestamp = timestamp,
                            LineNumber = lineNumber,
                            Content = content,
                            RawLine = line
                        });
                    }
                }
            }
        }

        return entries;
    }

    /// <summary>
    /// Strips a trailing // comment from log content.
    /// A // inside quotes or square brackets, or directly after ':' (as in URLs), is not treated as a comment.
    /// </summary>
    private static string StripInlineComment(string content)
    {
        // Null or empty content comes back unchanged. Otherwise the text from the comment marker
        // on is cut away and trailing spaces are trimmed, so 'LET x = 1; // note' becomes 'LET x =
        // 1;'.
        if (string.IsNullOrEmpty(content))
            return content;

        var commentIndex = FindCommentStart(content);
        return commentIndex >= 0 ? content[..commentIndex].TrimEnd() : content;
    }

    /// <summary>
    /// Finds the position of // comment marker that is definitely a comment (not inside a string/brackets).
    /// Returns -1 if no valid comment marker found.
    /// </summary>
    private static int FindCommentStart(string content)
    {
        // The three flags track the context while the text is scanned from left to right; a //
        // counts only when all three are false.
        bool inSingleQuote = false;
        bool inDoubleQuote = false;
        bool inBrackets = false;

        // The loop stops one character short of the end, so content[i + 1] is always in range and
        // a lone trailing '/' never starts a comment. Strings shorter than two characters skip the
        // loop and give -1.
        for (int i = 0; i < content.Length - 1; i++)
        {
            var current = content[i];
            // Handle bracketed names [...]
            // Brackets can contain quotes, spaces, and other characters
            if (current == '[' && !inSingleQuote && !inDoubleQuote)
            {
                // Brackets do not nest: a second '[' leaves the flag set and the first ']' clears
                // it. Quote characters inside brackets do not toggle the quote flags, so an
                // apostrophe in a bracketed name does not open a string.
                inBrackets = true;
            }
            else if (current == ']' && inBrackets)
            {
                inBrackets = false;
            }

            // Handle string quotes
            // But skip if we're inside brackets
            else if (current == '\'' && !inDoubleQuote && !inBrackets)
            {
                // Toggle single quote state
                inSingleQuote = !inSingleQuote;
            }
            else if (current == '"' && !inSingleQuote && !inBrackets)
            {
                // Toggle double quote state
                inDoubleQuote = !inDoubleQuote;
            }

            // Check for // comment start - only when not inside string or brackets
            else if (current == '/' && content[i + 1] == '/' && !inSingleQuote && !inDoubleQuote && !inBrackets)
            {
                // Special handling for :// in URLs
                if (i > 0 && content[i - 1] == ':')
                {
                    // This is likely https:// or http:// URL, continue
                    continue;
                }
                return i;
            }
        }

        return -1;
    }

    #endregion

    #region Stage 2: Extract Metadata

    /// <summary>
    /// Extracts execution metadata from system messages
    /// </summary>
    private static ScriptLogMetadata ExtractMetadata(List<ScriptLogEntry> entries, CancellationToken cancellationToken)
    {
        // Fields not found in the log keep their defaults. For example ExecutionStarted stays
        // null, and ParseLog then falls back to the first entry's timestamp.
        var metadata = new ScriptLogMetadata();

        // Only entries flagged IsSystemMessage are examined. The query is lazy and is enumerated
        // once by the loop.
        var systemMessages = entries.Where(e => e.IsSystemMessage);

        foreach (var entry in systemMessages)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The branches are tried in order and only the first one that matches runs for an
            // entry; a later entry of the same kind overwrites the earlier value.
            var content = entry.Content.Trim();

            if (content.StartsWith("=== Qlik Sense", StringComparison.OrdinalIgnoreCase))
            {
                // The whole line, prefix included, is stored here. The other header fields below
                // have their prefix removed.
                metadata.QlikVersion = content;
            }
            else if (content.StartsWith("=== Operating System", StringComparison.OrdinalIgnoreCase))
            {
                metadata.OperatingSystem = content.Replace("=== Operating System", string.Empty).Trim();
            }
            else if (content.StartsWith("=== This execution of the script is done by", StringComparison.OrdinalIgnoreCase))
            {
                metadata.ExecutedBy = content.Replace("=== This execution of the script is done by", string.Empty).Trim();
            }
            else if (content.StartsWith("=== Process executing the script", StringComparison.OrdinalIgnoreCase))
            {
                metadata.ProcessExecuting = content.Replace("=== Process executing the script", string.Empty).Trim();
            }
            else if (content == "Starting executing script")
            {
                // These two messages are compared exactly and case-sensitively against the trimmed
                // content, unlike the case-insensitive prefix checks above.
                metadata.ExecutionStarted = entry.Timestamp;
            }
            else if (content == "Finished executing script")
            {
                metadata.ExecutionFinished = entry.Timestamp;
            }
            else if (content.Equals("Execution Failed", StringComparison.OrdinalIgnoreCase) ||
                     content.Equals("Script aborted due to errors.", StringComparison.OrdinalIgnoreCase))
            {
                // Either message, compared case-insensitively, sets the flag, and nothing clears
                // it again.
                metadata.ExecutionFailed = true;
            }

            metadata.ExecutionFinished = entry.Timestamp;
        }

        return metadata;
    }

    #endregion

    #region Stage 3: Build Statements

    /// <summary>
    /// Builds ScriptLogStatement objects from log entries.
    /// Script entries are grouped into statements by line number and statement keywords,
    /// subroutine blocks are collected until their end marker, and system messages
    /// following a statement are attached to it as info entries.
    /// </summary>
    private static List<ScriptLogStatement> BuildStatements(List<ScriptLogEntry> entries, CancellationToken cancellationToken)
    {
        // Statements for 'Finished executing script' are added to this list during the loop. They
        // therefore come before every statement built from groupedStatements after the loop.
        var statements = new List<ScriptLogStatement>();
        // Groups are collected first and turned into statements only after the loop. Each tuple
        // holds the script entries, the system messages attached to them, and whether the group is
        // a subroutine block for BuildCallBlockStatement.
        var groupedStatements = new List<(List<ScriptLogEntry> Main, List<ScriptLogEntry> Info, bool IsSubroutine)>();

        List<ScriptLogEntry> current = [];
        List<ScriptLogEntry> currentInfo = [];
        // lineNumbers holds every script line number already in the current group and is used to
        // detect a repeated line. startLine and endLine are the group's smallest and largest line
        // numbers, and both are null while the group is empty.
        var lineNumbers = new HashSet<int>();
        int? startLine = null;
        int? endLine = null;
        // loadFinished turns true when a row-count or closing message arrives for the group.
        // isBlockStart stays true while every entry so far is a block start such as a label.
        // isLoading is set once any entry is a loading statement, and isTrace only when the
        // group's first entry starts with TRACE.
        bool loadFinished = false;
        bool isBlockStart = false;
        bool isLoading = false;
        bool isTrace = false;
        // While inUnclosedSubroutine is true, script entries go to subroutineEntries and system
        // messages go to subroutineInfo instead of the normal group.
        var inUnclosedSubroutine = false;
        List<ScriptLogEntry> subroutineEntries = [];
        List<ScriptLogEntry> subroutineInfo = [];
        // This holds the timestamp of an earlier entry and becomes the start time of a finishing
        // statement.
        DateTimeOffset? lastTimestamp = null;

        for (int i = 0; i < entries.Count; i++)
        {
            // The token is polled every 500 entries.
            if (i % 500 == 0) cancellationToken.ThrowIfCancellationRequested();

            var entry = entries[i];

            // Statement entries (those with line numbers) go through boundary detection
            if (entry.IsStatement)
            {
                var lineNum = entry.LineNumber!.Value;
                // content is upper-cased for the comparisons in this method. The helper methods
                // receive the original text and upper-case it themselves.
                var content = entry.Content.Trim().ToUpperInvariant();
                var isBlockStatement = IsBlockStatementStart(entry.Content);
                var isNewStatement = StartsWithStatementKeyword(entry.Content);
                var isLoadingStatement = IsLoadingStatement(entry.Content);
                // Both checks compare against strings looked up from StringTable. isEndBlock needs
                // the whole trimmed, upper-cased line to equal one of two such strings; starting
                // with one is not enough.
                var startsWithSub = content.StartsWith(StringTable.bhg(-874624150));
                var isEndBlock = content == StringTable.bhg(-874625379) || content == StringTable.bhg(-874770549);
                var startsWithTrace = content.StartsWith("TRACE");

                // Rule 1: subroutine keyword opens a new block
                if (startsWithSub && !inUnclosedSubroutine)
                {
                    // The open group is flushed first, so the block never shares entries with the
                    // statement before it. The flag reset here matches every other flush in this
                    // method.
                    if (current.Count > 0)
                    {
                        groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
                        current = [];
                        currentInfo = [];
                        lineNumbers.Clear();
                        loadFinished = false;
                        startLine = null;
                        endLine = null;
                        isBlockStart = false;
                        isLoading = false;
                        isTrace = false;
                    }
                    // The opening line becomes the block's first entry, which
                    // BuildCallBlockStatement later treats as the call line. Another opening line
                    // met while the block is still open does not nest; the branch below simply
                    // collects it.
                    inUnclosedSubroutine = true;
                    subroutineEntries = [entry];
                    subroutineInfo = [];
                    continue;
                }

                // Rule 2: Inside unclosed subroutine, collect all entries until the end marker
                if (inUnclosedSubroutine)
                {
                    // The end line is added before the block is closed, so it is the last entry
                    // and FindCallInnerStatements can strip it.
                    subroutineEntries.Add(entry);
                    if (!isEndBlock)
                        continue;

                    groupedStatements.Add((subroutineEntries.ToList(), subroutineInfo.ToList(), true));
                    inUnclosedSubroutine = false;
                    subroutineEntries = [];
                    subroutineInfo = [];
                    continue;
                }

                var shouldStartNew = false;

                // An empty group always takes the next entry. The flush below does nothing here
                // because current is empty.
                if (startLine == null)
                {
                    shouldStartNew = true;
                }
                else if (lineNumbers.Contains(lineNum))
                {
                    // Same line repeated
                    if (isTrace)
                    {
                        // For a group that starts with TRACE, a repeat of its line number is
                        // stored as an info message and the group closes at once, so the repeat
                        // never becomes a statement of its own.
                        currentInfo.Add(entry);
                        groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
                        current = [];
                        currentInfo = [];
                        lineNumbers.Clear();
                        loadFinished = false;
                        startLine = null;
                        endLine = null;
                        isBlockStart = false;
                        isLoading = false;
                        isTrace = false;
                        continue;
                    }

                    // A repeated line that is not a finished load is dropped. The entry is neither
                    // added to the group nor kept anywhere else.
                    if (!(loadFinished && isLoading))
                        continue;

                    groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
                    current = [entry];
                    currentInfo = [];
                    lineNumbers.Clear();
                    lineNumbers.Add(lineNum);
                    loadFinished = false;
                    startLine = lineNum;
                    endLine = lineNum;
                    isBlockStart = isBlockStatement;
                    isLoading = isLoadingStatement;
                    isTrace = false;
                    continue;
                }
                else if (loadFinished && lineNum > endLine)
                {
                    shouldStartNew = true;
                }
                else if (lineNum < startLine.Value)
                {
                    // An earlier line number is ignored and dropped while a loading group is open.
                    // For any other group it starts a new statement.
                    if (isLoading)
                        continue;

                    shouldStartNew = true;
                }
                else if (isLoading && !loadFinished)
                {
                    // An unfinished load keeps taking the following lines, which holds a
                    // multi-line LOAD together until its closing message arrives.
                    shouldStartNew = false;
                }
                else if (isBlockStart && !isBlockStatement)
                {
                    // A group made only of block starts, such as a label, takes the next non-block
                    // line, so 'Orders:' followed by 'LOAD ...' forms one statement.
                    shouldStartNew = false;
                }
                else if (isNewStatement && !isBlockStart)
                {
                    // A statement keyword after ordinary lines starts a new statement. A line
                    // without a known keyword that reaches no earlier rule joins the current group
                    // as a continuation.
                    shouldStartNew = true;
                }
                else if (isBlockStatement && !isBlockStart && current.Count > 0)
                {
                    shouldStartNew = true;
                }

                // The flush happens only for a non-empty group. The entry is then added to
                // whichever group is current at that point.
                if (shouldStartNew && current.Count > 0)
                {
                    groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
                    current = [];
                    currentInfo = [];
                    lineNumbers.Clear();
                    loadFinished = false;
                    startLine = null;
                    endLine = null;
                    isBlockStart = false;
                    isLoading = false;
                    isTrace = false;
                }

                current.Add(entry);
                lineNumbers.Add(lineNum);

                // Update flags after processing the entry
                if (current.Count == 1)
                {
                    // isBlockStart follows the first entry and is cleared as soon as a non-block
                    // line joins, so a label keeps the group open only until a real statement line
                    // arrives.
                    isBlockStart = isBlockStatement;
                }
                else if (!isBlockStatement)
                {
                    isBlockStart = false;
                }

                if (isLoadingStatement)
                {
                    // isLoading never returns to false inside a group; only a flush resets it.
                    isLoading = true;
                }

                if (startsWithTrace && current.Count == 1)
                {
                    // Only a TRACE in first position marks the group, which turns on the handling
                    // of repeated lines above.
                    isTrace = true;
                }

                if (startLine == null || lineNum < startLine.Value)
                {
                    // The line bounds widen to the smallest and largest numbers seen, because
                    // accepted entries need not arrive in increasing order.
                    startLine = lineNum;
                }

                if (endLine == null || lineNum > endLine.Value)
                {
                    endLine = lineNum;
                }
            }
            else if (inUnclosedSubroutine)
            {
                // The finish message closes an open block and records a finishing statement with
                // line numbers 0 and no script lines.
                if (entry.Content.Trim() == "Finished executing script")
                {
                    groupedStatements.Add((subroutineEntries.ToList(), subroutineInfo.ToList(), true));
                    inUnclosedSubroutine = false;
                    subroutineEntries = [];
                    subroutineInfo = [];

                    // StartTime is the timestamp held in lastTimestamp, or this entry's own
                    // timestamp when none is held, so the statement spans the gap before the
                    // finish message.
                    statements.Add(new ScriptLogStatement
                    {
                        LogLineNumber = entry.LogLineNumber,
                        StartLineNumber = 0,
                        EndLineNumber = 0,
                        ScriptText = "Finished executing script",
                        StatementType = StringTable.bhg(-874771355),
                        TableName = null,
                        StartTime = lastTimestamp ?? entry.Timestamp,
                        EndTime = entry.Timestamp,
                        FieldsFound = null,
                        FieldNames = [],
                        LinesFetched = null,
                        InfoMessages = []
                    });
                }
                else
                {
                    // Other system messages inside an open block are kept in log order, and
                    // FindCallInnerStatements later shares them out among the inner statements.
                    subroutineInfo.Add(entry);
                }
            }
            else if (entry.Content.Trim() == "Finished executing script")
            {
                // Outside a block the open group is flushed first, so the finishing statement does
                // not take in its entries.
                if (current.Count > 0)
                {
                    groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
                    current = [];
                    currentInfo = [];
                    lineNumbers.Clear();
                    loadFinished = false;
                    startLine = null;
                    endLine = null;
                    isBlockStart = false;
                    isLoading = false;
                    isTrace = false;
                }

                statements.Add(new ScriptLogStatement
                {
                    LogLineNumber = entry.LogLineNumber,
                    StartLineNumber = 0,
                    EndLineNumber = 0,
                    ScriptText = "Finished executing script",
                    StatementType = StringTable.bhg(-874771355),
                    TableName = null,
                    StartTime = lastTimestamp ?? entry.Timestamp,
                    EndTime = entry.Timestamp,
                    FieldsFound = null,
                    FieldNames = [],
                    LinesFetched = null,
                    InfoMessages = []
                });
            }
            else if (startLine != null && !loadFinished)
            {
                // System messages belong to the current statement until its load has finished
                var message = entry.Content.Trim();
                // A message that starts with one looked-up string or equals another ends the load
                // without being stored as info. The same markers drive the two standalone
                // statements built after the loop.
                if (message.StartsWith(StringTable.bhg(-874625401), StringComparison.Ordinal) ||
                    message.Equals(StringTable.bhg(-874625413), StringComparison.OrdinalIgnoreCase))
                {
                    loadFinished = true;
                }
                else
                {
                    // Other messages become info of the current group, and a row-count line is
                    // stored and also ends the load. When no group is open, or its load has
                    // finished, system messages fall through every branch and this loop keeps none
                    // of them.
                    currentInfo.Add(entry);
                    if (NoOfRowsRegex.IsMatch(message))
                        loadFinished = true;
                }
            }

            // Branches that end in continue skip this update, so lastTimestamp reflects the last
            // entry that reached the end of the loop body.
            lastTimestamp = entry.Timestamp;
        }

        // Handle remaining current group
        if (current.Count > 0)
        {
            // A group still open at the end of the log is kept even if its load never finished.
            groupedStatements.Add((current.ToList(), currentInfo.ToList(), false));
        }

        // Handle remaining unclosed subroutine
        if (inUnclosedSubroutine && subroutineEntries.Count > 0)
        {
            // A block whose end line and finish message never appeared is still built from
            // whatever entries it collected.
            groupedStatements.Add((subroutineEntries.ToList(), subroutineInfo.ToList(), true));
        }

        // Build statement objects from grouped data
        foreach (var (Main, Info, IsSubroutine) in groupedStatements)
        {
            // Empty groups are skipped. Both builders can also return null, and such a group then
            // adds no statement.
            if (Main.Count == 0)
                continue;
            if (IsSubroutine)
            {
                var subroutineStmt = BuildCallBlockStatement(Main, Info);
                if (subroutineStmt != null)
                    statements.Add(subroutineStmt);
            }
            else
            {
                var stmt = BuildStatement(Main, Info);
                if (stmt != null)
                    statements.Add(stmt);
            }
        }

        // Add the statement built from the first marked block of system messages
        var leftoverConnect = BuildStandaloneConnectStatement(entries);
        // The standalone statements scan the full entry list again, independent of the grouping
        // above, and are appended after all grouped statements.
        if (leftoverConnect != null)
            statements.Add(leftoverConnect);

        // Add the statement built from marked system messages
        var leftoverTrace = BuildStandaloneTraceStatement(entries);
        if (leftoverTrace != null)
            statements.Add(leftoverTrace);

        // Result order: finishing statements first, then grouped statements in the order their
        // groups closed, then the two standalone statements.
        return statements;
    }

    /// <summary>
    /// Builds a standalone statement from the system messages between a block's start and end markers.
    /// </summary>
    private static ScriptLogStatement? BuildStandaloneConnectStatement(List<ScriptLogEntry> entries)
    {
        ScriptLogEntry? startEntry = null;
        ScriptLogEntry? endEntry = null;
        var messages = new List<string>();
        var fieldNames = new List<string>();
        // Only system messages are examined. inBlock turns on at a start marker, and the scan
        // stops at the first end marker after it.
        var inBlock = false;

        foreach (var entry in entries)
        {
            if (!entry.IsSystemMessage)
                continue;

            var content = entry.Content.Trim();
            if (content.Equals(StringTable.bhg(-874625413), StringComparison.OrdinalIgnoreCase))
            {
                // A new start marker before any end marker discards what was collected and
                // restarts the block, so the result covers the latest start before the first end.
                inBlock = true;
                startEntry = entry;
                messages.Clear();
                fieldNames.Clear();
                messages.Add(content);
            }
            else if (inBlock)
            {
                if (content.StartsWith(StringTable.bhg(-874625441), StringComparison.OrdinalIgnoreCase))
                {
                    messages.Add(content);
                    // The name is the text after a fixed-length prefix. A message with nothing
                    // after that prefix is kept in messages but adds no name.
                    var fieldName = content.Substring(15).Trim();
                    if (!string.IsNullOrEmpty(fieldName))
                        fieldNames.Add(fieldName);
                }
                else if (content.Equals(StringTable.bhg(-874625467), StringComparison.OrdinalIgnoreCase))
                {
                    endEntry = entry;
                    messages.Add(content);
                    // The break means only the first complete block in the log becomes a
                    // statement.
                    break;
                }
            }
        }

        // Both markers are needed; a block that is never closed gives null.
        if (startEntry == null || endEntry == null)
            return null;

        // Line numbers 0 mark a statement that is tied to no script line. FieldsFound is null
        // rather than 0 when no name was collected.
        return new ScriptLogStatement
        {
            LogLineNumber = startEntry.LogLineNumber,
            StartLineNumber = 0,
            EndLineNumber = 0,
            ScriptText = StringTable.bhg(-874625520),
            StatementType = StringTable.bhg(-874771378),
            TableName = null,
            StartTime = startEntry.Timestamp,
            EndTime = endEntry.Timestamp,
            FieldsFound = fieldNames.Count > 0 ? fieldNames.Count : null,
            FieldNames = fieldNames,
            LinesFetched = null,
            InfoMessages = messages,
            HasError = false
        };
    }

    /// <summary>
    /// Builds a standalone statement from the marked system messages, one name per message.
    /// </summary>
    private static ScriptLogStatement? BuildStandaloneTraceStatement(List<ScriptLogEntry> entries)
    {
        ScriptLogEntry? firstEntry = null;
        ScriptLogEntry? lastEntry = null;
        var messages = new List<string>();
        var names = new List<string>();

        // Every matching system message across the whole log goes into this one statement, unlike
        // the connect variant, which stops after one block.
        foreach (var entry in entries)
        {
            if (!entry.IsSystemMessage)
                continue;

            var content = entry.Content.Trim();
            if (content.StartsWith(StringTable.bhg(-874625401), StringComparison.Ordinal) && content.Contains(StringTable.bhg(-874626571)))
            {
                // firstEntry is set once and lastEntry on every match, so the statement spans from
                // the first matching message to the last.
                firstEntry ??= entry;
                lastEntry = entry;
                messages.Add(content);

                var markerIndex = content.IndexOf(StringTable.bhg(-874626571));
                // A marker at position 0 leaves no name. Names are deduplicated by exact,
                // case-sensitive comparison, while messages keep every occurrence.
                if (markerIndex > 0)
                {
                    var name = content.Substring(0, markerIndex).Trim();
                    if (!names.Contains(name))
                        names.Add(name);
                }
            }
        }

        // Without a matching message the method returns null, so no empty statement is added.
        if (firstEntry == null || messages.Count == 0)
            return null;

        return new ScriptLogStatement
        {
            LogLineNumber = firstEntry.LogLineNumber,
            StartLineNumber = 0,
            EndLineNumber = 0,
            ScriptText = StringTable.bhg(-874626577),
            StatementType = StringTable.bhg(-874771408),
            TableName = null,
            StartTime = firstEntry.Timestamp,
            EndTime = lastEntry!.Timestamp,
            FieldsFound = names.Count > 0 ? names.Count : null,
            FieldNames = names,
            LinesFetched = null,
            InfoMessages = messages,
            HasError = false
        };
    }

    /// <summary>
    /// Builds a statement from its script entries and the info messages logged for it.
    /// </summary>
    private static ScriptLogStatement? BuildStatement(List<ScriptLogEntry> entries, List<ScriptLogEntry> infoEntries)
    {
        if (entries.Count == 0)
            return null;

        // Sorting by script line number puts continuation lines in script order. OrderBy is
        // stable, so repeats of one line number keep their log order.
        var statementEntries = entries.Where(e => e.IsStatement).OrderBy(e => e.LineNumber).ToList();
        if (statementEntries.Count == 0)
            return null;

        var startLine = statementEntries.First().LineNumber!.Value;
        var endLine = statementEntries.Last().LineNumber!.Value;

        var scriptLines = statementEntries.Select(e => e.Content);
        // Lines are joined with Environment.NewLine. DetectStatementType and ExtractTableName
        // split on '\n' and trim, so any leftover '\r' does not matter.
        var scriptText = string.Join(Environment.NewLine, scriptLines);
        var statementType = DetectStatementType(scriptText);
        var tableName = ExtractTableName(scriptText);

        var startTime = statementEntries.First().Timestamp;
        // The statement ends at its last info message when it has one, and otherwise at its last
        // script line.
        var endTime = infoEntries.Count > 0 ? infoEntries.Last().Timestamp : statementEntries.Last().Timestamp;

        var fieldNames = new HashSet<string>();
        long totalLinesFetched = 0;
        var hasLinesFetched = false;
        var infoMessages = new List<string>();

        // Info messages are deduplicated by exact text with List.Contains, but every occurrence
        // still counts toward fields and rows below.
        foreach (var infoEntry in infoEntries)
        {
            var message = infoEntry.Content.Trim();
            if (!infoMessages.Contains(message))
                infoMessages.Add(message);

            var fieldsMatch = LoadCountRegex.Match(message);
            if (fieldsMatch.Success)
            {
                // Group 2 is the text between 'LOAD ' and the first source keyword: 'LOAD a, b, c
                // FROM x' gives 'a, b, c ', which splits into a, b and c. The HashSet uses the
                // default case-sensitive comparer, so a and A count as two fields.
                var fieldList = fieldsMatch.Groups[2].Value.TrimEnd(',', ' ');
                var fields = fieldList.Split(',', StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => f.Trim())
                    .Where(f => !string.IsNullOrEmpty(f));
                foreach (var field in fields)
                {
                    fieldNames.Add(field);
                }
            }

            var rowsMatch = NoOfRowsRegex.Match(message);
            if (rowsMatch.Success)
            {
                var rows = rowsMatch.Groups[1].Value.Replace(StringTable.bhg(-874712151), string.Empty);
                // Counts from several row-count messages are summed, so 100 and 250 give 350.
                // hasLinesFetched tells a logged count of 0 apart from no count at all, which
                // leaves LinesFetched null.
                totalLinesFetched += long.Parse(rows);
                hasLinesFetched = true;
            }
        }

        // Only an info message that begins with the literal SQL error prefix, compared
        // case-insensitively, flags an error; other messages do not set HasError.
        var hasError = infoMessages.Any(msg => msg.StartsWith("SQL ##### error", StringComparison.OrdinalIgnoreCase));

        return new ScriptLogStatement
        {
            LogLineNumber = statementEntries.First().LogLineNumber,
            StartLineNumber = startLine,
            EndLineNumber = endLine,
            ScriptText = scriptText,
            StatementType = statementType,
            TableName = tableName,
            StartTime = startTime,
            EndTime = endTime,
            FieldsFound = fieldNames.Count > 0 ? fieldNames.Count : null,
            FieldNames = fieldNames.ToList(),
            LinesFetched = hasLinesFetched ? totalLinesFetched : null,
            InfoMessages = infoMessages,
            HasError = hasError
        };
    }

    #region Call Block Processing

    /// <summary>
    /// Builds a composite Call block statement from a CALL line entry group and its associated inner statements.
    /// Field names and fetched lines of the inner statements are merged into the block.
    /// </summary>
    private static ScriptLogStatement? BuildCallBlockStatement(List<ScriptLogEntry> entries, List<ScriptLogEntry> logEntries)
    {
        if (entries.Count == 0)
            return null;

        // Only entries flagged IsStatement are used, and with none the block is null.
        var statementEntries = entries.Where(e => e.IsStatement).ToList();
        if (statementEntries.Count == 0)
            return null;

        // The first script entry is the opening call line and supplies the text, the name and the
        // start line; the last entry supplies the end line.
        var callEntry = statementEntries.First();
        var lastEntry = statementEntries.Last();
        var scriptText = callEntry.Content.Trim();

        var subName = ExtractSubroutineName(scriptText);
        var startTimestamp = callEntry.Timestamp;
        // The block ends at its last collected system message if there is one, and otherwise at
        // its last script entry.
        var endTimestamp = logEntries.Count > 0 ? logEntries.Last().Timestamp : lastEntry.Timestamp;

        // The block's system messages are passed to its inner statements. The block totals below
        // come only from those statements, so the block's own InfoMessages stay empty.
        var innerStatements = FindCallInnerStatements(entries, logEntries);
        var totalFieldsFound = new HashSet<string>();
        long totalLinesFetched = 0;
        var hasLinesFetched = false;

        // Rows are summed and field names merged in a case-sensitive set, so a field loaded by two
        // inner statements counts once. Example: inner counts of 100 and null give LinesFetched
        // 100.
        foreach (var stmt in innerStatements)
        {
            if (stmt.LinesFetched.HasValue)
            {
                totalLinesFetched += stmt.LinesFetched.Value;
                hasLinesFetched = true;
            }
            foreach (var f in stmt.FieldNames)
            {
                totalFieldsFound.Add(f);
            }
        }

        // TableName holds the subroutine name rather than a table, and HasError is true when any
        // inner statement has an error.
        var stmtStub = new ScriptLogStatement
        {
            LogLineNumber = callEntry.LogLineNumber,
            StartLineNumber = callEntry.LineNumber!.Value,
            EndLineNumber = lastEntry.LineNumber!.Value,
            ScriptText = scriptText,
            StatementType = StringTable.bhg(-874770582),
            TableName = subName,
            StartTime = startTimestamp,
            EndTime = endTimestamp,
            FieldsFound = totalFieldsFound.Count > 0 ? totalFieldsFound.Count : null,
            FieldNames = totalFieldsFound.ToList(),
            LinesFetched = hasLinesFetched ? totalLinesFetched : null,
            InfoMessages = [],
            InnerStatements = innerStatements,
            HasError = innerStatements.Any(s => s.HasError)
        };

        return stmtStub;
    }

    /// <summary>
    /// Splits the entries inside a CALL block into inner statements and assigns
    /// each one the info messages logged between it and the next entry.
    /// </summary>
    private static List<ScriptLogStatement> FindCallInnerStatements(List<ScriptLogEntry> callDirectEntries, List<ScriptLogEntry> allLogEntries)
    {
        var innerStatements = new List<ScriptLogStatement>();

        var statementEntries = callDirectEntries.Where(e => e.IsStatement).ToList();
        // With fewer than two script entries there is only the opening line, so no inner statement
        // can exist.
        if (statementEntries.Count < 2)
            return innerStatements;

        var lastEntry = statementEntries.Last().Content.Trim().ToUpperInvariant();
        var lastEntryIsBlockEnd = lastEntry == StringTable.bhg(-874625379) || lastEntry == StringTable.bhg(-874770549);
        // The opening line is always dropped, and the last one too when it is an end marker:
        // entries open, A, B, end leave A and B.
        var innerEntries = lastEntryIsBlockEnd
            ? statementEntries.Skip(1).Take(statementEntries.Count - 2).ToList()
            : statementEntries.Skip(1).ToList();

        if (innerEntries.Count == 0)
            return innerStatements;

        // The grouping repeats the keyword and block rules of BuildStatements without the
        // line-number rules; here only row-count messages end a load.
        List<ScriptLogEntry> currentGroup = [];
        List<ScriptLogEntry> currentInfo = [];
        bool isLoading = false;
        bool isBlockStart = false;
        bool loadFinished = false;
        // infoIndex walks allLogEntries once from start to end and relies on log order, so each
        // info message goes to at most one group. Messages logged before the first inner entry are
        // skipped and belong to no group.
        int infoIndex = 0;

        foreach (var entry in innerEntries)
        {
            var isLoadingStatement = IsLoadingStatement(entry.Content);
            var isNewStatement = StartsWithStatementKeyword(entry.Content);
            var isBlockStatement = IsBlockStatementStart(entry.Content);

            var shouldStartNew = false;
            if (currentGroup.Count == 0)
            {
                shouldStartNew = true;
            }
            else if (isLoading && !loadFinished)
            {
                shouldStartNew = false;
            }
            else if (isBlockStart && !isBlockStatement)
            {
                shouldStartNew = false;
            }
            else if (isNewStatement && !isBlockStart)
            {
                shouldStartNew = true;
            }
            else if (isBlockStatement && !isBlockStart && currentGroup.Count > 0)
            {
                shouldStartNew = true;
            }

            // A finished group is built at once with BuildStatement and its collected info
            // messages.
            if (shouldStartNew && currentGroup.Count > 0)
            {
                var stmt = BuildStatement(currentGroup, currentInfo);
                if (stmt is not null)
                    innerStatements.Add(stmt);

                currentGroup = [];
                currentInfo = [];
                isLoading = false;
                isBlockStart = false;
                loadFinished = false;
            }

            currentGroup.Add(entry);

            if (currentGroup.Count == 1)
            {
                isBlockStart = isBlockStatement;
            }
            else if (!isBlockStatement)
            {
                isBlockStart = false;
            }

            if (isLoadingStatement)
            {
                isLoading = true;
            }

            // Skip info messages logged before this entry
            while (infoIndex < allLogEntries.Count && allLogEntries[infoIndex].LogLineNumber < entry.LogLineNumber)
                infoIndex++;

            // The next inner entry's log line bounds this entry's info messages; for the last
            // entry the bound is int.MaxValue.
            var nextLogLineNumber = innerEntries.SkipWhile(e => e.LogLineNumber <= entry.LogLineNumber).FirstOrDefault()?.LogLineNumber ?? int.MaxValue;

            // Collect info messages logged between this entry and the next one
            for (; infoIndex < allLogEntries.Count
                   && allLogEntries[infoIndex].LogLineNumber > entry.LogLineNumber
                   && allLogEntries[infoIndex].LogLineNumber < nextLogLineNumber; infoIndex++)
            {
                currentInfo.Add(allLogEntries[infoIndex]);
                if (NoOfRowsRegex.IsMatch(allLogEntries[infoIndex].Content.Trim()))
                    loadFinished = true;
            }
        }

        // Handle remaining group together with all remaining info messages
        if (currentGroup.Count > 0)
        {
            // Messages not yet consumed, including those logged after the last inner entry, all go
            // to the last group.
            for (; infoIndex < allLogEntries.Count; infoIndex++)
            {
                currentInfo.Add(allLogEntries[infoIndex]);
            }

            var stmt = BuildStatement(currentGroup, currentInfo);
            if (stmt is not null)
                innerStatements.Add(stmt);
        }

        return innerStatements;
    }

    #endregion

    #endregion

    #region Stage 4: Extract Names

    /// <summary>
    /// Returns null unless the line starts with the looked-up opening keyword. The name is the
    /// remaining text cut at the first '(' or space, so a remainder 'Load_Data(1, 2)' gives
    /// Load_Data and 'Init' gives Init.
    /// </summary>
    private static string? ExtractSubroutineName(string scriptLine)
    {
        var trimmed = scriptLine.Trim();
        if (!trimmed.StartsWith(StringTable.bhg(-874624150), StringComparison.OrdinalIgnoreCase))
            return null;

        // Find first '(' or whitespace
        var subName = trimmed[5..].Trim();
        var paren = subName.IndexOf('(');
        // The test is paren > 0, so a remainder that starts with '(' falls through to the space
        // check.
        if (paren > 0)
            return subName[..paren].Trim();

        var space = subName.IndexOf(' ');
        if (space > 0)
            return subName[..space].Trim();

        return subName;
    }

    /// <summary>
    /// Extracts the table name of a statement from its label, its first line or its source path.
    /// </summary>
    /// <summary>
    /// The statement's keyword in upper case (LOAD, SQL, STORE, DROP, LET, SET, CALL, ...), after a
    /// leading "Label:" line; $(Include=...) gives INCLUDE and text without a keyword UNSUPPORTED.
    /// </summary>
    private static string DetectStatementType(string scriptText)
    {
        foreach (var rawLine in scriptText.Split('\n'))
        {
            var line = rawLine.Trim();
            // Blank lines and label lines (ending in ':' with no space) are skipped, so 'Orders:'
            // then 'LOAD a' gives LOAD. Only the first remaining line decides the type.
            if (line.Length == 0 || (line.EndsWith(':') && !line.Contains(' ')))
                continue;
            if (line.StartsWith("$(Include", StringComparison.OrdinalIgnoreCase) || line.StartsWith("$(Must_Include", StringComparison.OrdinalIgnoreCase))
                return "INCLUDE";
            // The keyword is the leading run of letters and underscores: 'SQL SELECT *' gives SQL
            // and 'NoConcatenate LOAD' gives NOCONCATENATE. A line that starts with a digit or a
            // symbol gives UNSUPPORTED.
            var keyword = new string(line.TakeWhile(c => char.IsLetter(c) || c == '_').ToArray()).ToUpperInvariant();
            return keyword.Length == 0 ? "UNSUPPORTED" : keyword;
        }
        return "UNSUPPORTED";
    }

    private static string? ExtractTableName(string scriptText)
    {
        var lines = scriptText.Split('\n');
        // lines[0] always exists, because Split returns at least one element even for empty text.
        var firstLine = lines[0].Trim();

        // Label line such as "TableName:"
        if (firstLine.EndsWith(':') && !firstLine.Contains(' '))
            return firstLine.TrimEnd(':');

        // Two patterns from StringTable are tried in order on the first line only, and each
        // returns its first captured group trimmed.
        var firstMatch = Regex.Match(firstLine, StringTable.bhg(-874529659), RegexOptions.IgnoreCase, RegexTimeout);
        if (firstMatch.Success)
            return firstMatch.Groups[1].Value.Trim();

        var secondMatch = Regex.Match(firstLine, StringTable.bhg(-874529716), RegexOptions.IgnoreCase, RegexTimeout);
        if (secondMatch.Success)
            return secondMatch.Groups[1].Value.Trim();

        // When the first line yields no name, the whole text is searched for a source path.
        var sourceName = ExtractTableNameFromSourcePath(scriptText);
        if (sourceName != null)
            return sourceName;

        return null;
    }

    /// <summary>
    /// Extracts a table name from the file name of the statement's source path ("path/Table.qvd" -> "Table").
    /// </summary>
    private static string? ExtractTableNameFromSourcePath(string scriptText)
    {
        // The second pattern is tried only when the first finds nothing, and either one must
        // capture the path in group 1.
        var match = Regex.Match(scriptText, StringTable.bhg(-874529748), RegexOptions.IgnoreCase, RegexTimeout);
        if (!match.Success)
            match = Regex.Match(scriptText, StringTable.bhg(-874529773), RegexOptions.IgnoreCase, RegexTimeout);

        if (!match.Success)
            return null;

        var path = match.Groups[1].Value;
        // Forward and back slashes both count as separators, so a Windows path ending in Sales.qvd
        // gives Sales. A path that ends in a separator leaves an empty name and returns null.
        var separatorIndex = path.LastIndexOfAny(['/', '\\']);
        var fileName = separatorIndex >= 0 ? path.Substring(separatorIndex + 1) : path;

        // Only .qvd is removed, ignoring case; other extensions stay, so Sales.csv remains
        // Sales.csv.
        if (fileName.EndsWith(".qvd", StringComparison.OrdinalIgnoreCase))
            fileName = fileName.Substring(0, fileName.Length - 4);

        return !string.IsNullOrEmpty(fileName) ? fileName : null;
    }

    #endregion

    #region Stage 5: Build Field Lineage Index

    /// <summary>
    /// Builds comprehensive field lineage index showing where each field comes from
    /// </summary>
    private static FieldLineageIndex BuildFieldLineageIndex(List<ScriptLogStatement> statements, CancellationToken cancellationToken)
    {
        var index = new FieldLineageIndex();

        // This holds the latest default library connection seen so far. It carries forward to
        // every later statement in list order, across call blocks too.
        string? defaultLibConnection = null;

        foreach (var statement in statements)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Check if this statement sets the default library connection
            var connectionInCurrentStatement = ExtractDefaultLibConnectionName(statement);
            if (connectionInCurrentStatement != null)
            {
                defaultLibConnection = connectionInCurrentStatement;
                // A statement that sets the connection is not indexed itself.
                continue;
            }

            // Check if this is a Call block - if so, process its inner statements
            if (statement.IsCallBlock)
            {
                // Process inner statements
                foreach (var innerStatement in statement.InnerStatements)
                {
                    // Check if inner statement sets the default library connection
                    var connectionInInnerStatement = ExtractDefaultLibConnectionName(innerStatement);
                    // Inner statements are handled like top-level ones, and a connection set
                    // inside a block stays in effect after the block.
                    if (connectionInInnerStatement != null)
                    {
                        defaultLibConnection = connectionInInnerStatement;
                        continue;
                    }

                    AddStatementFieldsToIndex(index, innerStatement, defaultLibConnection);
                }
                // The call block itself is not indexed, so its merged field names are not added a
                // second time.
                continue;
            }

            AddStatementFieldsToIndex(index, statement, defaultLibConnection);
        }

        return index;
    }

    /// <summary>
    /// Adds field sources from a statement to the field lineage index
    /// </summary>
    private static void AddStatementFieldsToIndex(FieldLineageIndex index, ScriptLogStatement statement, string? defaultConnectionName)
    {
        // Statements without field names, such as finishing statements, add nothing.
        if (statement.FieldNames.Count == 0)
            return;

        // Skip non-executable wrapper blocks (log synthesis artifacts)
        if (statement.StartLineNumber == 0 && statement.ScriptText.StartsWith("{BLOCK:"))
            return;

        // Source type and path are worked out once and shared by all fields of the statement. The
        // wildcard flag after this uses case-sensitive substring tests plus a regex for a Name.*
        // form, so T1.* sets it but a lower-case '* from' does not.
        var (sourceType, sourcePath) = DetermineSourceType(statement.ScriptText);

        // Check if this is a wildcard load
        var isWildcardLoad =
        statement.ScriptText.Contains("* RESIDENT") ||
        statement.ScriptText.Contains("* FROM") ||
        statement.ScriptText.Contains("* { 1 }") ||
        statement.ScriptText.Contains("* INLINE [") ||
        System.Text.RegularExpressions.Regex.IsMatch(statement.ScriptText, @"(\w+)\.\*", RegexOptions.IgnoreCase, RegexTimeout);

        // The default connection is attached only when a default has been seen, the source is a
        // file type with a path, and that path lacks the looked-up library marker.
        string? defaultLibConnectionName = null;
        if (defaultConnectionName != null && sourcePath != null && IsFileSourceType(sourceType) && sourcePath.IndexOf(StringTable.bhg(-874772374), StringComparison.OrdinalIgnoreCase) < 0)
        {
            defaultLibConnectionName = defaultConnectionName;
        }

        // Build expression map
        var expressionMap = ExtractFieldExpressions(statement.ScriptText, statement.FieldNames);

        // Add individual field sources to index
        foreach (var fieldName in statement.FieldNames)
        {
            // A field with no matching alias expression gets a null Expression. The map compares
            // names case-insensitively.
            expressionMap.TryGetValue(fieldName, out var expression);

            var source = new FieldSource
            {
                TableName = statement.TableName,
                StatementType = statement.StatementType,
                ScriptLineNumber = statement.StartLineNumber,
                LogLineNumber = statement.LogLineNumber,
                SourceType = sourceType,
                SourcePath = sourcePath,
                IsWildcardLoad = isWildcardLoad,
                Duration = statement.Duration,
                Expression = expression,
                DefaultLibConnectionName = defaultLibConnectionName,
            };

            // Each field gets its own FieldSource, and the index receives them in statement order.
            index.AddFieldSource(fieldName, source);
        }
    }

    /// <summary>
    /// Extracts field expressions from LOAD/SELECT statement strings.
    /// </summary>
    /// <param name="scriptText">Full script text of the statement</param>
    /// <param name="fieldNames">List of field names found</param>
    /// <returns>Dictionary mapping field name to its expression (if any)</returns>
    private static Dictionary<string, string?> ExtractFieldExpressions(string scriptText, List<string> fieldNames)
    {
        var result = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);

        if (string.IsNullOrWhiteSpace(scriptText))
            return result;

        // Positions are found in the upper-cased copy and used on the original text. This works
        // because invariant upper-casing maps each character to exactly one character, and it
        // keeps the extracted expressions in their original case.
        var upperScript = scriptText.ToUpperInvariant();

        // Find where the field list starts (after LOAD/SELECT keyword)
        var fieldListStart = FindFieldListStart(upperScript);
        if (fieldListStart < 0)
            return result;

        // Find where the field list ends (at FROM, WHERE, JOIN, etc.)
        var fieldListEnd = FindFieldListEnd(upperScript, fieldListStart);
        // A list end at or before the start gives an empty map.
        if (fieldListEnd <= fieldListStart)
            return result;

        // Adding 4 places the text start just after the keyword. For 'LOAD ' at k the start is k
        // and the text begins at k + 4, the space; for 'SELECT ' at k the start is k + 2 and the
        // text begins at k + 6, also the space. ParseFieldList trims that space away.
        var textStart = fieldListStart + 4;
        var fieldListText = scriptText.Substring(textStart, fieldListEnd - textStart);

        // Parse individual field expressions
        var fieldExpressions = ParseFieldList(fieldListText);

        // Match field names to their expressions
        foreach (var fieldName in fieldNames)
        {
            // For each field, the first expression whose trailing alias equals the name, ignoring
            // case and brackets, is stored: 'Sum(Amount) as Total' is stored for Total. A plain
            // name with no whitespace has no alias and is never stored.
            foreach (var expr in fieldExpressions)
            {
                var trimmedExpr = expr.Trim();
                if (string.IsNullOrEmpty(trimmedExpr))
                    continue;

                // The alias is the token after ' as ' or whitespace at the end, optionally in
                // brackets: 'Customer as [Cust Name]' gives Cust Name once the brackets are
                // trimmed.
                var aliasMatch = Regex.Match(trimmedExpr, @"(?:\s+[Aa][Ss]\s+|\s+)(\[?[^\]]+\]?)$", RegexOptions.IgnoreCase, RegexTimeout);
                if (aliasMatch.Success)
                {
                    var alias = aliasMatch.Groups[1].Value.Trim(['[', ']']);
                    if (string.Equals(alias, fieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        result[fieldName] = trimmedExpr;
                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Finds where the field list starts in a LOAD/SELECT statement.
    /// </summary>
    private static int FindFieldListStart(string upperScript)
    {
        // The keywords are tried in this order and the first one found anywhere wins, so a text
        // containing 'LOAD ' uses that position even if a SELECT comes earlier.
        string[] keywords = ["LOAD ", "SELECT ", "LOAD\r\n", "SELECT\r\n"];
        foreach (var keyword in keywords)
        {
            var index = upperScript.IndexOf(keyword);
            if (index >= 0)
                return index + keyword.Length - 5; // -5 to account for removed "LOAD " or "SELECT "
        }

        // Also handle if script starts with LOAD/SELECT directly
        if (upperScript.StartsWith("LOAD") || upperScript.StartsWith("SELECT") || upperScript.StartsWith("TRACE"))
            return 0;

        return -1;
    }

    /// <summary>
    /// Finds where the field list ends (before FROM, WHERE, JOIN, etc.)
    /// </summary>
    private static int FindFieldListEnd(string upperScript, int startIndex)
    {
        // Twelve terminator strings from StringTable and ';' are searched from startIndex on, and
        // the earliest hit ends the list.
        string[] terminators =
        [
            StringTable.bhg(-874528940),
            StringTable.bhg(-874528951),
            StringTable.bhg(-874528962),
            StringTable.bhg(-874528973),
            StringTable.bhg(-874528996),
            StringTable.bhg(-874529011),
            StringTable.bhg(-874529026),
            StringTable.bhg(-874529043),
            StringTable.bhg(-874529060),
            StringTable.bhg(-874529069),
            StringTable.bhg(-874529096),
            StringTable.bhg(-874529115)
        ];

        // With no terminator and no semicolon, the list runs to the end of the text.
        int earliestEnd = upperScript.Length;

        foreach (var terminator in terminators)
        {
            var index = upperScript.IndexOf(terminator, startIndex);
            if (index >= 0 && index < earliestEnd)
                earliestEnd = index;
        }

        var semicolonIndex = upperScript.IndexOf(';', startIndex);
        if (semicolonIndex >= 0 && semicolonIndex < earliestEnd)
            earliestEnd = semicolonIndex;

        return earliestEnd;
    }

    /// <summary>
    /// Parses the field list text into individual expressions, handling nested expressions.
    /// Uses optimized single-pass algorithm for better performance.
    /// </summary>
    private static List<string> ParseFieldList(string fieldListText)
    {
        var results = new List<string>();
        var currentExpr = new System.Text.StringBuilder();
        // Commas split expressions only at parenthesis depth 0 and outside quotes and brackets:
        // "a, Sum(b, c) as s, '1,2' as t" gives three expressions.
        var parenDepth = 0;
        var inSingleQuotes = false;
        var inDoubleQuotes = false;
        var inBrackets = false;

        for (int i = 0; i < fieldListText.Length; i++)
        {
            var c = fieldListText[i];

            // Handle quotes - don't split inside quotes
            if (c == '\'' && !inDoubleQuotes && !inBrackets)
            {
                inSingleQuotes = !inSingleQuotes;
                currentExpr.Append(c);
            }
            else if (c == '"' && !inSingleQuotes && !inBrackets)
            {
                inDoubleQuotes = !inDoubleQuotes;
                currentExpr.Append(c);
            }
            else if (c == '[' && !inSingleQuotes && !inDoubleQuotes)
            {
                inBrackets = true;
                currentExpr.Append(c);
            }
            else if (c == ']' && inBrackets)
            {
                inBrackets = false;
                currentExpr.Append(c);
            }
            else if (c == '(' && !inSingleQuotes && !inDoubleQuotes && !inBrackets)
            {
                parenDepth++;
                currentExpr.Append(c);
            }
            else if (c == ')' && !inSingleQuotes && !inDoubleQuotes && !inBrackets)
            {
                parenDepth--;
                currentExpr.Append(c);
            }
            else if (c == ',' && parenDepth == 0 && !inSingleQuotes && !inDoubleQuotes && !inBrackets)
            {
                // End of a field expression
                var expr = currentExpr.ToString().Trim();
                // A bare '*' is dropped, and so are the empty pieces left by doubled commas.
                if (!string.IsNullOrEmpty(expr) && expr != "*")
                    results.Add(expr);
                currentExpr.Clear();
            }
            else
            {
                currentExpr.Append(c);
            }
        }

        // Add the last expression
        var lastExpr = currentExpr.ToString().Trim();
        if (!string.IsNullOrEmpty(lastExpr) && lastExpr != "*")
            results.Add(lastExpr);

        return results;
    }

    /// <summary>
    /// Determines the source type and path from a LOAD/SELECT statement
    /// </summary>
    private static (string SourceType, string? SourcePath) DetermineSourceType(string scriptText)
    {
        // The checks run in a fixed order and the first hit decides; only the FROM branch works
        // out the type from the path itself.
        var upperScript = scriptText.ToUpperInvariant();

        // Any of three substrings gives a fixed type with no path.
        if (upperScript.Contains(StringTable.bhg(-874529134)) || upperScript.Contains(StringTable.bhg(-874529152)) || upperScript.Contains(StringTable.bhg(-874529162)))
            return (StringTable.bhg(-874771267), null);

        // When this pattern matches, its trimmed group 1 becomes the path with a fixed type.
        var firstSourceMatch = Regex.Match(scriptText, StringTable.bhg(-874529180), RegexOptions.IgnoreCase, RegexTimeout);
        if (firstSourceMatch.Success)
            return (StringTable.bhg(-874529206), firstSourceMatch.Groups[1].Value.Trim());

        if (upperScript.Contains(StringTable.bhg(-874772040)))
            return (StringTable.bhg(-874771246), null);

        // A substring anywhere, or a leading prefix, gives a fixed type with a description from
        // ExtractSourceDescription.
        if (upperScript.Contains(StringTable.bhg(-874529553)) || upperScript.StartsWith(StringTable.bhg(-874626784)))
            return (StringTable.bhg(-874771980), ExtractSourceDescription(scriptText));

        // Extract FROM path - preserving original case
        var fromMatch = Regex.Match(scriptText, StringTable.bhg(-874529223), RegexOptions.IgnoreCase, RegexTimeout);
        // The second pattern is tried only when the first fails. The captured path keeps its
        // original case and loses surrounding quotes.
        if (!fromMatch.Success)
            fromMatch = Regex.Match(scriptText, StringTable.bhg(-874529245), RegexOptions.IgnoreCase, RegexTimeout);

        if (fromMatch.Success)
        {
            var path = fromMatch.Groups[1].Value.Trim().Trim('\'', '"');
            var pathType = DetectPathType(path);

            // When the path type is one of the two values DetectPathType gives last, a format
            // clause found by another pattern is prefixed with a fixed string and classified
            // again. The returned path stays the one captured.
            if (pathType == StringTable.bhg(-874529276) || pathType == StringTable.bhg(-874530305))
            {
                var formatMatch = Regex.Match(scriptText, StringTable.bhg(-874530321), RegexOptions.IgnoreCase, RegexTimeout);
                if (formatMatch.Success)
                    pathType = DetectPathType(StringTable.bhg(-874530380) + formatMatch.Groups[1].Value);
            }

            return (pathType, path);
        }

        // When no branch matches, the result is a fixed type with no path.
        return (StringTable.bhg(-874724548), null);
    }

    private static string? ExtractSourceDescription(string scriptText)
    {
        // Two patterns are tried in order. The first capture is returned untrimmed; the second
        // uses Singleline, so its capture may span lines, and is trimmed.
        var firstMatch = Regex.Match(scriptText, StringTable.bhg(-874530387), RegexOptions.IgnoreCase, RegexTimeout);
        if (firstMatch.Success)
            return firstMatch.Groups[1].Value;

        var secondMatch = Regex.Match(scriptText, StringTable.bhg(-874530422), RegexOptions.IgnoreCase | RegexOptions.Singleline, RegexTimeout);
        if (secondMatch.Success)
            return secondMatch.Groups[1].Value.Trim();

        return null;
    }

    /// <summary>
    /// Detects the type of data source from the path
    /// </summary>
    private static string DetectPathType(string path)
    {
        // The path is lower-cased once, so every test ignores case. The tests run in order and the
        // first match wins, so Data.QVD is handled as .qvd.
        var lowerPath = path.ToLowerInvariant();

        if (lowerPath.EndsWith(".qvd"))
            return StringTable.bhg(-874770942);

        if (lowerPath.EndsWith(".csv") || lowerPath.EndsWith(".txt"))
            return StringTable.bhg(-874530479);

        if (lowerPath.EndsWith(StringTable.bhg(-874768697)))
            return StringTable.bhg(-874771986);

        if (lowerPath.EndsWith(StringTable.bhg(-874530491)))
            return StringTable.bhg(-874727580);

        if (lowerPath.EndsWith(StringTable.bhg(-874530504)))
            return StringTable.bhg(-874530509);

        if (lowerPath.EndsWith(StringTable.bhg(-874530523)))
            return StringTable.bhg(-874530535);

        if (lowerPath.EndsWith(StringTable.bhg(-874530548)) || lowerPath.EndsWith(StringTable.bhg(-874530560)))
            return StringTable.bhg(-874530565);

        // This substring test comes after all extension tests, so a recognised extension takes
        // precedence. The prefix test and the default after it give the two values that
        // DetermineSourceType checks again against a format clause.
        if (lowerPath.Contains(StringTable.bhg(-874649263)))
            return StringTable.bhg(-874530578);

        if (lowerPath.StartsWith(StringTable.bhg(-874772374)))
            return StringTable.bhg(-874530305);

        return StringTable.bhg(-874529276);
    }

    /// <summary>
    /// Checks whether a source type is one that is read through a library connection path.
    /// </summary>
    private static bool IsFileSourceType(string? sourceType)
    {
        // A null type is never a file type.
        if (sourceType == null)
            return false;

        // The list is built from the same ten lookups that DetectPathType returns, so every type
        // it can produce passes this test.
        return sourceType == StringTable.bhg(-874770942) ||
            sourceType == StringTable.bhg(-874771986) ||
            sourceType == StringTable.bhg(-874530509) ||
            sourceType == StringTable.bhg(-874727580) ||
            sourceType == StringTable.bhg(-874530535) ||
            sourceType == StringTable.bhg(-874530565) ||
            sourceType == StringTable.bhg(-874529276) ||
            sourceType == StringTable.bhg(-874530479) ||
            sourceType == StringTable.bhg(-874530578) ||
            sourceType == StringTable.bhg(-874530305);
    }

    /// <summary>
    /// Extracts the connection name from a statement that sets the default library connection.
    /// Returns null for any other statement.
    /// </summary>
    private static string? ExtractDefaultLibConnectionName(ScriptLogStatement statement)
    {
        // Only statements of one looked-up statement type are considered, compared
        // case-insensitively.
        if (!statement.StatementType.Equals(StringTable.bhg(-874530595), StringComparison.OrdinalIgnoreCase))
            return null;

        var match = Regex.Match(statement.ScriptText, StringTable.bhg(-874530611), RegexOptions.IgnoreCase, RegexTimeout);
        if (!match.Success)
            return null;

        // The captured value loses a trailing ';', surrounding quotes and brackets before the
        // marker is searched.
        var value = match.Groups[1].Value.Trim().TrimEnd(';').Trim().Trim(['\'', '"', '[', ']']);
        var libIndex = value.IndexOf(StringTable.bhg(-874772374), StringComparison.OrdinalIgnoreCase);
        if (libIndex < 0)
            return null;

        // The connection name is the text after the marker up to the first slash or backslash, or
        // to the end of the value; an empty or blank name gives null.
        var afterLib = value.Substring(libIndex + 6);
        var separatorIndex = afterLib.IndexOfAny(['/', '\\']);
        var connectionName = separatorIndex >= 0 ? afterLib.Substring(0, separatorIndex) : afterLib;

        return !string.IsNullOrWhiteSpace(connectionName) ? connectionName : null;
    }

    #endregion

    #region Detection Helpers

    /// <summary>
    /// Checks if a line starts with a keyword that begins a new statement.
    /// Labels and control block keywords do not count.
    /// </summary>
    private static bool StartsWithStatementKeyword(string scriptLine)
    {
        var trimmed = scriptLine.Trim().ToUpperInvariant();

        // These early returns test the same conditions as IsBlockStatementStart with the opposite
        // result, so a line accepted as a block start is never also a new statement.
        if (trimmed.EndsWith(':') && !trimmed.Contains(' ') && !trimmed.Contains('\t'))
            return false;

        if (trimmed.StartsWith(StringTable.bhg(-874626601)) || trimmed.StartsWith(StringTable.bhg(-874626617)) ||
            trimmed.StartsWith(StringTable.bhg(-874626640)) || trimmed.StartsWith(StringTable.bhg(-874626655)) ||
            trimmed.StartsWith(StringTable.bhg(-874626670)) || trimmed.StartsWith(StringTable.bhg(-874626682)))
        {
            // Lines with these prefixes count as statements only when they also contain one
            // looked-up substring.
            if (!trimmed.Contains(StringTable.bhg(-874770688)))
                return false;
        }

        if (trimmed.StartsWith(StringTable.bhg(-874626693)) || trimmed.StartsWith(StringTable.bhg(-874626714)))
        {
            if (!trimmed.Contains(StringTable.bhg(-874770688)))
                return false;
        }

        // Each keyword is a plain prefix test on upper-cased text, so a keyword need not be
        // followed by a space. Any hit returns true, so the order of the list does not matter.
        string[] keywords =
        [
            StringTable.bhg(-874626734), StringTable.bhg(-874626747), "LOAD", "SELECT",
            StringTable.bhg(-874626784), StringTable.bhg(-874626789), StringTable.bhg(-874626801), StringTable.bhg(-874626819),
            StringTable.bhg(-874626832), StringTable.bhg(-874626843), StringTable.bhg(-874626860), StringTable.bhg(-874626874),
            StringTable.bhg(-874624150), "TRACE", StringTable.bhg(-874626886), StringTable.bhg(-874626897),
            StringTable.bhg(-874624934), StringTable.bhg(-874626914), StringTable.bhg(-874626927), StringTable.bhg(-874626939),
            StringTable.bhg(-874626951), StringTable.bhg(-874626957), StringTable.bhg(-874626971), StringTable.bhg(-874626983),
            StringTable.bhg(-874626995), StringTable.bhg(-874627001), StringTable.bhg(-874627019), StringTable.bhg(-874627031),
            StringTable.bhg(-874627043), StringTable.bhg(-874624107), StringTable.bhg(-874770549), StringTable.bhg(-874627056),
            StringTable.bhg(-874627066), StringTable.bhg(-874626059), StringTable.bhg(-874626074), StringTable.bhg(-874626091),
            StringTable.bhg(-874626101), StringTable.bhg(-874626124), StringTable.bhg(-874623344), StringTable.bhg(-874626133),
            StringTable.bhg(-874626155), StringTable.bhg(-874626175), StringTable.bhg(-874626196), StringTable.bhg(-874626215),
            StringTable.bhg(-874626232), StringTable.bhg(-874626601), StringTable.bhg(-874626617), StringTable.bhg(-874626640),
            StringTable.bhg(-874626655), StringTable.bhg(-874626670), StringTable.bhg(-874626247), StringTable.bhg(-874626693),
            StringTable.bhg(-874770693), StringTable.bhg(-874626268), StringTable.bhg(-874626277), StringTable.bhg(-874626290),
            StringTable.bhg(-874626301), StringTable.bhg(-874626320), StringTable.bhg(-874626329), StringTable.bhg(-874626342),
            StringTable.bhg(-874626361), StringTable.bhg(-874626383), StringTable.bhg(-874626402), StringTable.bhg(-874626419),
            StringTable.bhg(-874626429), StringTable.bhg(-874626447), StringTable.bhg(-874626462), StringTable.bhg(-874626492),
            StringTable.bhg(-874626507), StringTable.bhg(-874626523), StringTable.bhg(-874626538), StringTable.bhg(-874626549),
            StringTable.bhg(-874529287), StringTable.bhg(-874529303), StringTable.bhg(-874529313), StringTable.bhg(-874529325),
            StringTable.bhg(-874529343), StringTable.bhg(-874529360), StringTable.bhg(-874529373), StringTable.bhg(-874529391),
            StringTable.bhg(-874529408), StringTable.bhg(-874529419), StringTable.bhg(-874529429), StringTable.bhg(-874529448),
            StringTable.bhg(-874529461)
        ];

        foreach (var keyword in keywords)
        {
            if (trimmed.StartsWith(keyword))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks if a line should be treated as a block statement start (labels and control block keywords).
    /// </summary>
    private static bool IsBlockStatementStart(string scriptLine)
    {
        // A line is a label when it ends in ':' and contains no space or tab: 'Orders:' is a
        // label, 'Orders: x' is not.
        var trimmed = scriptLine.Trim().ToUpperInvariant();

        // Labels
        if (trimmed.EndsWith(':') && !trimmed.Contains(' ') && !trimmed.Contains('\t'))
            return true;

        // The same prefix groups and substring test as in StartsWithStatementKeyword, with the
        // opposite result.
        if (trimmed.StartsWith(StringTable.bhg(-874626601)) || trimmed.StartsWith(StringTable.bhg(-874626617)) ||
            trimmed.StartsWith(StringTable.bhg(-874626640)) || trimmed.StartsWith(StringTable.bhg(-874626655)) ||
            trimmed.StartsWith(StringTable.bhg(-874626670)) || trimmed.StartsWith(StringTable.bhg(-874626682)))
        {
            if (!trimmed.Contains(StringTable.bhg(-874770688)))
                return true;
        }

        if (trimmed.StartsWith(StringTable.bhg(-874626693)) || trimmed.StartsWith(StringTable.bhg(-874626714)))
        {
            if (!trimmed.Contains(StringTable.bhg(-874770688)))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks if a line starts a statement that loads data (LOAD/SELECT or a prefixed load).
    /// </summary>
    private static bool IsLoadingStatement(string scriptLine)
    {
        var trimmed = scriptLine.Trim().ToUpperInvariant();

        // A line that starts with LOAD or SELECT counts at once, and so does a line equal to one
        // looked-up string.
        if (trimmed.StartsWith("LOAD") || trimmed.StartsWith("SELECT") || trimmed == StringTable.bhg(-874770688))
            return true;

        // Otherwise a load clause in the line counts only together with one of the listed
        // prefixes, so 'LOAD ' in mid-line without such a prefix does not make a loading
        // statement.
        var hasLoadClause = trimmed.Contains("LOAD ") ||
            trimmed.Contains(StringTable.bhg(-874529495)) ||
            trimmed.EndsWith(StringTable.bhg(-874770676)) ||
            trimmed.Contains(StringTable.bhg(-874529506)) ||
            trimmed.Contains(StringTable.bhg(-874529518));

        if (hasLoadClause)
        {
            if (trimmed.StartsWith(StringTable.bhg(-874626601)) || trimmed.StartsWith(StringTable.bhg(-874626617)) ||
                trimmed.StartsWith(StringTable.bhg(-874626640)) || trimmed.StartsWith(StringTable.bhg(-874626655)) ||
                trimmed.StartsWith(StringTable.bhg(-874625582)) || trimmed.StartsWith(StringTable.bhg(-874626268)) ||
                trimmed.StartsWith(StringTable.bhg(-874625604)) || trimmed.StartsWith(StringTable.bhg(-874625700)) ||
                trimmed.StartsWith(StringTable.bhg(-874625641)) || trimmed.StartsWith(StringTable.bhg(-874625851)) ||
                trimmed.StartsWith(StringTable.bhg(-874625571)) || trimmed.StartsWith(StringTable.bhg(-874529529)) ||
                trimmed.StartsWith(StringTable.bhg(-874625768)) || trimmed.StartsWith(StringTable.bhg(-874626538)) ||
                trimmed.StartsWith(StringTable.bhg(-874626402)))
            {
                return true;
            }
        }

        return false;
    }

    #endregion
}
