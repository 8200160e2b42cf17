/*
 * Splits an engine address of the form host[:port] into HostName and Port.
 */
namespace Ixlalix.Service.Connection;

public class QlikEngineHost
{
    public QlikEngineHost(string validEngine)
    {
        ArgumentNullException.ThrowIfNull(validEngine);
        
        validEngine = validEngine.TrimEnd('/');

        // For example, "engine:4747/" becomes HostName "engine" and Port 4747; without a numeric
        // second part, Port stays 0.
        var hostParts = validEngine.Split(':');
        HostName = hostParts[0];

        if (hostParts.Length > 1 && int.TryParse(hostParts[1], out int port))
        {
            Port = port;
        }
    }

    public string HostName { get; set; }

    public int Port { get; set; }
}
