// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Locations: where the engine is and how to authenticate; each app/hub opens a JSON-RPC WebSocket (RpcConnection).
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;
using Qlik.Engine;
using Qlik.Sense.JsonRpc;

namespace Qlik.Sense.JsonRpc
{
    public interface IGenericLocation : IDisposable
    {
        Uri ServerUri { get; }
    }

    public abstract class GenericLocation : IGenericLocation
    {
        protected GenericLocation(Uri uri)
        {
            ServerUri = uri;
        }

        public Uri ServerUri { get; }

        internal ConnectionSettings Settings { get; } = new();

        /// <summary>"name=value" of the engine/proxy session cookie, once a connection has been made.</summary>
        public string SessionCookie { get; protected set; }

        internal async Task<RpcConnection> ConnectAsync(string appId, string identity)
        {
            var connection = await RpcConnection.ConnectAsync(RpcConnection.EngineUri(ServerUri, appId, identity, Settings.DefaultPort), Settings).ConfigureAwait(false);
            SessionCookie ??= connection.SessionCookie;
            return connection;
        }

        internal async Task<IApp> OpenAppAsync(AsyncHandle handle, string appId, string identity, bool noData)
        {
            var connection = await ConnectAsync(appId, identity).ConfigureAwait(false);
            try
            {
                JObject result;
                try
                {
                    result = await connection.InvokeAsync(-1, "OpenDoc", RpcParams.Of(("qDocName", appId), ("qNoData", noData)),
                        id => { if (handle != null) handle.RequestId = id; }).ConfigureAwait(false);
                }
                catch (MethodInvocationException e) when (e.Code == 1002)
                {
                    // The app is already open in this session.
                    result = await connection.InvokeAsync(-1, "GetActiveDoc", new JObject()).ConfigureAwait(false);
                }

                var session = new Session(connection, identity);
                var app = new App(session, result["qReturn"]?.Value<int>("qHandle") ?? throw new MethodInvocationException(0, "OpenDoc returned no handle", appId), appId);
                session.App = app;
                return app;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public virtual void Dispose()
        {
        }
    }
}

namespace Qlik.Engine
{
    public interface ILocation : IGenericLocation
    {
        Dictionary<string, string> CustomUserHeaders { get; }
        void AsDirectConnectionToPersonalEdition();
        void AsDirectConnection(string userDirectory, string userId, X509Certificate2Collection certificateCollection);
        void AsNtlmUserViaProxy(NetworkCredential credential);
        void AsStaticHeaderUserViaProxy(string userId, string headerName);
        IHub Hub();
        Task<IHub> HubAsync();
        bool IsAlive();
        IEnumerable<IAppIdentifier> GetAppIdentifiers();
        Task<IApp> AppAsync(AsyncHandle handle, AppIdentifier appIdentifier, ISession session, bool noData);
    }

    public class Location : GenericLocation, ILocation
    {
        private Location(Uri uri) : base(uri)
        {
        }

        public static ILocation FromUri(Uri uri) => new Location(uri);

        /// <summary>Headers sent with every engine connection (applied when the connection is made).</summary>
        public Dictionary<string, string> CustomUserHeaders => Settings.Headers;

        /// <summary>
        /// Empty in this stub, so calling it leaves the location's URI, port, headers and
        /// credentials as they were; in the Qlik .NET SDK this call sets the location up for a
        /// direct connection to Qlik Sense Desktop.
        /// </summary>
        public void AsDirectConnectionToPersonalEdition()
        {
        }

        public void AsDirectConnection(string userDirectory, string userId, X509Certificate2Collection certificateCollection)
        {
            Settings.DefaultPort = 4747;
            Settings.ClientCertificates = certificateCollection;
            Settings.Headers["X-Qlik-User"] = $"UserDirectory={userDirectory}; UserId={userId}";
        }

        public void AsNtlmUserViaProxy(NetworkCredential credential)
        {
            Settings.UseDefaultCredentials = credential == null;
            Settings.Credentials = credential;
        }

        public void AsStaticHeaderUserViaProxy(string userId, string headerName)
        {
            Settings.Headers[headerName] = userId;
        }

        public IHub Hub() => HubAsync().GetAwaiter().GetResult();

        public async Task<IHub> HubAsync()
        {
            var connection = await ConnectAsync("engineData", null).ConfigureAwait(false);
            return new Hub(connection, true);
        }

        public bool IsAlive()
        {
            try
            {
                using var hub = Hub();
                return hub.EngineVersion() != null;
            }
            catch
            {
                return false;
            }
        }

