namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Represents a complete statement execution in the load script (combines start/completion entries).
/// </summary>
public class ScriptLogStatement
{
    /// <summary>
    /// Line number in the original log file where this statement starts.
    /// </summary>
    public int LogLineNumber { get; init; }

    /// <summary>
    /// Line number in the script file (from bracket notation: [lineN]).
    /// </summary>
    public int StartLineNumber { get; init; }

    /// <summary>
    /// Optional: Line number in the load script where this statement ends.
    /// May equal StartLineNumber for single-entry statements.
    /// </summary>
    public int EndLineNumber { get; init; }

    /// <summary>
    /// The script text/command that was executed (from "Loading ...," or "... (fully processed)," entries).
    /// </summary>
    public string ScriptText { get; init; } = string.Empty;

    /// <summary>
    /// Parsed statement type: LOAD, SELECT, STORE, DROP, RENAME, CONCATENATE, JOIN, etc.
    /// </summary>
    public string StatementType { get; init; } = string.Empty;

    /// <summary>
    /// Target table name for LOAD statements. Null for RENAME TABLE, JOIN into existing table, etc.
    /// </summary>
    public string? TableName { get; init; }

    /// <summary>
    /// Timestamp when execution began for this statement.
    /// </summary>
    public DateTimeOffset StartTime { get; init; }

    /// <summary>
    /// Timestamp when execution completed.
    /// </summary>
    public DateTimeOffset EndTime { get; init; }

    /// <summary>
    /// Execution duration (EndTime - StartTime).
    /// </summary>
    public TimeSpan Duration => EndTime - StartTime;

    /// <summary>
    /// Duration in milliseconds for convenience.
    /// </summary>
    public double DurationMs => Duration.TotalMilliseconds;

    /// <summary>
    /// Fields that were loaded (from "Resident X (N lines, N fields) processed in Yms" and "FIELDS: ..." lines).
    /// </summary>
    public List<string> FieldNames { get; init; } = new();

    /// <summary>
    /// Number of distinct fields found. Null if unknown.
    /// </summary>
    public int? FieldsFound { get; init; }

    /// <summary>
    /// Number of data lines (rows) processed by the load. Null if unknown.
    /// </summary>
    public long? LinesFetched { get; init; }

    /// <summary>
    /// True if this statement had an error recorded.
    /// </summary>
    public bool HasError { get; init; }

    /// <summary>
    /// Informational messages collected within this statement's scope (e.g., source file, search path, connection info).
    /// </summary>
    public List<string> InfoMessages { get; init; } = new();

    /// <summary>
    /// Whether this is a load statement that consumed data (LOAD/SELECT/etc. with FROM or SQL SELECT).
    /// </summary>
    public bool IsLoadStatement => StatementType.Contains("LOAD", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether this statement is a CALL with inner statements nested within it.
    /// </summary>
    public bool IsCallBlock => StatementType == "CALL" && InnerStatements.Count > 0;

    /// <summary>
    /// Inner statements nested within a CALL block. Empty for non-CALL statements.
    /// </summary>
    public List<ScriptLogStatement> InnerStatements { get; init; } = new();
}

/// <summary>
/// Extracted metadata from script log entries (version, OS, execution details).
/// </summary>
public class ScriptLogMetadata
{
    /// <summary>
    /// QlikSense version string (e.g., "14.229.12 SR2").
    /// </summary>
    public string? QlikVersion { get; set; }

    /// <summary>
    /// Operating system name (e.g., "Windows Server 2004").
    /// </summary>
    public string? OperatingSystem { get; set; }

    /// <summary>
    /// User account that executed the reload (domain and account name).
    /// </summary>
    public string? ExecutedBy { get; set; }

    /// <summary>
    /// Process executing the reload (service name with host and port).
    /// </summary>
    public string? ProcessExecuting { get; set; }

    /// <summary>
    /// Timestamp when execution began.
    /// </summary>
    public DateTimeOffset? ExecutionStarted { get; set; }

    /// <summary>
    /// Timestamp when execution finished (successful or failed).
    /// </summary>
    public DateTimeOffset? ExecutionFinished { get; set; }

    /// <summary>
    /// Whether execution failed.
    /// </summary>
    public bool ExecutionFailed { get; set; }
}
