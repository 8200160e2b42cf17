namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Result of parsing a .log.txt file, containing all extracted statements and metadata.
/// </summary>
public class ScriptLogParseResult
{
    /// <summary>
    /// Whether the parse succeeded.
    /// </summary>
    public bool Success { get; init; }

    /// <summary>
    /// Error message if parsing failed.
    /// </summary>
    public string? ErrorMessage { get; init; }

    /// <summary>
    /// All statements executed, in order of completion (not start time).
    /// </summary>
    public List<ScriptLogStatement> Statements { get; init; } = new();

    /// <summary>
    /// Extracted metadata from the log.
    /// </summary>
    public ScriptLogMetadata Metadata { get; init; } = new();

    /// <summary>
    /// Field lineage index built from all load statements.
    /// </summary>
    public FieldLineageIndex FieldLineage { get; init; } = new();

    /// <summary>
    /// Total number of log lines parsed.
    /// </summary>
    public int LineCount { get; init; }

    /// <summary>
    /// Total execution time (from ExecutionStarted to ExecutionFinished).
    /// </summary>
    public TimeSpan TotalDuration { get; init; }

    /// <summary>
    /// Sum of all individual statement durations.
    /// </summary>
    public TimeSpan TotalStatementDuration =>
        TimeSpan.FromMilliseconds(Statements.Sum(s => s.DurationMs));
}
