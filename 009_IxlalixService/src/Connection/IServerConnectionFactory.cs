using System.Net.Http;
using System.Threading.Tasks;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Connection;

namespace Ixlalix.Service.Connection;

/// <summary>
/// Create a connection object from a connection configuration
/// </summary>
public interface IServerConnectionFactory
{
    /// <summary>
    /// Gets a connection to a Qlik Sense server.
    /// <para>Caches the connection so subsequent calls to it will give extra fast response times.</para>
    /// <para>The caching of the connection will automatically be removed after XX minutes of not using it.</para>
    /// </summary>
    /// <param name="config">Information on connection</param>
    /// <param name="forceNew">Force a new connection. This is helpful if the connection contains a dead connection/object that is cached</param>
    Task<LocationFacade> GetConnectionAsync(ServerConnectionConfiguration config, bool forceNew = false);

    /// <summary>
    /// Returns a REST client for the repository API of the given configuration.
    /// </summary>
    IRestClient GetManagementQrsClient(ServerConnectionConfiguration config);

    // need 'userid' for calls converting QIX sense app reference to its applicationid
    HttpClient GetManagementQcsClient(ServerConnectionConfiguration config, string userid = "");

    /// <summary>
    /// Close the connection specified by the config
    /// </summary>
    void CloseConnection(ServerConnectionConfiguration config);



}
