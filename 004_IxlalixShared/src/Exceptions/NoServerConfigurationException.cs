/*
 * Exception type that adds no members, providing only the empty, message, and
 * message-plus-inner-exception constructors, each passed to Exception.
 */
namespace Ixlalix.Shared.Exceptions;

public class NoServerConfigurationException : Exception
{
    public NoServerConfigurationException()
    {
    }

    public NoServerConfigurationException(string message) : base(message)
    {
    }

    public NoServerConfigurationException(string message, Exception inner) : base(message, inner)
    {
    }
}
