// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// RpcConnection: the JSON-RPC 2.0 transport to the Qlik engine (QIX) over a WebSocket.
//
// Wire conventions this replacement relies on (also written to /work/qix-wire-notes.md):
// * URL: ws(s)://{host}:{port}{virtual-proxy-path}/app/{appId}[/identity/{sessionName}]
//        http -> ws, https -> wss; the hub (global only) uses /app/engineData.
//        Direct connections (AsDirectConnection) use port 4747 unless the URI names a port.
//        Headers: X-Qlik-User "UserDirectory=D; UserId=U" (direct), the configured header (static header),
//        Authorization "Bearer {apiKey}" (cloud), plus CustomUserHeaders; cookies kept per location.
// * Request:  {"jsonrpc":"2.0","id":N,"method":"OpenDoc","handle":-1,"params":{"qDocName":"..."}}
//   Params are always sent by name (an object), with the engine's public q-names.
// * Response: {"jsonrpc":"2.0","id":N,"result":{...}}; errors {"jsonrpc":"2.0","id":N,"error":{"code":..,"message":..}}
//   are thrown as MethodInvocationException. Messages without "id" (notifications, OnConnected) are ignored.
// * Handles: Global is -1. Object handles come back as {"qReturn":{"qType":"GenericObject","qHandle":5,"qGenericId":"..."}};
//   a missing object as {"qReturn":{"qType":null,"qHandle":null}} (or an error), which the SDK maps to null.
// * Methods used (public QIX names and params):
//   Global: OpenDoc{qDocName,qNoData}, GetActiveDoc, GetAuthenticatedUser, EngineVersion, QTProduct, IsDesktopMode,
//           GetProgress{qRequestId = JSON-RPC id of the OpenDoc request}, GetDocList.
//   Doc: GetAppLayout, GetAppProperties, GetScript, GetTablesAndKeys{qWindowSize,qNullSize,qCellHeight,qSyntheticMode,qIncludeSysVars},
//        GetFieldDescription{qFieldName}, GetLineage, GetExpressionBNF, CheckExpression{qExpr,qLabels}, ExpandExpression{qExpression},
//        CreateSessionObject{qProp}, DestroySessionObject{qId}, GetObject{qId}, GetMeasure/GetDimension{qId},
//        CreateMeasure/CreateDimension{qProp}, DestroyMeasure/DestroyDimension{qId}, GetVariableByName{qName},
//        GetField{qFieldName,qStateName}, ApplyBookmark{qId}, ClearAll{qLockedAlso,qStateName}, LockAll/UnlockAll{qStateName},
//        Back, Forward, DoSave, SaveObjects.
//   GenericObject: GetProperties, GetEffectiveProperties, SetProperties{qProp}, GetLayout, GetInfo, GetChildInfos,
//        ApplyPatches{qPatches,qSoftPatch}, ClearSoftPatches. GenericMeasure/GenericDimension: GetLayout, GetProperties,
//        SetProperties, ApplyPatches{qPatches}. GenericVariable: GetLayout, SetStringValue{qVal}.
//   Field: Select, SelectValues, SelectAll, SelectAlternative, SelectExcluded, SelectPossible, ToggleSelect, Clear,
//        ClearAllButThis, Lock, Unlock.
//   The Qlik.Sense.Client list helpers create session objects with q*ListDef (see AppExtensions) and read their layouts.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qlik.Engine;

namespace Qlik.Sense.JsonRpc
{
    /// <summary>How a location connects: headers, cookies, certificates, proxy.</summary>
    public class ConnectionSettings
    {
        public Dictionary<string, string> Headers { get; } = new(StringComparer.OrdinalIgnoreCase);
        public CookieContainer Cookies { get; } = new();
        public X509Certificate2Collection ClientCertificates { get; set; }
        public bool CertificateValidation { get; set; } = true;
        public bool UseDefaultCredentials { get; set; }
        public ICredentials Credentials { get; set; }
        public IWebProxy Proxy { get; set; }
        public int? DefaultPort { get; set; }
    }

