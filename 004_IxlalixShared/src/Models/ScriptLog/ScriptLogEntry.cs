namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Represents a single parsed line from a Qlik .log.txt file.
/// </summary>
public class ScriptLogEntry
{
    /// <summary>
    /// Line number in the log file (1-based).
    /// </summary>
    public int LogLineNumber { get; init; }

    /// <summary>
    /// Timestamp when this log entry was recorded.
    /// </summary>
    public DateTimeOffset Timestamp { get; init; }

    /// <summary>
    /// Script line number (1-based) this entry refers to. Null for system messages.
    /// </summary>
    public int? LineNumber { get; init; }

    /// <summary>
    /// Raw content after the tab separator.
    /// </summary>
    public string Content { get; init; } = string.Empty;

    /// <summary>
    /// Original raw line from the file.
    /// </summary>
    public string RawLine { get; init; } = string.Empty;

    /// <summary>
    /// Whether this entry is a script statement (has a line number).
    /// </summary>
    public bool IsStatement => LineNumber.HasValue;

    /// <summary>
    /// Whether this entry is a system message (Allocated/Released RAM).
    /// </summary>
    public bool IsSystemMessage => !LineNumber.HasValue;
}
