/*
 * Exception type with the standard empty, message, and message-plus-inner constructors, and
 * nothing else.
 */
namespace Ixlalix.Shared.Exceptions;

public class AppOpenException : Exception
{
    public AppOpenException()
    {
    }

    public AppOpenException(string message) : base(message)
    {
    }

    public AppOpenException(string message, Exception inner) : base(message, inner)
    {
    }
}
