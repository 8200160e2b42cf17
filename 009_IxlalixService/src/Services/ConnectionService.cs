/*
 * Resolves Qlik server connection configurations from a repository and gets live connections for
 * them through a server connection factory. Each connection is validated, and a forced new one is
 * requested when validation fails. For app-specific requests on load-balanced configurations, it
 * first asks which engine nodes hold a session for the app. When the configured host is not among
 * those nodes, it switches a clone of the configuration to the first node returned. It also
 * filters configurations by the current request's user and roles, tests configurations for network
 * reachability, QRS/QIX access and licensing, and passes deletes, closes and management clients
 * through to the repository and factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LazyCache;
using Microsoft.Extensions.Logging;
using Qlik.Engine;
using Qlik.Sense.JsonRpc;
using Qlik.Sense.RestClient;
using Ixlalix.Service;
using Ixlalix.Service.Connection;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services
{
    public class ConnectionService : IConnectionService
    {
        private readonly ILogger<IConnectionService> _logger;
        private readonly IServerConnectionFactory _serverConnectionFactory;
        private readonly IConnectionRepository _connectionRepository;
        private readonly IRequestStateService _requestStateService;
        private readonly IAppCache _cache;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentException naming the
        /// missing service rather than ArgumentNullException.
        /// </summary>
        public ConnectionService(ILogger<ConnectionService> logger,
            IServerConnectionFactory serverConnectionFactory,
            IConnectionRepository connectionRepository,
            IRequestStateService requestStateService,
            IAppCache cache)
        {
            _logger = logger ?? throw new ArgumentException("Missing logger.");
            _serverConnectionFactory = serverConnectionFactory ?? throw new ArgumentException("Missing ServerConnectionFactory service."); ;
            _connectionRepository = connectionRepository ?? throw new ArgumentException("Missing connectionRepository service."); ;
            _requestStateService = requestStateService ?? throw new ArgumentException("Missing RequestStateService service.");
            _cache = cache ?? throw new ArgumentException("Missing Cache service.");
        }

        /// <summary>
        /// Uses the unfiltered list, because GetConnectionList defaults apiUser to false, so user
        /// and role restrictions do not apply to lookups by id.
        /// </summary>
        public ServerConnectionConfiguration GetConnectionConfiguration(string id)
        {
            var connectionList = GetConnectionList();
            if (string.IsNullOrEmpty(id))
            {
                // A null or empty id selects the first configuration in repository order, or null
                // when the list is empty.
                return connectionList.FirstOrDefault();
            }
            // An exact Id match wins over a case-insensitive Name match. For example, with entries
            // Id "a1" Name "Prod" and Id "b2" Name "Test", the id "test" matches no Id and then
            // resolves to "b2" by name; null is returned when neither matches.
            return connectionList.Find(x => x.Id == id) ?? connectionList.Find(x => x.Name.Equals(id, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Get a connection from a connection id. If connection id is not present in the poll, create a new one or retrieve from cache.
        /// </summary>
        /// <param name="connectionId">string</param>
        /// <returns>LocationFacade</returns>

        public async Task<LocationFacade> GetConnectionAsync(string connectionId, string appId = null, bool forceNew = false)
        {
            //get a connection from the config id
            var config = GetConnectionConfiguration(connectionId)
                         ?? throw new ArgumentException($"Connection Id '{connectionId}' not found in connections");

            //forward request to server connection factory with config object
            var connection = await GetConnectionAsync(config, appId, forceNew);
            return connection;
        }

        /// <summary>
        /// Get a connection from a connection config.
        /// </summary>
        /// <param name="config"></param>
        /// <returns>LocationFacade</returns>
        public async Task<LocationFacade> GetConnectionAsync(ServerConnectionConfiguration config,
            string appId = null,
            bool forceNew = false)
        {
            //check connection configuration for load balancing usage
            config = await CheckLoadBalancing(config, appId);

            //forward request to server connection factory with config object
            var connection = await _serverConnectionFactory.GetConnectionAsync(config, forceNew);

            //make sure connection is valid
            var connPass = await ValidateConnectionAsync(connection);
            // ValidateConnectionAsync turns any exception into false, so an invalid or erroring
            // connection leads to a second factory call with forceNew true; that replacement is
            // returned without being validated again.
            return connPass ? connection : await _serverConnectionFactory.GetConnectionAsync(config, true);
        }

        /// <summary>
        /// Check whether LB is used and returns appropriate config. If LB is used, checks if there is an existing session for appId
        /// on the configured host. If so, swaps the EngineHost value to the matching returned session host.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="appId"></param>
        /// <returns></returns>
        private async Task<ServerConnectionConfiguration> CheckLoadBalancing(ServerConnectionConfiguration config, string appId = null)
        {
            // Load balancing is considered only when an appId is given and both flags are true;
            // otherwise the configuration is returned unchanged.
            if (appId == null || config.CanUseLoadBalancing == false || config.UseQlikLoadBalancing == false)
            {
                return config;
            }
            // The nested call passes a null appId, so CheckLoadBalancing returns immediately
            // inside it and does not recurse; the result is a validated connection on the
            // configured host, used to query sessions.
            var connection =
                await GetConnectionAsync(config, null);
            var sessions = await QswService.GetValidEngineNodesAsync(connection, appId);
            // With no node reporting a session, the error is logged and the original configuration
            // is kept, so the request still proceeds on the configured host.
            if (sessions.Any() == false)
            {
                _logger.LogError("CheckLoadBalancing failed to locate a valid session for appid {AppId} on connection {connectionName} / {EngineHost}.",
                    appId, config.Id, config.EngineHost);
                return config;
            }

            var sessionHosts = sessions.Select(x => x.HostName.ToLower());
            // Hosts are compared case-insensitively by lowering both sides; a match means the
            // configured host already serves the app, so nothing changes.
            if (sessionHosts.Contains(config.EngineHost.ToLower()))
            {
                return config;
            }

            // if the connection host is not found in the session hosts, use the first session host as the new connection host
            var newConfig = config.Clone();
            // Only the clone is changed, leaving the caller's configuration untouched. For
            // example, configured host "node1" with sessions on "node2:5000" and "node3:5000"
            // yields a clone pointing to node2:5000.
            newConfig.EngineHost = sessions[0].HostName;
            newConfig.EnginePort = sessions[0].Port;
            _logger.LogDebug("CheckLoadBalancing using new host for appid {AppId} {EngineHost}:{EnginePort}.", appId, newConfig.EngineHost, newConfig.EnginePort);
            return newConfig;
        }

        /// <summary>
        /// Returns configuration of connections accessible to user
        /// </summary>
        /// <param name="apiUser"></param>
        /// <returns></returns>
        public List<ServerConnectionConfiguration> GetConnectionList(bool apiUser = false)
        {
            // The repository is read on every call; a null list is returned as is and skips all
            // filtering.
            var connectionList = _connectionRepository.LoadConfigurationList();

            if (connectionList == null)
            {
                return connectionList;
            }
            // Filtering happens only for API users; otherwise every configuration is returned,
            // including interactive-login ones.
            if (apiUser)
            {
                var userName = _requestStateService.RequestState.IxlalixUserName;
                var roles = _requestStateService.RequestState.UserRoles;
                // Service users see only configurations without interactive login, whatever their
                // AuthGroups. A service user is one with an empty name or one of the two names
                // listed in IsServiceUser. Every other user sees only configurations whose
                // AuthGroups admit them or one of their roles.
                if(IsServiceUser(userName))
                {
                    connectionList = connectionList.Where(x => !x.IsUserInteractiveLogin).ToList();
                }
                else
                {
                    connectionList = connectionList.Where(x => IsAuthorizedConnection(x, userName, roles)).ToList();
                }                
            }           

            return connectionList;
        }

        private static bool IsServiceUser(string userName)
            => string.IsNullOrEmpty(userName) || userName.IsOneOf("anonymous","serviceuser");

        private static bool IsAuthorizedConnection(ServerConnectionConfiguration connection, string userName, List<string> roles)
        {
            // An empty AuthGroups value leaves the connection open to every user.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(connection.AuthGroups))
                return true; //if no user is present, is not a request. if no auth group list, whoever

            // AuthGroups is a comma-separated list, with entries trimmed and empty ones dropped.
            // For example, " Admins, ,user1" becomes ["Admins","user1"]. User "USER1" passes by
            // name, and user "x" with role "admins" passes by role, since both comparisons ignore
            // case.
            var authGroups = connection.AuthGroups.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return authGroups.Contains(userName, StringComparer.OrdinalIgnoreCase) ||
                authGroups.Intersect(roles, StringComparer.InvariantCultureIgnoreCase).Any();
        }

        /// <summary>
        /// Runs synchronously despite the async signature and returns the same object it was given
        /// after saving it.
        /// </summary>
        public async Task<ServerConnectionConfiguration> UpdateConnectionConfiguration(ServerConnectionConfiguration config)
        {
            //Update and return connection configuration.
            _connectionRepository.SaveConfiguration(config);
            return config;
        }

        public async Task<TestConnectionResponseDto> TestConnectionConfiguration(ServerConnectionConfiguration config)
        {

            try
            {

                // QCS configurations are checked through QcsService; all other configurations go
                // through port probing, the QRS about call and the engine hub.
                if (config.IsQcs)
                {
                    //set impersonation flag to false
                    var initialState = config.QcsImpersonateUser;
                    // Impersonation is off while the forced new connection is created and is put
                    // back right after it, so the caller's object keeps its original setting.
                    config.QcsImpersonateUser = false;
                    var connection = await _serverConnectionFactory.GetConnectionAsync(config, true);
                    config.QcsImpersonateUser = initialState;

                    var message = await QcsService.ValidateConnectionAsync(connection);
                    // QcsService reports success with the exact string "OK"; any other string is
                    // returned to the caller as the failure message.
                    if (message == "OK")
                    {
                        // HasQlikLicense is three-valued: false fails the test, while null means
                        // unknown and still passes, with a note appended below.
                        if (config.UsesQlikLicense && connection.HasQlikLicense() == false)
                        {
                            return new TestConnectionResponseDto { IsSuccessful = false, Message = "Failed to get Qlik License." };
                        }
                        var text = "Connection is OK!";
                        if (config.UsesQlikLicense && (connection.HasQlikLicense() is null))
                            text += " Couldn't verify license, but not used.";
                        return new TestConnectionResponseDto { IsSuccessful = true, Message = text };
                    }
                    return new TestConnectionResponseDto { IsSuccessful = false, Message = message };
                }
                else
                {
                    // Ports are probed before connecting, so a blocked network is reported
                    // separately from a configuration error.
                    var (pass, message) = await ValidateQlikConnectivity(config);
                    if (!pass)
                    {
                        return new TestConnectionResponseDto { IsSuccessful = false, Message = message };
                    }

                    // Qlik-login configurations get their user directory and user id overwritten
                    // on the caller's object before connecting, and the change stays on that
                    // object.
                    if (config.IsQlikLogin)
                    {
                        config.UserDirectory = "IXLALIX";
                        config.UserId = "Transfer User";
                    }
                    var connection = await _serverConnectionFactory.GetConnectionAsync(config);
                    // RpcConnection.Timeout is static, so this 90000 ms value applies to every
                    // engine RPC connection in the process, not only this test;
                    // ValidateConnectionAsync later sets it to 60000.
                    RpcConnection.Timeout = 90000;
                    // The hub is disposed when the else block ends, after the product query below.
                    using var hub = await connection.Location.HubAsync();

                    //QRS call that must pass in both QRS and QIX to be done
                    if (connection.QrsClient != null && config.ConnectionType != ServerConnectionType.Proxy)
                    {
                        // The QRS check is skipped for Proxy connections or when there is no QRS
                        // client; the request is waited on synchronously through Result.
                        var response = connection.QrsClient.GetHttpAsync("/qrs/about", false).Result;
                        if (!response.IsSuccessStatusCode)
                        {
                            // A failing status is formatted as code, name and reason, for example
                            // "403 (Forbidden): Forbidden".
                            var f = $"{(int)response.StatusCode} ({response.StatusCode}): {response.ReasonPhrase}";
                            return new TestConnectionResponseDto { IsSuccessful = false, Message = f };
                        }
                    }

                    if (config.UsesQlikLicense && connection.HasQlikLicense() == false)
                    {
                        return new TestConnectionResponseDto { IsSuccessful = false, Message = "Failed to get Qlik License." };
                    }

                    // The product query doubles as the QIX check, and its result is echoed in the
                    // success message.
                    var qtResp = await hub.QTProductAsync();

                    var product = $"QIX Service OK: {qtResp}";
                    if (config.UsesQlikLicense && (connection.HasQlikLicense() is null))
                        product += ". Couldn't verify license, but it's not used.";

                    return new TestConnectionResponseDto { IsSuccessful = true, Message = product };
                }
            }
            catch (Exception e)
            {
                // Any exception from either branch, including connection creation, becomes a
                // failed result instead of propagating.
                return new TestConnectionResponseDto { IsSuccessful = false, Message = Util.GetExceptionMessages(e) };
            }
           
        }

        /// <summary>
        /// Tests if ports needed to access the engine/qrs are blocked to distinguish between bad config and missing network permissions.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        private static async Task<(bool isValid, string message)> ValidateQlikConnectivity(ServerConnectionConfiguration config)
        {
            // When UseProxyForQrs is true, nothing is probed and the method returns (true, empty
            // message).
            var message = string.Empty;
            var result = true;

            if (!config.UseProxyForQrs)
            {
                //only required if not going through the proxy
                var isValid = await NetworkHelper.PortIsOpen(config.QrsHost, config.QrsPort, 10);
                if (!isValid)
                {
                    message += $"Unable to access Qlik Sense Server {config.QrsHost}:{config.QrsPort}, please verify Qlik Sense Server/Proxy is running. ";
                    result = false;
                }

                // The engine port is probed even if the QRS probe failed, so both failures can
                // appear in one message.
                var ePass = await NetworkHelper.PortIsOpen(config.EngineHost, config.EnginePort, 10);
                if (!ePass)
                {
                    message += $"Unable to access Qlik Sense Engine {config.EngineHost}:{config.EnginePort}, please verify Qlik Sense Engine is running. ";
                    result = false;
                }
            }
            return (result, message);
        }

        /// <summary>
        /// An unknown id throws ArgumentException here, outside the try, so the caller receives the
        /// exception instead of a status.
        /// </summary>
        public async Task<ValidateConnectionResponseDto> ValidateConnectionAsync(string connectionId)
        {
            var config = GetConnectionConfiguration(connectionId) ??
                         throw new ArgumentException($"Connection '{connectionId}' does not exist.");
            _logger.LogDebug("Server connection type {serverConnectionType}", config.ConnectionType);
            string status;
            try
            {
                var connection = await _serverConnectionFactory.GetConnectionAsync(config);
                if (connection.IsQcsLocation())
                {
                    status = await QcsService.ValidateConnectionAsync(connection);
                }
                else
                {
                    // This static timeout also affects every other engine RPC connection in the
                    // process.
                    RpcConnection.Timeout = 60000; // Reduce WS CLL timeout in case connection is stale, e.g. when switching to QCS
                    status = connection.IsAlive() ? "OK" : "Failure";
                }
            }
            catch (Exception e)
            {
                // The exception chain is joined with "|> ", so outer "A" with inner "B" gives "A|>
                // B". After the loop, e refers to the innermost exception, and that is the one
                // logged.
                var messages = new System.Text.StringBuilder(e.Message);
                while (e.InnerException != null)
                {
                    messages.Append($"|> {e.InnerException.Message}");
                    e = e.InnerException;
                }
                status = messages.ToString();
                _logger.LogDebug(e, status);
            }
            _logger.LogDebug("Connection status: " + status);
            // IsValid is true only when status is exactly "OK", so any exception text or "Failure"
            // counts as invalid.
            return new ValidateConnectionResponseDto { IsValid = status == "OK", Message = status};
        }

        /// <summary>
        /// Any exception becomes false, so GetConnectionAsync treats an erroring connection the
        /// same as a dead one and requests a new one.
        /// </summary>
        public async Task<bool> ValidateConnectionAsync(LocationFacade connection)
        {
            try
            {
                if (connection.IsQcsLocation())
                {
                    var result = await QcsService.ValidateConnectionAsync(connection);
                    return result == "OK";
                }
                return connection.IsAlive();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<bool> DeleteConnection(string connectionId)
        {
            var result = _connectionRepository.DeleteConfiguration(connectionId);
            // Wraps the synchronous repository result in a completed task.
            return await Task.FromResult(result);
        }

        public async Task CloseConnection(string connectionId)
        {
            // An unknown id resolves to a null configuration, which is passed to the factory as
            // is; an empty id closes the first configuration's connection.
            _serverConnectionFactory.CloseConnection(GetConnectionConfiguration(connectionId));
            await Task.CompletedTask;
        }

        public IRestClient GetManagementQrsClient(string connectionId)
        {
            // Resolution follows GetConnectionConfiguration, so an empty id selects the first
            // configuration and an id or case-insensitive name otherwise.
            return GetManagementQrsClient(GetConnectionConfiguration(connectionId));
        }

        public IRestClient GetManagementQrsClient(ServerConnectionConfiguration config)
        {
            return _serverConnectionFactory.GetManagementQrsClient(config);
        }

        public System.Net.Http.HttpClient GetManagementQcsClient(string connectionId, string userid = "")
        {
            // The user id defaults to an empty string and is passed to the factory unchanged,
            // together with the configuration resolved by the same id/name rules.
            return _serverConnectionFactory.GetManagementQcsClient(GetConnectionConfiguration(connectionId), userid);
        }
    }

}
