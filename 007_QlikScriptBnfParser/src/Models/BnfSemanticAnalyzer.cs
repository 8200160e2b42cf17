namespace QlikScriptBnfParser.Models;

/// <summary>
/// Analyzes BNF definitions to identify semantic elements (STable, SField, etc.)
/// by walking parent references.
/// </summary>
public class BnfSemanticAnalyzer
{
    private readonly BnfSpecification _spec;
    private readonly Dictionary<int, BnfDefinition> _defsByNumber;
    private readonly HashSet<int> _tableNameDefNumbers;
    private readonly HashSet<int> _fieldNameDefNumbers;
    private readonly Dictionary<int, StatementSemantics> _statementSemantics;

    // BNF structural tokens
    private const int EndMarker = 0;
    private const int OptionalStart = 9;
    private const int OptionalEnd = 10;
    private const int OrStart = 11;
    private const int OrSeparator = 12;
    private const int OrEnd = 13;
    private const int RepeatStart = 14;
    private const int RepeatEnd = 15;

    /// <summary>
    /// Initializes a new instance of the BnfSemanticAnalyzer.
    /// </summary>
    /// <param name="spec">The BNF specification to analyze.</param>
    public BnfSemanticAnalyzer(BnfSpecification spec)
    {
        _spec = spec;
        // ToDictionary throws when two definitions share a Nbr, so rule numbers must be unique in
        // the specification.
        _defsByNumber = spec.BnfDefs.ToDictionary(d => d.Nbr);
        _tableNameDefNumbers = new HashSet<int>();
        _fieldNameDefNumbers = new HashSet<int>();
        _statementSemantics = new Dictionary<int, StatementSemantics>();
        Analyze();
    }

    /// <summary>
    /// Gets definition numbers that represent table name references.
    /// </summary>
    public IReadOnlySet<int> TableNameDefinitions => _tableNameDefNumbers;

    /// <summary>
    /// Gets definition numbers that represent field name references.
    /// </summary>
    public IReadOnlySet<int> FieldNameDefinitions => _fieldNameDefNumbers;

    /// <summary>
    /// Gets statement-level semantics for script statements with table/field references.
    /// </summary>
    public IReadOnlyDictionary<int, StatementSemantics> StatementSemantics => _statementSemantics;

    /// <summary>
    /// Checks if a definition number represents a table name reference.
    /// </summary>
    public bool IsTableNameDefinition(int defNumber) => _tableNameDefNumbers.Contains(defNumber);

    /// <summary>
    /// Checks if a definition number represents a field name reference.
    /// </summary>
    public bool IsFieldNameDefinition(int defNumber) => _fieldNameDefNumbers.Contains(defNumber);

    /// <summary>
    /// Gets the semantics of a specific script statement by keyword.
    /// </summary>
    public StatementSemantics? GetStatementSemantics(string keyword)
    {
        var stmtDef = _spec.BnfDefs
            .FirstOrDefault(d => d.ScriptStatement && d.Name?.Equals(keyword, StringComparison.OrdinalIgnoreCase) == true);
        return stmtDef != null && _statementSemantics.TryGetValue(stmtDef.Nbr, out var sem) ? sem : null;
    }

    private void Analyze()
    {
        // Phase 1: Identify table name and field name definitions
        foreach (var def in _spec.BnfDefs)
        {
            var name = def.Name?.ToUpperInvariant() ?? "";
            // The checks are suffix matches on the upper-cased name, so any rule whose name ends
            // in TABLENAME, such as one prefixed with a qualifier, counts as a table-name rule.
            if (name == "TABLENAME" || name.EndsWith("TABLENAME") || name == "TABLELABEL")
            {
                _tableNameDefNumbers.Add(def.Nbr);
                // Only rules that reference the name rule directly are added, one level up; a rule
                // that reaches it through an intermediate rule is not added here.
                AddReferencingDefinitions(def.Nbr, _tableNameDefNumbers);
            }
            else if (name == "FIELDNAME" || name.EndsWith("FIELDNAME") || name == "FIELDREF")
            {
                _fieldNameDefNumbers.Add(def.Nbr);
                AddReferencingDefinitions(def.Nbr, _fieldNameDefNumbers);
            }
        }

        // Phase 2: Identify specific script statements that reference tables/fields
        foreach (var stmtDef in _spec.BnfDefs.Where(d => d.ScriptStatement && d.IsBnfRule))
        {
            var semantics = AnalyzeStatement(stmtDef);
            // Statements with neither table nor field references are left out, so
            // GetStatementSemantics returns null for them.
            if (semantics.HasTableNames || semantics.HasFieldNames)
            {
                _statementSemantics[stmtDef.Nbr] = semantics;
            }
        }
    }

