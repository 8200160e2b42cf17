namespace QlikScriptBnfParser.Lexer;

/// <summary>
/// Represents the type of a lexical token in a Qlik script.
/// </summary>
public enum TokenType
{
    /// <summary>End of file marker</summary>
    EndOfFile,

    /// <summary>Whitespace (spaces, tabs, newlines)</summary>
    Whitespace,

    /// <summary>Line comment (// or REM)</summary>
    LineComment,

    /// <summary>Block comment (/* */)</summary>
    BlockComment,

    /// <summary>Numeric literal</summary>
    Number,

    /// <summary>String literal (single or double quoted)</summary>
    String,

    /// <summary>Identifier (field name, table name, etc.)</summary>
    Identifier,

    /// <summary>Quoted identifier ([name], "name" or `name`)</summary>
    QuotedIdentifier,

    /// <summary>Keyword (LOAD, SELECT, IF, THEN, etc.)</summary>
    Keyword,

    /// <summary>Operator (+, -, *, /, =, etc.)</summary>
    Operator,

    /// <summary>Left parenthesis</summary>
    LeftParen,

    /// <summary>Right parenthesis</summary>
    RightParen,

    /// <summary>Left bracket [</summary>
    LeftBracket,

    /// <summary>Right bracket ]</summary>
    RightBracket,

    /// <summary>Left brace {</summary>
    LeftBrace,

    /// <summary>Right brace }</summary>
    RightBrace,

    /// <summary>Comma</summary>
    Comma,

    /// <summary>Semicolon (statement terminator)</summary>
    Semicolon,

    /// <summary>Colon</summary>
    Colon,

    /// <summary>Dollar expansion ($(...) or $())</summary>
    DollarExpansion,

    /// <summary>Equals sign =</summary>
    Equals,

    /// <summary>Comparison operator (&gt;, &lt;, &gt;=, &lt;=, &lt;&gt;)</summary>
    Comparison,

    /// <summary>Ampersand for string concatenation</summary>
    Ampersand,

    /// <summary>Unknown/unrecognized token</summary>
    Unknown,

    // Kinds the UI's script colorizer (006) names; the lexer does not produce them.
    Function,
    BinaryString,
    NumberIntegerValue,
    NumberFloatValue,
    NumberHexadecimalValue,
    Dot,
    Variable,

    // Names the UI's script colorizer (006) uses for the kinds above.
    EOF = EndOfFile,
    WhiteSpace = Whitespace,
    Comment = LineComment,
    NumberActualValue = Number,
    DollarSignExpansion = DollarExpansion,
    ComparisonOperator = Comparison,
    OpenArgument = LeftParen,
    CloseArgument = RightParen,
    Assignment = Equals
}