    public class RpcConnection : IDisposable
    {
        /// <summary>Timeout of each request, in milliseconds.</summary>
        public static int Timeout { get; set; } = 30000;

        private readonly ClientWebSocket _socket = new();
        private readonly ConcurrentDictionary<int, TaskCompletionSource<JObject>> _pending = new();
        private readonly SemaphoreSlim _sendLock = new(1, 1);
        private readonly CancellationTokenSource _closing = new();
        private int _nextId;

        public Uri Uri { get; }

        public string SessionCookie { get; private set; }

        public bool IsOpen => _socket.State == WebSocketState.Open;

        private RpcConnection(Uri uri)
        {
            Uri = uri;
        }

        /// <summary>The engine address for an app (or "engineData" for the hub) under a location URI.</summary>
        public static Uri EngineUri(Uri location, string appId, string identity, int? defaultPort)
        {
            var builder = new UriBuilder(location)
            {
                Scheme = location.Scheme == Uri.UriSchemeHttps || location.Scheme == "wss" ? "wss" : "ws"
            };
            if (location.IsDefaultPort && defaultPort.HasValue)
            {
                builder.Port = defaultPort.Value;
            }
            else if (location.IsDefaultPort)
            {
                builder.Port = -1;
            }

            var path = builder.Path.TrimEnd('/') + "/app/" + Uri.EscapeDataString(appId);
            if (!string.IsNullOrEmpty(identity))
            {
                path += "/identity/" + Uri.EscapeDataString(identity);
            }

            builder.Path = path;
            return builder.Uri;
        }

        public static async Task<RpcConnection> ConnectAsync(Uri engineUri, ConnectionSettings settings)
        {
            var connection = new RpcConnection(engineUri);
            var options = connection._socket.Options;
            options.CollectHttpResponseDetails = true;
            options.Cookies = settings.Cookies;
            foreach (var header in settings.Headers)
            {
                options.SetRequestHeader(header.Key, header.Value);
            }

            if (settings.ClientCertificates != null)
            {
                options.ClientCertificates = settings.ClientCertificates;
            }

            if (!settings.CertificateValidation)
            {
                options.RemoteCertificateValidationCallback = (_, _, _, _) => true;
            }

            options.UseDefaultCredentials = settings.UseDefaultCredentials;
            if (settings.Credentials != null)
            {
                options.Credentials = settings.Credentials;
            }

            if (settings.Proxy != null)
            {
                options.Proxy = settings.Proxy;
            }

            using var timeout = new CancellationTokenSource(Timeout);
            await connection._socket.ConnectAsync(engineUri, timeout.Token).ConfigureAwait(false);
            connection.SessionCookie = ReadSessionCookie(connection._socket, settings.Cookies, engineUri);
            _ = Task.Run(connection.ReceiveLoop);
            return connection;
        }

        private static string ReadSessionCookie(ClientWebSocket socket, CookieContainer cookies, Uri uri)
        {
            var httpUri = new UriBuilder(uri) { Scheme = uri.Scheme == "wss" ? "https" : "http" }.Uri;
            var cookie = cookies.GetCookies(httpUri).FirstOrDefault(c => c.Name.StartsWith("X-Qlik-Session", StringComparison.OrdinalIgnoreCase));
            if (cookie != null)
            {
                return cookie.Name + "=" + cookie.Value;
            }

            if (socket.HttpResponseHeaders != null && socket.HttpResponseHeaders.TryGetValue("Set-Cookie", out var values))
            {
                var first = values.FirstOrDefault(v => v.StartsWith("X-Qlik-Session", StringComparison.OrdinalIgnoreCase));
                return first?.Split(';')[0];
            }

            return null;
        }

