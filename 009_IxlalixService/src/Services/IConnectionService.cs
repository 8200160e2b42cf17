using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.User;


namespace Ixlalix.Service.Services;

/// <summary>
/// Functions relevant to Qlik connections/configurations
/// </summary>
public interface IConnectionService
{
    /// <summary>
    /// Gets a server connection configuration for a specific id
    /// </summary>
    ServerConnectionConfiguration GetConnectionConfiguration(string id);

    /// <summary>
    /// Gets a list of server connection configurations
    /// </summary>
    List<ServerConnectionConfiguration> GetConnectionList(bool apiUser = false);

    /// <summary>
    /// Gets a connection (object) to a Qlik Sense server.
    /// <para>Caches the connection so subsequent calls to it will give extra fast response times.</para>
    /// <para>The caching of the connection will automatically be removed after XX minutes of not using it.</para>
    /// </summary>
    /// <param name="connectionId">The Qlik Sense server connection</param>
    /// <param name="appId">Open the Qlik app in this connection</param>
    /// <param name="forceNew">Force a new connection. This is helpful if the connection contains a dead connection/object that is cached</param>
    Task<LocationFacade> GetConnectionAsync(string connectionId, string appId = null, bool forceNew = false);

    /// <summary>
    /// Gets a connection (object) to a Qlik Sense server.
    /// <para>Caches the connection so subsequent calls to it will give extra fast response times.</para>
    /// <para>The caching of the connection will automatically be removed after X minutes of not using it.</para>
    /// </summary>
    /// <param name="config">The Qlik Sense server connection configuration</param>
    /// <param name="appId">Open the Qlik app in this connection</param>
    /// <param name="forceNew">Force a new connection. This is helpful if the connection contains a dead connection/object that is cached</param>
    Task<LocationFacade> GetConnectionAsync(ServerConnectionConfiguration config, string appId = null, bool forceNew = false);



    /// <summary>
    /// Uses a server connection configuration to establish a connection. Does not cache the connection.
    /// </summary>
    Task<TestConnectionResponseDto> TestConnectionConfiguration(ServerConnectionConfiguration config);

    /// <summary>
    /// Update a specific connection configuration.
    /// <para>If the specified connection ID exists the corresponding configuration item will be updated. </para>
    /// <para>If it does not exist a new configuration item will be created.</para>
    /// </summary>
    Task<ServerConnectionConfiguration> UpdateConnectionConfiguration(ServerConnectionConfiguration config);

    /// <summary>
    /// Delete the specified connection configuration (item)
    /// </summary>
    Task<bool> DeleteConnection(string connectionId);


    /// <summary>
    /// Close the connection specified by the connection id
    /// </summary>
    Task CloseConnection(string connectionId);

    /// <summary>
    /// Validates a connection by its id and returns detailed results.
    /// </summary>
    Task<ValidateConnectionResponseDto> ValidateConnectionAsync(string connectionId);
    /// <summary>
    /// Validates an existing connection object and returns a single yes or no result.
    /// </summary>
    Task<bool> ValidateConnectionAsync(LocationFacade connection);

    /// <summary>
    /// returns a client for the Qlik Sense repository API for a specific connection
    /// </summary>
    IRestClient GetManagementQrsClient(string connectionId);
    /// <summary>
    /// Overload that takes the configuration directly instead of looking it up by id.
    /// </summary>
    IRestClient GetManagementQrsClient(ServerConnectionConfiguration config);

    /// <summary>
    /// For simplicity to avoid creation of new http connection everytime - return a singleton for a specific connection
    /// </summary>
    HttpClient GetManagementQcsClient(string connectionId, string userid = "");
}
