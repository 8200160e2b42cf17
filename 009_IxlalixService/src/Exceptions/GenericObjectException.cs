/*
 * Exception type with the three usual constructors: none, a message, or a message with an inner
 * exception.
 */
namespace Ixlalix.Service.Exceptions;

public class GenericObjectException : Exception
{
    public GenericObjectException()
    {
    }

    public GenericObjectException(string message)
        : base(message)
    {
    }

    public GenericObjectException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
