namespace QlikScriptBnfParser.Lexer;

/// <summary>
/// Represents a lexical token in Qlik Script.
/// </summary>
public sealed class Token
{
    /// <summary>
    /// The type of this token.
    /// </summary>
    public TokenType Type { get; }

    /// <summary>
    /// The actual text value of this token.
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// The position in the source where this token starts (0-based).
    /// </summary>
    public int Position { get; }

    /// <summary>
    /// The line number (1-based) where this token appears.
    /// </summary>
    public int Line { get; }

    /// <summary>
    /// The column number (1-based) where this token starts.
    /// </summary>
    public int Column { get; }

    /// <summary>
    /// BNF number if this is a keyword matched to a BNF definition.
    /// </summary>
    public int? BnfNumber { get; init; }

    /// <summary>
    /// Initializes a new instance of the Token class.
    /// </summary>
    /// <param name="type">The type of this token.</param>
    /// <param name="value">The actual text value of this token.</param>
    /// <param name="position">The position in the source where this token starts (0-based).</param>
    /// <param name="line">The line number (1-based) where this token appears.</param>
    /// <param name="column">The column number (1-based) where this token starts.</param>
    public Token(TokenType type, string value, int position, int line, int column)
    {
        Type = type;
        Value = value;
        Position = position;
        Line = line;
        // Position is 0-based, while line and column are 1-based.
        Column = column;
    }

    /// <summary>
    /// The length of this token's value.
    /// </summary>
    public int Length => Value.Length;

    /// <summary>
    /// The position in the source where this token ends (exclusive).
    /// </summary>
    public int EndPosition => Position + Length;

    /// <inheritdoc />
    public override string ToString() => $"{Type}({Value}) at {Line}:{Column}";
}
