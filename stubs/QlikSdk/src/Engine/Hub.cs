// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Hub: the engine's Global object (handle -1) on a session's WebSocket.
using Newtonsoft.Json.Linq;
using Qlik.Sense.JsonRpc;

namespace Qlik.Engine
{
    public interface IHub : IDisposable
    {
        Task<string> GetAuthenticatedUserAsync();
        NxEngineVersion EngineVersion();
        Task<string> QTProductAsync();
        Task<bool> IsDesktopModeAsync();
        Task<ProgressData> GetProgressAsync(AsyncHandle handle);
    }

    public class Hub : IHub
    {
        private readonly RpcConnection _connection;
        private readonly bool _ownsConnection;

        internal Hub(RpcConnection connection, bool ownsConnection)
        {
            _connection = connection;
            _ownsConnection = ownsConnection;
        }

        internal Task<JObject> Call(string method, JObject parameters) => _connection.InvokeAsync(-1, method, parameters);

        public async Task<string> GetAuthenticatedUserAsync() =>
            (await Call("GetAuthenticatedUser", new JObject()).ConfigureAwait(false)).Value<string>("qReturn");

        public NxEngineVersion EngineVersion() =>
            AbstractStructure.Wrap<NxEngineVersion>(Call("EngineVersion", new JObject()).GetAwaiter().GetResult()["qVersion"] as JObject);

        public async Task<string> QTProductAsync() =>
            (await Call("QTProduct", new JObject()).ConfigureAwait(false)).Value<string>("qReturn");

        public async Task<bool> IsDesktopModeAsync() =>
            (await Call("IsDesktopMode", new JObject()).ConfigureAwait(false)).Value<bool?>("qReturn") ?? false;

        public async Task<ProgressData> GetProgressAsync(AsyncHandle handle) =>
            AbstractStructure.Wrap<ProgressData>((await Call("GetProgress", RpcParams.Of(("qRequestId", handle?.RequestId ?? 0))).ConfigureAwait(false))["qProgressData"] as JObject);

        public void Dispose()
        {
            if (_ownsConnection)
            {
                _connection.Dispose();
            }
        }
    }

    public interface IAppIdentifier
    {
        string AppId { get; }
        string AppName { get; }
        int ConnectedUsers { get; }
        double FileSize { get; }
        double FileTime { get; }
        string LastReloadTime { get; }
        StaticContentUrl Thumbnail { get; }
        string Title { get; }
    }

    /// <summary>An app of the engine's doc list (DocListEntry: qDocId, qDocName, qTitle, ...).</summary>
    public class AppIdentifier : AbstractStructure, IAppIdentifier
    {
        public string AppId { get => Get<string>("qDocId"); set => Set("qDocId", value); }
        public string AppName { get => Get<string>("qDocName"); set => Set("qDocName", value); }
        public int ConnectedUsers { get => Get<int>("qConnectedUsers"); set => Set("qConnectedUsers", value); }
        public double FileSize { get => Get<double>("qFileSize"); set => Set("qFileSize", value); }
        public double FileTime { get => Get<double>("qFileTime"); set => Set("qFileTime", value); }
        public string LastReloadTime { get => Get<string>("qLastReloadTime"); set => Set("qLastReloadTime", value); }
        public StaticContentUrl Thumbnail { get => Get<StaticContentUrl>("qThumbnail"); set => Set("qThumbnail", value); }
        public string Title { get => Get<string>("qTitle"); set => Set("qTitle", value); }
    }

    public class StaticContentUrl : AbstractStructure
    {
        public string Url { get => Get<string>("qUrl"); set => Set("qUrl", value); }
    }
}
