/*
 * Exception type that adds no members, offering only the empty, message, and
 * message-with-inner-exception constructors.
 */
namespace Ixlalix.Shared.Exceptions;

public class ExpressionParseException : Exception
{
    public ExpressionParseException()
    {
    }
    public ExpressionParseException(string message)
        : base(message)
    {
    }

    public ExpressionParseException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