    private void AddReferencingDefinitions(int targetNbr, HashSet<int> targetSet)
    {
        // Find all definitions that reference the target definition
        foreach (var def in _spec.BnfDefs.Where(d => d.IsBnfRule))
        {
            // Contains matches any value in the array, structural tokens included, so a target
            // number of 15 or lower would also match markers such as 9 or 14.
            if (def.Bnf.Contains(targetNbr))
            {
                targetSet.Add(def.Nbr);
            }
        }
    }

    private StatementSemantics AnalyzeStatement(BnfDefinition statementDef)
    {
        var semantics = new StatementSemantics
        {
            StatementName = statementDef.Name ?? $"Statement_{statementDef.Nbr}",
            DefinitionNumber = statementDef.Nbr
        };

        var visited = new HashSet<int>();
        AnalyzeBnfArray(statementDef.Bnf, semantics, visited, 0);

        return semantics;
    }

    private void AnalyzeBnfArray(int[] bnf, StatementSemantics semantics, HashSet<int> visited, int depth)
    {
        // The depth cap stops cycles that the visited set cannot catch; beyond 20 levels, nested
        // references are silently left out.
        if (depth > 20) return; // Prevent infinite recursion

        for (int i = 0; i < bnf.Length; i++)
        {
            var defNum = bnf[i];

            // Skip structural tokens
            if (defNum <= RepeatEnd) continue;

            if (_tableNameDefNumbers.Contains(defNum))
            {
                // The index recorded is the position inside whichever array is being walked, which
                // may be a nested rule rather than the statement itself, so positions from
                // different levels can collide.
                semantics.TableNamePositions.Add(i);
                semantics.HasTableNames = true;
            }
            else if (_fieldNameDefNumbers.Contains(defNum))
            {
                semantics.FieldNamePositions.Add(i);
                semantics.HasFieldNames = true;
            }

            // Recurse into referenced definitions
            if (!visited.Contains(defNum) && _defsByNumber.TryGetValue(defNum, out var refDef))
            {
                if (refDef.IsBnfRule && refDef.Bnf.Length > 0)
                {
                    visited.Add(defNum);
                    AnalyzeBnfArray(refDef.Bnf, semantics, visited, depth + 1);
                }
            }
        }
    }

    /// <summary>
    /// Gets all statements that contain table name references.
    /// </summary>
    public IEnumerable<string> GetTableNameStatements() =>
        _statementSemantics.Values.Where(s => s.HasTableNames).Select(s => s.StatementName);

    /// <summary>
    /// Gets all statements that contain field name references.
    /// </summary>
    public IEnumerable<string> GetFieldNameStatements() =>
        _statementSemantics.Values.Where(s => s.HasFieldNames).Select(s => s.StatementName);
}

/// <summary>
/// Semantic information about a specific BNF statement.
/// </summary>
public class StatementSemantics
{
    /// <summary>
    /// Gets or sets the statement name.
    /// </summary>
    public string StatementName { get; set; } = "";

    /// <summary>
    /// Gets or sets the BNF definition number for this statement.
    /// </summary>
    public int DefinitionNumber { get; set; }

    /// <summary>
    /// Gets or sets whether the statement contains table name references.
    /// </summary>
    public bool HasTableNames { get; set; }

    /// <summary>
    /// Gets or sets whether the statement contains field name references.
    /// </summary>
    public bool HasFieldNames { get; set; }

    /// <summary>
    /// Gets the positions in the BNF definition where table names appear.
    /// </summary>
    public List<int> TableNamePositions { get; } = new();

    /// <summary>
    /// Gets the positions in the BNF definition where field names appear.
    /// </summary>
    public List<int> FieldNamePositions { get; } = new();
}
