namespace Ixlalix.UI.Service.ScriptLog;

/// <summary>
/// Result of parsing a Qlik script with BNF validation
/// </summary>
public class ScriptParseResult
{
    public bool Success { get; init; }
    public QlikScriptBnfParser.Ast.ScriptNode? Ast { get; init; }
    public string? ErrorMessage { get; init; }
    public int StatementCount { get; init; }
}

/// <summary>
/// Service wrapping QlikScriptBnfParser library for UI consumption
/// </summary>
public class ScriptParserService
{
    private QlikScriptBnfParser.QlikScriptParser? _parser;
    private readonly SemaphoreSlim _initLock = new(1, 1);

    public ScriptParserService()
    {
    }

    /// <summary>
    /// Initialize parser from the default specification (thread-safe, lazy)
    /// </summary>
    private async Task<QlikScriptBnfParser.QlikScriptParser> EnsureParserInitializedAsync()
    {
        // Fast path without the lock once the parser exists; the second check after WaitAsync
        // keeps two racing callers from loading the specification twice.
        if (_parser != null)
            return _parser;

        await _initLock.WaitAsync();
        try
        {
            if (_parser != null)
                return _parser;

            // If FromDefault throws, _parser stays null and the lock is still released, so the
            // next call retries the load.
            _parser = await QlikScriptBnfParser.QlikScriptParser.FromDefault();
            return _parser;
        }
        finally
        {
            _initLock.Release();
        }
    }

    /// <summary>
    /// Get the BNF specification
    /// </summary>
    public async Task<QlikScriptBnfParser.Models.BnfSpecification> GetSpecificationAsync()
    {
        var parser = await EnsureParserInitializedAsync();
        return parser.Specification;
    }

    /// <summary>
    /// Parse a Qlik script with BNF validation
    /// </summary>
    public async Task<ScriptParseResult> ParseScriptAsync(string scriptContent)
    {
        // Any failure, including one during parser initialization, becomes a result with Success
        // false instead of an exception.
        try
        {
            var parser = await EnsureParserInitializedAsync();
            // Statements are counted only on success; on failure Ast is null and StatementCount
            // stays 0.
            var result = parser.Parse(scriptContent);

            return new ScriptParseResult
            {
                Success = true,
                Ast = result,
                StatementCount = result.Statements.Count
            };
        }
        catch (Exception ex)
        {
            return new ScriptParseResult
            {
                Success = false,
                ErrorMessage = ex.Message
            };
        }
    }

    /// <summary>
    /// Get parser statistics for UI display
    /// </summary>
    public async Task<ScriptParserStats> GetStatsAsync()
    {
        // Each call enumerates the statement types, functions and keywords again; only the parser
        // itself is cached.
        var parser = await EnsureParserInitializedAsync();
        return new ScriptParserStats
        {
            BnfDefinitions = parser.Specification.BnfDefs.Count,
            StatementTypes = parser.GetStatementTypes().Count(),
            Functions = parser.GetFunctions().Count(),
            Keywords = parser.GetKeywords().Count()
        };
    }
}

/// <summary>
/// Statistics about the loaded BNF specification
/// </summary>
public class ScriptParserStats
{
    public int BnfDefinitions { get; init; }
    public int StatementTypes { get; init; }
    public int Functions { get; init; }
    public int Keywords { get; init; }
}
