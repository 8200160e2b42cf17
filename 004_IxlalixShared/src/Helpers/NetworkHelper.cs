/*
 * Reports whether a TCP connection to the address and port succeeds within the timeout; any
 * exception, timeout included, yields false.
 */
using System.Net.Sockets;

namespace Ixlalix.Shared.Helpers;

public class NetworkHelper {

    public static async Task<bool> PortIsOpen(string address, int port, int timeoutSeconds = 10) {
        using var tcp = new TcpClient();

        try {
            await tcp.ConnectAsync(address, port).WaitAsync(TimeSpan.FromSeconds(timeoutSeconds));
            return true;
        } catch (Exception) {
            return false;
        }
    }
}
