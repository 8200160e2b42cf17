/*
 * Exception for a request the API rejected; the handler in Program prints its message and exits
 * with 1.
 */
namespace Ixlalix.Cli.Infrastructure;

public sealed class ApiBadRequestException : Exception
{
    public ApiBadRequestException(string message) : base(message)
    {
    }
}
