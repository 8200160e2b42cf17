/*
 * Turns Qlik script text into a flat list of tokens in one forward pass. NextToken looks at the
 * current character, and at most one character ahead, to pick a scanner. Each scanner consumes a
 * whole lexeme and returns a Token with its text, start offset, line and column. Whitespace and
 * comments come back as tokens rather than being skipped. Keywords come from the literal entries
 * of an optional BNF specification; without one, every word is an identifier or a REM comment.
 */
using QlikScriptBnfParser.Models;

namespace QlikScriptBnfParser.Lexer;

public sealed class QlikLexer
{
    private readonly string _source;
    /// <summary>
    /// Maps lower-cased keyword text to its BNF rule number; it is built once per lexer and
    /// compared case-insensitively.
    /// </summary>
    private readonly Dictionary<string, int> _keywordMap;
    /// <summary>
    /// _position is a 0-based offset into _source; _line and _column are 1-based and describe the
    /// character at _position. All scanners share these three fields.
    /// </summary>
    private int _position;
    private int _line;
    private int _column;

    public QlikLexer(string source, BnfSpecification? bnfSpec = null)
    {
        // A null source is treated as empty, so Tokenize then returns only the EndOfFile token.
        _source = source ?? string.Empty;
        _position = 0;
        _line = 1;
        _column = 1;
        _keywordMap = BuildKeywordMap(bnfSpec);
    }

    private static Dictionary<string, int> BuildKeywordMap(BnfSpecification? bnfSpec)
    {
        var map = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        if (bnfSpec != null)
        {
            foreach (var def in bnfSpec.BnfDefs)
            {
                // Only literal rules with non-empty text become keywords, and only when every
                // character is a letter, digit or underscore; literals containing punctuation or
                // spaces are left to the other scanners.
                if (def.BnfLiteral && !string.IsNullOrEmpty(def.Str))
                {
                    if (def.Str.All(c => char.IsLetterOrDigit(c) || c == '_'))
                    {
                        // TryAdd keeps the first rule number when two literals have the same text
                        // in any casing.
                        map.TryAdd(def.Str.ToLowerInvariant(), def.Nbr);
                    }
                }
            }
        }
        return map;
    }

    public List<Token> Tokenize()
    {
        var tokens = new List<Token>();

        // The loop stops once the input is consumed; the EndOfFile token is appended after it,
        // so an empty source yields just that token.
        while (!IsAtEnd())
        {
            var token = NextToken();
            tokens.Add(token);

            if (token.Type == TokenType.EndOfFile)
                break;
        }

        // CreateToken stamps the current cursor, so the EndOfFile token's position equals the
        // source length.
        tokens.Add(CreateToken(TokenType.EndOfFile, string.Empty));

        return tokens;
    }

    public Token NextToken()
    {
        if (IsAtEnd())
            return CreateToken(TokenType.EndOfFile, string.Empty);

        var current = Current();

        // The order of these checks settles overlaps: comments are tested before '/' reaches the
        // operator scanner, and '$(' is tested before the identifier scanner, which would
        // otherwise take '$' as the start of a name.
        if (char.IsWhiteSpace(current))
            return ScanWhitespace();

        if (current == '/' && Peek(1) == '/')
            return ScanLineComment();

        if (current == '/' && Peek(1) == '*')
            return ScanBlockComment();

        if (current == '\'')
            return ScanString();

        if (current == '[')
            return ScanBracketedIdentifier();

        if (current == '"')
            return ScanQuotedIdentifier('"');

        if (current == '`')
            return ScanQuotedIdentifier('`');

        // A leading dot counts as a number only when a digit follows, so '.5' is a Number while a
        // lone '.' becomes an Unknown token.
        if (char.IsDigit(current) || (current == '.' && char.IsDigit(Peek(1))))
            return ScanNumber();

        if (current == '$' && Peek(1) == '(')
            return ScanDollarExpansion();

        if (IsIdentifierStart(current))
            return ScanIdentifier();

        return ScanOperatorOrPunctuation();
    }

