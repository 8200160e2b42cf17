using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.FileProviders;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.ViewModels;
using System.Threading.Tasks;

namespace Ixlalix.UI.Service
{
    public interface IAdminService
    {
        /// <summary>
        /// Delete the collector with the given id.
        /// </summary>
        public Task DeleteCollector(string id);
        /// <summary>
        /// Removes the collector from memory, unlike DeleteCollector.
        /// </summary>
        public Task EvictCollector(string id);

        /// <summary>
        /// Returns whether the model for the collector was loaded.
        /// </summary>
        Task<bool> LoadModel(string collectorId);
        /// <summary>
        /// Get the connection configuration with the given id.
        /// </summary>
        Task<ServerConnectionConfiguration> GetConnectionConfiguration(string connectionId);

        /// <summary>
        /// Get a snapshot list of all ServerConnectionConfiguration instances
        /// </summary>
        Task<List<ServerConnectionConfiguration>> GetServerConnectionList(IxlalixUser user = null);

        /// <summary>
        /// Count of configured server connections.
        /// </summary>
        Task<int> GetServerConnectionCount();

        /// <summary>
        /// Get the service status
        /// </summary>
        Task<IEnumerable<ServiceStatusData>> GetServiceStatusAsync();

        /// <summary>
        /// Test a connection configuration
        /// </summary>
        Task<TestConnectionResponseDto> TestServerConnectionConfigAsync(ServerConnectionConfiguration config);

        /// <summary>
        /// Add/update server connection configuration record
        /// </summary>
        Task<ServerConnectionConfiguration> UpdateServerConnectionConfigAsync(ServerConnectionConfiguration config);

        /// <summary>
        /// Get the service error log
        /// </summary>
        Task<string> GetErrorLogForService();

        /// <summary>
        /// Gets the UI log
        /// </summary>
        Task<string> GetErrorLogForUI();

        /// <summary>
        /// Import a file containing a collection that was exported from another site
        /// </summary>
        Task<string> ImportCollection(IBrowserFile infile);

        /// <summary>
        /// Return true if the connection gets an OK response
        /// </summary>
        Task<bool> ValidateConnection(string connectionId);

        /// <summary>
        /// Lists the streams or spaces available on the given connection.
        /// </summary>
        Task<IEnumerable<SpaceOrStream>> GetStreamsOrSpaces(string connectionId);

        Task DeleteConnection(string connectionId);

        /// <summary>
        /// Issues a nonce, optionally bound to a value. CheckNonce tests it against the same value,
        /// and PopNonce returns the value bound to the nonce.
        /// </summary>
        string GetNonce();
        string GetNonce(string value);

        bool CheckNonce(string nonce, string value);
        bool CheckNonce(string nonce);

        string PopNonce(string nonce);

        Task<string> GetSupportInfo();

        Task<CollectionsStatusData> GetCollectionsStatus();
        /// <summary>
        /// True when the application's own authentication is in use.
        /// </summary>
        public bool IxlalixAuthenticationActive { get; }
        ProjectConfiguration GetProjectConfiguration();

        void SetProjectConfiguration(ProjectConfiguration config);

        /// <summary>
        /// Connection users are keyed by both the cookie and the connection id, so one cookie can
        /// hold a different user for each connection.
        /// </summary>
        void AddConnectionUser(string cookie, string connectionId, QlikUser user);

        QlikUser FindConnectionUser(string cookie, string connectionId);

        /// <summary>
        /// Removes the user stored for the cookie and connection pair.
        /// </summary>
        Task RemoveConnectionUser(string cookie, string connectionId);

    }
}
