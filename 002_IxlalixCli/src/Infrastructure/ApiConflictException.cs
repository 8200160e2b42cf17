/*
 * Exception for a request the API reports as conflicting; the handler in Program prints its
 * message and exits with 1.
 */
namespace Ixlalix.Cli.Infrastructure;

public sealed class ApiConflictException : Exception
{
    public ApiConflictException(string message) : base(message)
    {
    }
}
