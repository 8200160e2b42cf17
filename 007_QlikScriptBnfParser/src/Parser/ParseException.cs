namespace QlikScriptBnfParser.Parser;

/// <summary>
/// Exception thrown during parsing.
/// </summary>
public class ParseException : Exception
{
    /// <summary>
    /// Creates a new ParseException with the specified message.
    /// </summary>
    /// <param name="message">The exception message.</param>
    public ParseException(string message) : base(message)
    {
    }
}
