namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Represents all sources where a single field name was loaded.
/// </summary>
public class FieldLineage
{
    /// <summary>
    /// The field name (case-insensitive as stored in Qlik).
    /// </summary>
    public required string FieldName { get; init; }

    /// <summary>
    /// All load statements that contributed this field.
    /// </summary>
    public List<FieldSource> Sources { get; init; } = new();

    /// <summary>
    /// Number of times this field was loaded.
    /// </summary>
    public int LoadCount => Sources.Count;

    /// <summary>
    /// Distinct table names where this field appears.
    /// </summary>
    public IEnumerable<string> Tables =>
        Sources.Where(s => !string.IsNullOrEmpty(s.TableName))
               .Select(s => s.TableName!)
               .Distinct();

    /// <summary>
    /// Whether this field has multiple sources (interesting for lineage view).
    /// </summary>
    public bool HasMultipleSources => Sources.Count > 1;
}

/// <summary>
/// Represents a single load of a field from a source.
/// </summary>
public class FieldSource
{
    /// <summary>
    /// Table name (if available). May be null for implicit loads without STORE/DROP.
    /// </summary>
    public string? TableName { get; init; }

    /// <summary>
    /// Load statement type: LOAD, SQL SELECT, RESIDENT, CROSSTABLE LOAD, etc.
    /// </summary>
    public required string StatementType { get; init; }

    /// <summary>
    /// Script line number (1-based) where the source statement is defined.
    /// </summary>
    public int ScriptLineNumber { get; init; }

    /// <summary>
    /// Line number in the log file (1-based) that contains the source statement.
    /// </summary>
    public int LogLineNumber { get; init; }

    /// <summary>
    /// The source type: QVD filename, table name (RESIDENT), or Extended (custom data source).
    /// </summary>
    public required string SourceType { get; init; }

    /// <summary>
    /// Actual source file path if known (may differ from SourceType).
    /// </summary>
    public string? SourcePath { get; init; }

    /// <summary>
    /// True if this is a wildcard expansion (e.g., field "Sub*" loaded as "Subsidiary").
    /// </summary>
    public bool IsWildcardLoad { get; init; }

    /// <summary>
    /// Duration of the source statement execution.
    /// </summary>
    public TimeSpan Duration { get; init; }

    /// <summary>
    /// The expression used to compute this field, if different from the field name itself.
    /// </summary>
    public string? Expression { get; init; }

    /// <summary>
    /// True if this field was computed using an expression.
    /// </summary>
    public bool HasExpression => !string.IsNullOrEmpty(Expression);

    /// <summary>
    /// The default library connection name in effect (from SET LIB DEFAULT) at the time this field was loaded. Only populated for EXTENDED sources.
    /// </summary>
    public string? DefaultLibConnectionName { get; init; }
}
