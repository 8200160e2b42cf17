namespace Ixlalix.Service.Connection;

/// <summary>
/// Raised when an engine or QRS connection can't be established.
/// </summary>
public class ServerConnectionException : Exception
{
    public ServerConnectionException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
