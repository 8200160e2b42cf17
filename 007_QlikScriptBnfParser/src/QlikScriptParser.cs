using QlikScriptBnfParser.Lexer;
using QlikScriptBnfParser.Models;

namespace QlikScriptBnfParser;

/// <summary>
/// Entry point over a BNF specification: lexes and parses script text, and lists the
/// specification's statements, functions and keywords.
/// </summary>
public sealed class QlikScriptParser
{
    private readonly Parser.QlikScriptParser _parser;

    public QlikScriptParser(BnfSpecification specification)
    {
        Specification = specification;
        _parser = new Parser.QlikScriptParser(specification);
    }

    public BnfSpecification Specification { get; }

    /// <summary>
    /// A parser over the default specification. No BNF is bundled with the library (the engine
    /// serves one through GetBaseBNF), so the default specification is empty.
    /// </summary>
    public static Task<QlikScriptParser> FromDefault() => Task.FromResult(new QlikScriptParser(new BnfSpecification()));

    public Ast.ScriptNode Parse(string script) => _parser.Parse(new QlikLexer(script, Specification).Tokenize());

    public IEnumerable<BnfDefinition> GetStatementTypes() => Specification.BnfDefs.Where(d => d.ScriptStatement);

    public IEnumerable<BnfDefinition> GetFunctions() => Specification.BnfDefs.Where(d => d.QvFunc || d.AggrFunc);

    public IEnumerable<BnfDefinition> GetKeywords() => Specification.BnfDefs.Where(d => d.BnfLiteral);
}
