/*
 * Checks a server certificate by running a TLS handshake over loopback between an in-process
 * server and client. Test starts RunServerAsync and RunClientAsync together and awaits both. Each
 * side catches its own exceptions and returns a pass flag and a message, which Test joins into one
 * report. After the handshake, the server echoes the client's short message back.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Ixlalix.Shared.Helpers
{
    public class SslHandshakeTest
    {
        /// <summary>
        /// Performs a raw one-shot TLS handshake between a .NET TcpListener
        /// (using the given server certificate) and a .NET TcpClient, proving
        /// whether the cert+key works with this exact .NET runtime.
        /// </summary>
        public static async Task<(bool Success, string Details)> Test(X509Certificate2 serverCert)
        {
            // Port 0 lets the operating system choose a free port, which is read back from
            // LocalEndpoint below.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;

                // Both tasks start before anything is awaited, so the server's accept and the
                // client's connect run at the same time. Awaiting the server before creating the
                // client would wait forever.
                Task<(bool Ok, string Msg)> serverTask = RunServerAsync(listener, serverCert);
                Task<(bool Ok, string Msg)> clientTask = RunClientAsync(port);

                // Neither helper lets an exception escape, so WhenAll completes normally and
                // reading Result afterwards does not block.
                await Task.WhenAll(serverTask, clientTask);

                bool overall =
                    serverTask.Result.Ok
                    && clientTask.Result.Ok;

                string report = serverTask.Result.Msg
                                + Environment.NewLine
                                + clientTask.Result.Msg;

                return (overall, report);
            }
            finally
            {
                // Stop runs even when an await throws, which frees the port.
                listener.Stop();
            }
        }

        private static async Task<(bool, string)> RunServerAsync(
            TcpListener listener, X509Certificate2 cert)
        {
            try
            {
                using TcpClient conn = await listener.AcceptTcpClientAsync();
                using SslStream ssl = new SslStream(conn.GetStream(),
                                                    leaveInnerStreamOpen: false);

                // No client certificate is requested and revocation is not checked; only TLS 1.2
                // or 1.3 may be negotiated.
                await ssl.AuthenticateAsServerAsync(
                    serverCertificate: cert,
                    clientCertificateRequired: false,
                    enabledSslProtocols: SslProtocols.Tls12 | SslProtocols.Tls13,
                    checkCertificateRevocation: false);

                byte[] buf = new byte[64];
                // Echoes back whatever a single read returns, at most 64 bytes.
                int n = await ssl.ReadAsync(buf, 0, buf.Length);
                await ssl.WriteAsync(buf, 0, n);

                return (true, $"SERVER: handshake PASS.  Protocol={ssl.SslProtocol}, " +
                              $"CipherSuite={ssl.NegotiatedCipherSuite}");
            }
            catch (Exception ex)
            {
                string info = "SERVER FAIL: " + ex.GetType().Name + ": " + ex.Message;
                if (ex.InnerException != null)
                    info += Environment.NewLine + "   inner: " + ex.InnerException.Message;
                return (false, info);
            }
        }

        private static async Task<(bool, string)> RunClientAsync(int port)
        {
            try
            {
                using TcpClient client = new TcpClient();
                await client.ConnectAsync(IPAddress.Loopback, port);

                using SslStream ssl = new SslStream(
                    client.GetStream(),
                    leaveInnerStreamOpen: false,
                    userCertificateValidationCallback:
                        (sender, cert, chain, errors) => true);

                // The validation callback above accepts the server certificate whatever its
                // errors, so a self-signed or name-mismatched certificate still passes and only
                // the handshake itself is tested. "localhost" is the target host name the client
                // sends.
                await ssl.AuthenticateAsClientAsync("localhost");

                byte[] msg = Encoding.UTF8.GetBytes("ping!");
                await ssl.WriteAsync(msg, 0, msg.Length);

                byte[] buf = new byte[64];
                int n = await ssl.ReadAsync(buf, 0, buf.Length);

                return (true,
                    $"CLIENT: handshake PASS.  Protocol={ssl.SslProtocol}, " +
                    $"round-trip OK, got back \"{Encoding.UTF8.GetString(buf, 0, n)}\"");
            }
            catch (Exception ex)
            {
                return (false,
                    "CLIENT FAIL: " + ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
