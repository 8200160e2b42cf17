/*
 * Collects appended strings and characters in order and joins them with no separator only when
 * ToString is called.
 */
using QlikScriptBnfParser.Ast;
using QlikScriptBnfParser.Lexer;
using QlikScriptBnfParser.Models;

namespace QlikScriptBnfParser.Parser;

/// <summary>
/// Result accumulator that joins the appended parts.
/// </summary>
internal class StringResultBuilder
{
    private readonly List<string> _parts = new();

    public void Append(string value) => _parts.Add(value);
    public void Append(char value) => _parts.Add(value.ToString());

    public override string ToString() => string.Join("", _parts);
}
