/*
 * Exception for an API response the client cannot use, optionally wrapping a cause; the handler in
 * Program prints only its message.
 */
namespace Ixlalix.Cli.Infrastructure;

public sealed class ApiUnexpectedResponseException : Exception
{
    public ApiUnexpectedResponseException(string message, Exception? innerException = null)
        : base(message, innerException)
    {
    }
}