        /// <summary>Sends one request and returns its "result" object; the id is reported through <paramref name="onSent"/>.</summary>
        public async Task<JObject> InvokeAsync(int handle, string method, JObject parameters, Action<int> onSent = null)
        {
            var id = Interlocked.Increment(ref _nextId);
            var request = new JObject
            {
                ["jsonrpc"] = "2.0",
                ["id"] = id,
                ["method"] = method,
                ["handle"] = handle,
                ["params"] = parameters ?? new JObject()
            };
            var completion = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[id] = completion;
            onSent?.Invoke(id);
            var bytes = Encoding.UTF8.GetBytes(request.ToString(Formatting.None));
            await _sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await _socket.SendAsync(bytes, WebSocketMessageType.Text, true, _closing.Token).ConfigureAwait(false);
            }
            catch
            {
                _pending.TryRemove(id, out _);
                throw;
            }
            finally
            {
                _sendLock.Release();
            }

            try
            {
                return await completion.Task.WaitAsync(TimeSpan.FromMilliseconds(Timeout)).ConfigureAwait(false);
            }
            finally
            {
                _pending.TryRemove(id, out _);
            }
        }

        public JObject Invoke(int handle, string method, JObject parameters) =>
            InvokeAsync(handle, method, parameters).GetAwaiter().GetResult();

        private async Task ReceiveLoop()
        {
            var buffer = new byte[64 * 1024];
            var message = new MemoryStream();
            Exception failure = null;
            try
            {
                while (_socket.State == WebSocketState.Open)
                {
                    var received = await _socket.ReceiveAsync(buffer, _closing.Token).ConfigureAwait(false);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }

                    message.Write(buffer, 0, received.Count);
                    if (!received.EndOfMessage)
                    {
                        continue;
                    }

                    var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                    message.SetLength(0);
                    Dispatch(text);
                }
            }
            catch (Exception e)
            {
                failure = e;
            }

            foreach (var id in _pending.Keys)
            {
                if (_pending.TryRemove(id, out var pending))
                {
                    pending.TrySetException(new CommunicationErrorException("The connection to the engine was closed", failure));
                }
            }
        }

        private void Dispatch(string text)
        {
            JObject response;
            try
            {
                response = JObject.Parse(text);
            }
            catch (JsonException)
            {
                return;
            }

            var idToken = response["id"];
            if (idToken == null || idToken.Type != JTokenType.Integer || !_pending.TryRemove(idToken.Value<int>(), out var completion))
            {
                return;
            }

            if (response["error"] is JObject error)
            {
                completion.TrySetException(new MethodInvocationException(error.Value<int?>("code") ?? 0,
                    error.Value<string>("message"), error.Value<string>("parameter")));
            }
            else
            {
                completion.TrySetResult(response["result"] as JObject ?? new JObject());
            }
        }

        public void Dispose()
        {
            try
            {
                if (_socket.State == WebSocketState.Open)
                {
                    using var timeout = new CancellationTokenSource(2000);
                    _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, timeout.Token).Wait(2000);
                }
            }
            catch
            {
                // closing is best effort
            }

            _closing.Cancel();
            _socket.Dispose();
        }
    }

    /// <summary>Builds a params object from name/value pairs (structures are sent as their engine JSON).</summary>
    public static class RpcParams
    {
        public static JObject Of(params (string Name, object Value)[] values)
        {
            var result = new JObject();
            foreach (var (name, value) in values)
            {
                result[name] = AbstractStructure.ToToken(value);
            }

            return result;
        }
    }
}

namespace Qlik.Engine
{
    /// <summary>An engine error response ({"error":{"code","message"}}).</summary>
    public class MethodInvocationException : Exception
    {
        public int Code { get; }

        public string Parameter { get; }

        public MethodInvocationException(int code, string message, string parameter)
            : base($"{message} ({code}){(string.IsNullOrEmpty(parameter) ? string.Empty : ": " + parameter)}")
        {
            Code = code;
            Parameter = parameter;
        }
    }

    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