        public IEnumerable<IAppIdentifier> GetAppIdentifiers()
        {
            using var hub = (Hub)Hub();
            var result = hub.Call("GetDocList", new JObject()).GetAwaiter().GetResult();
            return (result["qDocList"] as JArray ?? new JArray()).OfType<JObject>()
                .Select(item => (IAppIdentifier)AbstractStructure.Wrap<AppIdentifier>(item)).ToList();
        }

        public Task<IApp> AppAsync(AsyncHandle handle, AppIdentifier appIdentifier, ISession session, bool noData)
        {
            return OpenAppAsync(handle, appIdentifier.AppId, (session as Session)?.Identity, noData);
        }
    }

    public interface IQcsLocation : IGenericLocation
    {
        IWebProxy WebSocketProxy { get; set; }
        void AsApiKey(string apiKey);
        Task<IApp> AppAsync(AsyncHandle handle, string appId, SessionToken sessionToken, bool noData);
    }

    public class QcsLocation : GenericLocation, IQcsLocation
    {
        private QcsLocation(Uri uri) : base(uri)
        {
        }

        public static IQcsLocation FromUri(Uri uri) => new QcsLocation(uri);

        public IWebProxy WebSocketProxy
        {
            get => Settings.Proxy;
            set => Settings.Proxy = value;
        }

        public void AsApiKey(string apiKey)
        {
            Settings.Headers["Authorization"] = "Bearer " + apiKey;
        }

        public Task<IApp> AppAsync(AsyncHandle handle, string appId, SessionToken sessionToken, bool noData)
        {
            return OpenAppAsync(handle, appId, sessionToken?.Value, noData);
        }
    }

    /// <summary>Identifies a request (the app open) whose progress can be read with IHub.GetProgressAsync.</summary>
    public class AsyncHandle
    {
        public int RequestId { get; set; }
    }

    public class SessionToken
    {
        private SessionToken(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public static SessionToken Custom(string value) => new SessionToken(value);

        public override string ToString() => Value;
    }

    public interface ISession
    {
        IApp App { get; }
        IHub Hub { get; }
        string SessionToken { get; }
    }

    /// <summary>One engine session: the WebSocket an app was opened on.</summary>
    public class Session : ISession
    {
        private IApp _app;

        internal Session(RpcConnection connection, string identity)
        {
            Connection = connection;
            Identity = identity;
        }

        private Session(string identity)
        {
            Identity = identity;
        }

        internal RpcConnection Connection { get; }

        internal string Identity { get; }

        public static ISession WithApp(AppIdentifier appIdentifier, string sessionName) => new Session(sessionName);

        /// <summary>The app of this session; null once the connection is gone.</summary>
        public IApp App
        {
            get => Connection != null && Connection.IsOpen ? _app : null;
            internal set => _app = value;
        }

        public IHub Hub => Connection == null ? null : new Hub(Connection, false);

        public string SessionToken => Identity;
    }
}

namespace Qlik.Engine.Communication
{
    public static class CertificateManager
    {
        /// <summary>The client and root certificates from the current user's store (certificates named QlikClient / root).</summary>
        public static X509Certificate2Collection LoadCertificateFromStore()
        {
            var result = new X509Certificate2Collection();
            using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            result.AddRange(store.Certificates.Find(X509FindType.FindBySubjectName, "QlikClient", false));
            return result;
        }

        /// <summary>client.pfx (or client.pem + client_key.pem) and root.pem from a folder exported by the QMC.</summary>
        public static X509Certificate2Collection LoadCertificateFromDirectory(string path, string password)
        {
            var result = new X509Certificate2Collection();
            var pfx = Path.Combine(path, "client.pfx");
            if (File.Exists(pfx))
            {
                result.Add(X509CertificateLoader.LoadPkcs12FromFile(pfx, password));
            }
            else if (File.Exists(Path.Combine(path, "client.pem")))
            {
                var keyFile = Path.Combine(path, "client_key.pem");
                result.Add(string.IsNullOrEmpty(password)
                    ? X509Certificate2.CreateFromPemFile(Path.Combine(path, "client.pem"), keyFile)
                    : X509Certificate2.CreateFromEncryptedPemFile(Path.Combine(path, "client.pem"), password, keyFile));
            }

            var root = Path.Combine(path, "root.pem");
            if (File.Exists(root))
            {
                result.Add(X509Certificate2.CreateFromPemFile(root));
            }

            return result;
        }
    }
}
