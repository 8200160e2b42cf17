namespace QlikScriptBnfParser.Models;

/// <summary>
/// Identifies all Token kinds used by the Qlik BNF grammar.
/// </summary>
public static class BnfTokenNumbers
{
    /// <summary>Marks the end of the token stream.</summary>
    public const int EndMarker = 0;

    /// <summary>Opens an optional construction ( ... ).</summary>
    public const int OptionalStart = 9;

    /// <summary>Closes an optional construction: ).</summary>
    public const int OptionalEnd = 10;

    /// <summary>Opens an alternative: { ... | ... }.</summary>
    public const int OrStart = 11;

    /// <summary>Separates alternatives inside { ... }.</summary>
    public const int Or = 12;

    /// <summary>Closes an alternative: }.</summary>
    public const int OrEnd = 13;

    /// <summary>Opens a repeating construction: {{ ... }}.</summary>
    public const int RepeatStart = 14;

    /// <summary>Closes a repeating construction: }}.</summary>
    public const int RepeatEnd = 15;

    /// <summary>Opens an all-must-appear construction: [ ... ].</summary>
    public const int AllStart = 16;

    /// <summary>Closes an all-must-appear construction: ].</summary>
    public const int AllEnd = 17;

    /// <summary>Placeholder for a BNF part that is defined elsewhere in the grammar (&lt;name&gt;).</summary>
    public const int Placeholder = 18;

    /// <summary>Inline comment starting with "//".</summary>
    public const int Comment = 21;

    /// <summary>Spaces, tabs, etc.</summary>
    public const int Whitespace = 22;

    /// <summary>Integer, floating point, etc.</summary>
    public const int LiteralNumber = 23;

    /// <summary>Normal identifier not surrounded by brackets or quotes.</summary>
    public const int Identifier = 24;

    /// <summary>String surrounded by single or double quotes.</summary>
    public const int LiteralString = 25;

    /// <summary>Literal field.</summary>
    public const int LiteralField = 26;
}