    private Token ScanWhitespace()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        while (!IsAtEnd() && char.IsWhiteSpace(Current()))
        {
            // Newlines are counted here because Advance never changes _line; a carriage return
            // only moves the column.
            if (Current() == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        return new Token(TokenType.Whitespace, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanLineComment()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        // The newline is not consumed, so it starts the next whitespace token, and the line
        // counter advances there.
        Advance(2); // Skip //

        while (!IsAtEnd() && Current() != '\n')
        {
            Advance();
        }

        return new Token(TokenType.LineComment, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanBlockComment()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        Advance(2); // Skip /*

        while (!IsAtEnd())
        {
            if (Current() == '*' && Peek(1) == '/')
            {
                Advance(2);
                break;
            }

            if (Current() == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        return new Token(TokenType.BlockComment, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanString()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        Advance(1); // Skip opening quote

        while (!IsAtEnd())
        {
            var current = Current();

            if (current == '\'')
            {
                // Two quotes in a row are an escaped quote and stay in the token, so 'it''s' is
                // one String token of 7 characters, outer quotes included. An unterminated string
                // runs to the end of the input.
                if (Peek(1) == '\'')
                {
                    Advance(2); // Escaped quote
                    continue;
                }

                Advance(1); // Closing quote
                break;
            }

            if (current == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        return new Token(TokenType.String, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanBracketedIdentifier()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        Advance(1); // Skip opening [

        // Handle nested brackets
        var depth = 1;
        // Depth counts nested brackets, so [a[b]c] is one token: depth goes 1, 2, 1, 0, and the
        // closing bracket is consumed before the loop ends. A missing closing bracket takes the
        // rest of the source.
        while (!IsAtEnd() && depth > 0)
        {
            var current = Current();
            if (current == '[')
                depth++;
            else if (current == ']')
                depth--;

            if (current == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        // Bracketed names share the QuotedIdentifier type with double-quoted and backtick names;
        // the brackets remain in the value.
        return new Token(TokenType.QuotedIdentifier, _source[start.._position], start, startLine, startColumn);
    }

    /// <summary>
    /// Serves both '"' and '`'; a doubled quote character is an escape, as in string literals.
    /// </summary>
    private Token ScanQuotedIdentifier(char quoteChar)
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        Advance(1); // Skip opening quote

        while (!IsAtEnd())
        {
            var current = Current();

            if (current == quoteChar)
            {
                if (Peek(1) == quoteChar)
                {
                    Advance(2); // Escaped quote
                    continue;
                }

                Advance(1); // Closing quote
                break;
            }

            if (current == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        return new Token(TokenType.QuotedIdentifier, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanNumber()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        // Integer part
        while (!IsAtEnd() && char.IsDigit(Current()))
            Advance();

        // Decimal part
        if (!IsAtEnd() && Current() == '.' && char.IsDigit(Peek(1)))
        {
            Advance(); // Skip .
            while (!IsAtEnd() && char.IsDigit(Current()))
                Advance();
        }

        // Exponent
        if (!IsAtEnd() && (Current() == 'e' || Current() == 'E'))
        {
            // An exponent is accepted only if at least one digit follows the optional sign. For
            // '2e' or '2e+' the cursor returns to the 'e', giving Number '2' and leaving the rest
            // for the next scan.
            var savedPos = _position;
            Advance();

            if (!IsAtEnd() && (Current() == '+' || Current() == '-'))
                Advance();

            if (!IsAtEnd() && char.IsDigit(Current()))
            {
                while (!IsAtEnd() && char.IsDigit(Current()))
                    Advance();
            }
            else
            {
                _position = savedPos; // Backtrack
            }
        }

        return new Token(TokenType.Number, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanIdentifier()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        // Identifier characters include '.', so a dotted name such as a.b is read, and looked up
        // as a keyword, as one piece.
        while (!IsAtEnd() && IsIdentifierPart(Current()))
        {
            Advance();
        }

        var value = _source[start.._position];

        // The keyword check runs first, so REM becomes a comment only when the keyword map has no
        // entry for it. Keyword tokens keep their original casing and carry the rule number.
        if (_keywordMap.TryGetValue(value.ToLowerInvariant(), out var bnfNumber))
        {
            return new Token(TokenType.Keyword, value, start, startLine, startColumn) { BnfNumber = bnfNumber };
        }

        // REM comment
        if (value.Equals("REM", StringComparison.OrdinalIgnoreCase))
        {
            // Skip to end of line
            while (!IsAtEnd() && Current() != '\n')
            {
                Advance();
            }
            // The REM comment token spans from REM up to, but not including, the newline.
            return new Token(TokenType.LineComment, _source[start.._position], start, startLine, startColumn);
        }

        return new Token(TokenType.Identifier, value, start, startLine, startColumn);
    }

    private Token ScanDollarExpansion()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        Advance(2); // Skip $(

        // An optional '=' or '#' right after '$(' is consumed before depth counting begins, and
        // the token value keeps it.
        if (!IsAtEnd() && (Current() == '=' || Current() == '#'))
            Advance();

        // Parentheses are balanced by depth: in $(=Max(x)) depth goes 1, 2, 1, 0, and the final
        // ')' is part of the token. An unclosed expansion takes the rest of the input.
        var depth = 1;
        while (!IsAtEnd() && depth > 0)
        {
            var current = Current();
            if (current == '(')
                depth++;
            else if (current == ')')
                depth--;

            if (current == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }

            _position++;
        }

        return new Token(TokenType.DollarExpansion, _source[start.._position], start, startLine, startColumn);
    }

    private Token ScanOperatorOrPunctuation()
    {
        var start = _position;
        var startLine = _line;
        var startColumn = _column;

        var current = Current();

        // Any character not listed becomes a one-character Unknown token, so scanning always
        // advances and never throws.
        var type = current switch
        {
            '(' => TokenType.LeftParen,
            ')' => TokenType.RightParen,
            '{' => TokenType.LeftBrace,
            '}' => TokenType.RightBrace,
            ',' => TokenType.Comma,
            ';' => TokenType.Semicolon,
            ':' => TokenType.Colon,
            '&' => TokenType.Ampersand,
            '*' or '+' or '-' or '/' => TokenType.Operator,
            '=' => TokenType.Equals,
            '<' or '>' => TokenType.Comparison,
            _ => TokenType.Unknown
        };

        Advance(1);

        // Handle multi-character operators
        if (!IsAtEnd())
        {
            var next = Current();
            // '<>', '<=' and '>=' are merged into one Comparison token; '=' after '=' is not
            // merged, so '==' yields two Equals tokens.
            if (current == '<' && (next == '>' || next == '='))
            {
                Advance(1);
                type = TokenType.Comparison;
            }
            else if (current == '>' && next == '=')
            {
                Advance(1);
                type = TokenType.Comparison;
            }
        }

        return new Token(type, _source[start.._position], start, startLine, startColumn);
    }

    private bool IsAtEnd() => _position >= _source.Length;

    /// <summary>
    /// Both return the null character past the end, so lookahead near the end of the input compares
    /// false instead of throwing.
    /// </summary>
    private char Current() => _position < _source.Length ? _source[_position] : '\0';
    private char Peek(int offset) => _position + offset < _source.Length ? _source[_position + offset] : '\0';

    /// <summary>
    /// Stops at the end of input, so Advance(2) on the last character moves only one step. It never
    /// touches _line, which is why scanners that may meet a newline step _position themselves.
    /// </summary>
    private void Advance(int count = 1)
    {
        for (var i = 0; i < count && !IsAtEnd(); i++)
        {
            _column++;
            _position++;
        }
    }

    private Token CreateToken(TokenType type, string value) =>
        new(type, value, _position, _line, _column);

    /// <summary>
    /// '$' may start a name because '$(' is intercepted earlier in NextToken, so only forms like $x
    /// reach here.
    /// </summary>
    private static bool IsIdentifierStart(char c) =>
        char.IsLetter(c) || c == '_' || c == '@' || c == '#' || c == '$';

    /// <summary>
    /// Digits and '.' are allowed only after the first character.
    /// </summary>
    private static bool IsIdentifierPart(char c) =>
        char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '@' || c == '#' || c == '$';
}
