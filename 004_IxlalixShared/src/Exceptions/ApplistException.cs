/*
 * Exception type that offers only the three standard constructors: empty, message, and message
 * with inner exception.
 */
namespace Ixlalix.Shared.Exceptions;

public class ApplistException : Exception
{
    public ApplistException()
    {
    }

    public ApplistException(string message) : base(message)
    {
    }

    public ApplistException(string message, Exception inner) : base(message, inner)
    {
    }
}
