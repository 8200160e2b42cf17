namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Index of all fields across all load statements with their sources.
/// </summary>
public class FieldLineageIndex
{
    /// <summary>
    /// Field names are matched case-insensitively, so "Sales" and "SALES" share one lineage entry.
    /// </summary>
    private readonly Dictionary<string, FieldLineage> _fieldLineages = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// All fields discovered in the script, with their lineage.
    /// </summary>
    public IReadOnlyCollection<FieldLineage> AllFields => _fieldLineages.Values;

    /// <summary>
    /// Total number of unique field names.
    /// </summary>
    public int FieldCount => _fieldLineages.Count;

    /// <summary>
    /// Fields that were loaded from multiple sources (potentially interesting for conflicts).
    /// </summary>
    public IEnumerable<FieldLineage> MultiSourceFields =>
        _fieldLineages.Values.Where(f => f.HasMultipleSources).OrderByDescending(f => f.LoadCount);

    /// <summary>
    /// Gets the lineage for a specific field name.
    /// </summary>
    public FieldLineage? GetField(string fieldName)
    {
        // Lookup is case-insensitive; unknown names return null rather than throwing.
        return _fieldLineages.TryGetValue(fieldName, out var lineage) ? lineage : null;
    }

    /// <summary>
    /// Gets all fields loaded from a specific table.
    /// </summary>
    public IEnumerable<FieldLineage> GetFieldsForTable(string tableName)
    {
        return _fieldLineages.Values.Where(f =>
            f.Sources.Any(s => string.Equals(s.TableName, tableName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Gets all fields from a specific source type (QVD file, RESIDENT table, etc.).
    /// </summary>
    public IEnumerable<FieldLineage> GetFieldsBySourceType(string sourceType)
    {
        return _fieldLineages.Values.Where(f =>
            f.Sources.Any(s => string.Equals(s.SourceType, sourceType, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Adds a new source for a field (called during parsing).
    /// </summary>
    public void AddFieldSource(string fieldName, FieldSource source)
    {
        // The first spelling seen becomes FieldName; later differently cased names add sources to
        // that entry.
        if (!_fieldLineages.TryGetValue(fieldName, out var lineage))
        {
            lineage = new FieldLineage { FieldName = fieldName };
            _fieldLineages[fieldName] = lineage;
        }

        lineage.Sources.Add(source);
    }

    /// <summary>
    /// Gets fields sorted alphabetically by name.
    /// </summary>
    public IEnumerable<FieldLineage> GetFieldsAlphabetically()
    {
        return _fieldLineages.Values.OrderBy(f => f.FieldName, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets fields sorted by load count (most loaded first).
    /// </summary>
    public IEnumerable<FieldLineage> GetFieldsByLoadCount()
    {
        return _fieldLineages.Values.OrderByDescending(f => f.LoadCount);
    }

    /// <summary>
    /// Gets all unique table names across all fields.
    /// </summary>
    public IEnumerable<string> GetAllTables()
    {
        // Distinct here is case-sensitive, so "Orders" and "ORDERS" both appear, though sorting
        // ignores case.
        return _fieldLineages.Values
            .SelectMany(f => f.Sources)
            .Where(s => !string.IsNullOrEmpty(s.TableName))
            .Select(s => s.TableName!)
            .Distinct()
            .OrderBy(t => t, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets all unique source types across all fields.
    /// </summary>
    public IEnumerable<string> GetAllSourceTypes()
    {
        // Same as tables: distinct is case-sensitive, only ordering ignores case.
        return _fieldLineages.Values
            .SelectMany(f => f.Sources)
            .Select(s => s.SourceType)
            .Distinct()
            .OrderBy(t => t, StringComparer.OrdinalIgnoreCase);
    }
}
