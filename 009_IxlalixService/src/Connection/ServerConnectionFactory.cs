/*
 * Builds authenticated connections to a Qlik engine or cloud tenant and caches them. Each
 * connection is a LocationFacade holding an engine location plus QRS, proxy REST and cloud
 * management clients. GetConnectionAsync builds a cache key from the configuration hash, the
 * service cookie and, for header-based types, the requesting user. On a miss,
 * _CreateConnectionAsync picks a location initializer by ConnectionType and then attaches the side
 * clients. A cached entry that fails its liveness check is evicted and rebuilt. Protected secrets
 * in the configuration are unprotected when used, and cloud HTTP and WebSocket traffic goes
 * through the proxy from the service configuration.
 */
namespace Ixlalix.Service.Connection
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;

    using global::LazyCache;

    using global::Newtonsoft.Json.Linq;

    using global::Qlik.Engine;
    using global::Qlik.Engine.Communication;
    using global::Qlik.Sense.JsonRpc;
    using global::Qlik.Sense.RestClient;

    using global::Scriban.Runtime;

    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;

    using NLog;

    using Ixlalix.Service.Services;
    using Ixlalix.Shared.Configuration;
    using Ixlalix.Shared.Connection;
    using Ixlalix.Shared.Dto.Responses;
    using Ixlalix.Shared.Exceptions;
    using Ixlalix.Shared.Extensions;
    using Ixlalix.Shared.Protection;
    using Ixlalix.Shared.Service;

    using LogManager = NLog.LogManager;

    public class ServerConnectionFactory : IServerConnectionFactory
    {
        /// <summary>
        /// Optional cache. When it is null, _GetConnectionAsync builds a new connection on every
        /// call.
        /// </summary>
        private readonly IAppCache _cache;

        private readonly ICookieService _cookieService;

        private readonly IIxlalixConfigurationService _configurationService;

        private readonly IRequestStateService _requestStateService;

        /// <summary>
        /// Credentials placed on the WebProxy that _GetProxy builds when a proxy is configured.
        /// </summary>
        private readonly ICredentials _proxyCredentialProvider;

        /// <summary>
        /// Every dependency except the cache is required. A null one raises ArgumentException, not
        /// ArgumentNullException, with a protected message string.
        /// </summary>
        public ServerConnectionFactory(
            IAppCache cache,
            ICookieService cookieService,
            IIxlalixConfigurationService configurationService,
            IRequestStateService requestStateService,
            ICredentials proxyCredentialProvider)
        {
            _cache = cache;
            _cookieService = cookieService
                             ?? throw new ArgumentException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.MissingCookieService"));
            _configurationService = configurationService
                                    ?? throw new ArgumentException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.MissingConfigurationService"));
            _requestStateService = requestStateService
                                   ?? throw new ArgumentException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.MissingRequestStateService"));
            _proxyCredentialProvider = proxyCredentialProvider
                                       ?? throw new ArgumentException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.MissingProxyCredentialProvider"));
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Validates the configuration, then delegates. With forceNew, any cached entry for the
        /// current key is dropped first, so the lookup builds a fresh connection.
        /// </summary>
        public async Task<LocationFacade> GetConnectionAsync(ServerConnectionConfiguration config, bool forceNew = false)
        {
            ArgumentNullException.ThrowIfNull(config, IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.ConfigurationNull"));
            var connection = await _GetConnectionAsync(config, forceNew);
            return connection;
        }

        private async Task<LocationFacade> _GetConnectionAsync(ServerConnectionConfiguration config, bool forceNew = false)
        {
            if (_cache == null)
            {
                return await _CreateConnectionAsync(config);
            }

            // The key depends on the request context, so the same configuration can map to
            // different entries for different cookies or users.
            var cacheKey = _GetCacheKey(config);
            var expiration = new TimeSpan(0, 15, 0);
            if (forceNew)
            {
                _cache.Remove(cacheKey);
            }

            // Probes the cache before GetOrAddAsync so that only entries that already existed get
            // logged and liveness-checked. A connection created by this call is not checked.
            var wasCached = await _cache.GetAsync<LocationFacade>(cacheKey) != null;
            var locationFacade = await _cache.GetOrAddAsync(cacheKey, () => _CreateConnectionAsync(config), expiration);
            if (wasCached)
            {
                // Logs the session cookie of the reused engine connection.
                Logger.Debug(@"Reusing cached connection (session cookie = " + ((GenericLocation)locationFacade.Location)?.SessionCookie + @")");
            }

            // A dead cached connection is evicted and rebuilt once. The second _IsAlive result is
            // only logged, so the new connection is returned even if its check fails.
            if (wasCached && !_IsAlive(locationFacade))
            {
                _cache.Remove(cacheKey);
                locationFacade = await _cache.GetOrAddAsync(cacheKey, () => _CreateConnectionAsync(config), expiration);
                Logger.Info(@"Cached connection was no longer alive, a new connection was created");
                _IsAlive(locationFacade);
            }

            return locationFacade;
        }

        /// <summary>
        /// Treats any exception from IsAlive as a dead connection instead of letting it propagate
        /// to the caller.
        /// </summary>
        private static bool _IsAlive(LocationFacade locationFacade)
        {
            try
            {
                var isAlive = locationFacade.IsAlive();
                Logger.Debug($"Cached connection alive: {isAlive}");
                return isAlive;
            }
            catch (Exception e)
            {
                Logger.Debug(e, @"Checking the cached connection failed");
                return false;
            }
        }

        /// <summary>
        /// Example: a config hash of 12345 and cookie value abc give "12345|abc". For HubHeader or
        /// HubAnonymousHeader with user CORP\jdoe the key becomes "12345|abc|CORP\jdoe". Other
        /// types omit the user, so different users with the same config and cookie share one entry.
        /// Reuse also depends on how ServerConnectionConfiguration implements GetHashCode.
        /// </summary>
        private string _GetCacheKey(ServerConnectionConfiguration config)
        {
            ArgumentNullException.ThrowIfNull(config, nameof(config));
            var key = config.GetHashCode().ToString();
            key = key + @"|" + _cookieService.GetIxlalixCookieValue();
            if (config.ConnectionType == ServerConnectionType.HubHeader)
            {
                key = key + @"|" + _requestStateService.RequestState.QlikUserName;
            }

            if (config.ConnectionType == ServerConnectionType.HubAnonymousHeader)
            {
                key = key + @"|" + _requestStateService.RequestState.QlikUserName;
            }

            return key;
        }

        /// <summary>
        /// Removes only the entry whose key is computed from the current cookie and request user.
        /// It matches the connection only when called under the same request context that created
        /// it.
        /// </summary>
        public void CloseConnection(ServerConnectionConfiguration config)
        {
            _cache.Remove(_GetCacheKey(config));
        }

        /// <summary>
        /// Builds the engine location first. The QRS client then reuses the engine's session
        /// cookie. The cloud management client and the proxy REST client are attached last.
        /// </summary>
        private async Task<LocationFacade> _CreateConnectionAsync(ServerConnectionConfiguration config)
        {
            Logger.Debug(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.GettingQlikEngineConnection"));
            if (config == null)
            {
                Logger.Error(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.NoConfiguration"));
                throw new NoServerConfigurationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.NoServerConfigurationProvided"));
            }

            // RpcConnection.Timeout is static, so it applies to every connection in the process.
            // The setting is in seconds: 30 becomes 30000 ms. If any link in the chain is null,
            // 90000 is used. _InitHubLocation later overrides this with 60000.
            RpcConnection.Timeout = _configurationService?.GetProjectConfiguration()?
                                        .CollectorOptionsProperties?.QlikEngineTimeout * 1000 ?? 90000; // the setting is in seconds

            // TrustedWindows and HubWindows share the NTLM hub path. Any unlisted type throws
            // ArgumentException.
            IGenericLocation location = config.ConnectionType switch
            {
                ServerConnectionType.Anonymous => _InitAnonymousLocation(config),
                ServerConnectionType.CurrentWindowsUser => _InitDirectLocation(config, string.Empty, string.Empty),
                ServerConnectionType.TrustedWindows => _InitHubLocation(config),
                ServerConnectionType.HubWindows => _InitHubLocation(config),
                ServerConnectionType.Qcs => _InitQcsLocationAsync(config),
                ServerConnectionType.HubHeader => _InitHubBrowserLocation(config),
                ServerConnectionType.HubAnonymousHeader => _InitStaticHeaderLocation(config),
                _ => throw new ArgumentException($"Unsupported connection type => {config.ConnectionType}")
            };

            // When the location is not a Location, the cast yields null and the logged cookie is
            // empty.
            Logger.LogDebug(
                $"Connection {config.ConnectionType} established, session cookie = {(location as Location)?.SessionCookie}");

            // QcsClient is null for non-cloud configurations. ProxyClient is null for the types
            // _InitRestProxyClient does not handle.
            var locationFacade = new LocationFacade(location)
            {
                QrsClient = _InitQrsClient(config, (location as Location)?.SessionCookie), // Use the session cookie to connect to the same session as the engine
                ServerConnectionConfiguration = config,
                QcsClient = _GetManagementQcsClientAsync(config, string.Empty),
                ProxyClient = _InitRestProxyClient(config),
            };

            return locationFacade;
        }

        /// <summary>
        /// Connects to the engine URL as a personal-edition direct connection, with no certificates
        /// or user identity.
        /// </summary>
        private ILocation _InitAnonymousLocation(ServerConnectionConfiguration config) // ServerConnectionType.Anonymous
        {
            var location = Location.FromUri(new Uri(config.GetEngineUrl()));
            location.AsDirectConnectionToPersonalEdition();

            return location;
        }

        /// <summary>
        /// Certificates are loaded in a separate try, so a failure there gets its own message. With
        /// an empty user, the identity comes from the config's UserId and UserDirectory. Otherwise
        /// the supplied user and directory are used.
        /// </summary>
        private ILocation _InitDirectLocation(ServerConnectionConfiguration config, string user, string userDirectory)
        {
            ILocation location;
            X509Certificate2Collection certificateCollection;
            try
            {
                certificateCollection = _CertificateBuilder(config);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ServerConnectionException(@"Error establishing engine connection (certificate use failed)", e);
            }

            try
            {
                location = Location.FromUri(new Uri(config.GetEngineUrl()));
                if (string.IsNullOrEmpty(user))
                {
                    location.AsDirectConnection(config.UserDirectory, config.UserId, certificateCollection);
                }
                else
                {
                    location.AsDirectConnection(userDirectory, user, certificateCollection);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ServerConnectionException(@"Error establishing engine connection", e);
            }

            // Adds an X-Qlik-Client header to the location's custom user headers.
            location.CustomUserHeaders.Add("X-Qlik-Client", "IXLALIX v.3");
            return location;
        }

        /// <summary>
        /// Without a CertificatePath, certificates come from the certificate store. Otherwise they
        /// are loaded from that directory using the unprotected certificate password.
        /// </summary>
        private X509Certificate2Collection _CertificateBuilder(ServerConnectionConfiguration config) => string.IsNullOrEmpty(config.CertificatePath)
                                                                                                                            ? CertificateManager.LoadCertificateFromStore()
                                                                                                                            : CertificateManager.LoadCertificateFromDirectory(config.CertificatePath, _DecryptPassword(config.CertificatePassword));

        /// <summary>
        /// Sets the static RPC timeout to 60 s, replacing the configured value. HubWindows with a
        /// non-empty UserId authenticates through NTLM as the configured account; every other case
        /// passes null. The empty using block opens a hub and disposes it at once, after a
        /// one-second Thread.Sleep that blocks the calling thread.
        /// </summary>
        private ILocation _InitHubLocation(ServerConnectionConfiguration config) // ServerConnectionType.HubWindows, ServerConnectionType.TrustedWindows
        {
            RpcConnection.Timeout = 60000;
            var location = Location.FromUri(new Uri(config.GetEngineUrl()));
            if (config.ConnectionType == ServerConnectionType.HubWindows && config.UserId.Length > 0)
            {
                location.AsNtlmUserViaProxy(_GetProxyCredential(config));
                Thread.Sleep(1000);
                using (location.Hub())
                {
                }
            }
            else
            {
                location.AsNtlmUserViaProxy(null);
                Thread.Sleep(1000);
                using (location.Hub())
                {
                }
            }

            return location;
        }

        /// <summary>
        /// The request's Qlik user is split into user and directory, then used for a
        /// certificate-based direct connection. Without a request user, INTERNAL\sa_repository is
        /// used.
        /// </summary>
        private ILocation _InitHubBrowserLocation(ServerConnectionConfiguration config) // ServerConnectionType.HubHeader
        {
            var (user, userDirectory) = _GetUserNameAndDirectory(_requestStateService.RequestState?.QlikUserName);
            return _InitDirectLocation(config, user, userDirectory);
        }

        /// <summary>
        /// Host is prefixed with https. ApiKey uses the unprotected key. OAuth fetches a
        /// client-credentials token and passes it as the API key. Any other method throws
        /// AuthenticationException. The emptiness checks run on the unprotected values.
        /// </summary>
        private QcsLocation _InitQcsLocationAsync(ServerConnectionConfiguration config) // ServerConnectionType.Qcs
        {
            var uri = new Uri(@"https://" + config.Host);
            var qcs = QcsLocation.FromUri(uri);
            if (config.QcsAuthMethod == QcsAuthMethod.ApiKey)
            {
                if (string.IsNullOrEmpty(_DecryptPassword(config.ApiKey)))
                {
                    throw new AuthenticationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.MissingApiKey"));
                }

                qcs.AsApiKey(_DecryptPassword(config.ApiKey));
            }
            else if (config.QcsAuthMethod == QcsAuthMethod.OAuth)
            {
                if (string.IsNullOrEmpty(_DecryptPassword(config.QcsClientId)) || string.IsNullOrEmpty(_DecryptPassword(config.QcsClientSecret)))
                {
                    throw new AuthenticationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.ClientIdSecretNotSet"));
                }

                // The token is fetched synchronously at creation with no explicit user.
                // Impersonation happens only when QcsImpersonateUser is set, and then uses the
                // request's user id.
                qcs.AsApiKey(_GetQcsApiKeyAsync(config, string.Empty));
            }
            else
            {
                throw new AuthenticationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.UnsupportedTenantAuthType"));
            }

            // WebSocket traffic uses the same proxy settings as the HTTP clients.
            qcs.WebSocketProxy = _GetProxy();
            return qcs as QcsLocation;
        }

        /// <summary>
        /// The request's Qlik user name is sent through the proxy as a static header whose name
        /// comes from QlikHeaderName.
        /// </summary>
        private ILocation _InitStaticHeaderLocation(ServerConnectionConfiguration config) // ServerConnectionType.HubAnonymousHeader
        {
            var location = Location.FromUri(new Uri(config.GetEngineUrl()));
            var user = _requestStateService.RequestState.QlikUserName;
            location.AsStaticHeaderUserViaProxy(user, config.QlikHeaderName);
            return location;
        }

        /// <summary>
        /// Builds a QRS client with a 240 s timeout and authenticates it according to the
        /// connection type. TrustedWindows, HubWindows and HubAnonymousHeader also issue a GET to
        /// /hdr/jwt after authenticating. Qcs and unknown types return null. Any failure is logged
        /// and rethrown as ServerConnectionException.
        /// </summary>
        private IRestClientGeneric _InitQrsClient(ServerConnectionConfiguration config, string existingSessionCookie)
        {
            var client = new RestClient(config.GetQrsUrl());
            client.Timeout = TimeSpan.FromSeconds(240);
            try
            {
                switch (config.ConnectionType)
                {
                    case ServerConnectionType.TrustedWindows:
                        client.AsNtlmUserViaProxy();
                        client.Get(@"/hdr/jwt");
                        break;

                    case ServerConnectionType.HubWindows:
                        // The engine cookie is expected as name=value. For example,
                        // X-Qlik-Session-hdr=abc123 splits into name and value, which are passed
                        // as value then name. A value containing a further '=' yields more than
                        // two parts and falls back to NTLM credentials.
                        if (existingSessionCookie != null && existingSessionCookie.Split('=').Length == 2)
                        {
                            // We got a session cookie from the engine connection - use it for the RestClient
                            var sessionCookie = existingSessionCookie.Split('=');
                            client.AsExistingSessionViaProxy(sessionCookie[1], sessionCookie[0]);
                        }
                        else
                        {
                            client.AsNtlmUserViaProxy(_GetProxyCredential(config));
                        }

                        client.Get(@"/hdr/jwt");
                        Logger.Debug(@"QRS open cookie value - " + client.GetCookie(@"X-Qlik-Session-hdr")?.Value);
                        break;

                    case ServerConnectionType.HubHeader:
                        var (user, userDirectory) = _GetUserNameAndDirectory(_requestStateService.RequestState?.QlikUserName);
                        // User and directory are URL-path encoded before use. Without a request
                        // user this becomes INTERNAL\sa_repository.
                        client.AsDirectConnection(HttpUtility.UrlPathEncode(userDirectory), HttpUtility.UrlPathEncode(user), config.QrsPort, false, _CertificateBuilder(config));
                        break;

                    case ServerConnectionType.CurrentWindowsUser:
                        client.AsDirectConnection(HttpUtility.UrlPathEncode(config.UserDirectory), HttpUtility.UrlPathEncode(config.UserId), config.QrsPort, false, _CertificateBuilder(config));
                        break;

                    case ServerConnectionType.HubAnonymousHeader:
                        var userInfo = _requestStateService.RequestState.QlikUserName;

                        client.AsStaticHeaderUserViaProxy(userInfo, config.QlikHeaderName);
                        client.Get(@"/hdr/jwt");
                        break;

                    case ServerConnectionType.Anonymous:
                        client.AsAnonymousUserViaProxy(); //// annonymous will need to have auth annonymous
                        break;

                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ServerConnectionException(@"Error establishing QRS connection", e);
            }

            // Only the Qmc security rule context connects as QMC. Every other context connects as
            // hub.
            return config.SecurityRuleContext != SecurityRuleContext.Qmc ? client.ConnectAsHub() : client.ConnectAsQmc();
        }

        /// <summary>
        /// Only HubHeader, CurrentWindowsUser and Qcs get a proxy REST client. Unlike the QRS
        /// client, any failure here is logged and null is returned, so a facade can exist without a
        /// proxy client.
        /// </summary>
        private IRestClientGeneric _InitRestProxyClient(ServerConnectionConfiguration config)
        {
            try
            {
                switch (config.ConnectionType)
                {
                    case ServerConnectionType.Anonymous:
                    case ServerConnectionType.TrustedWindows:
                    case ServerConnectionType.HubWindows:
                    case ServerConnectionType.HubAnonymousHeader:
                        return null;

                    case ServerConnectionType.HubHeader:
                        var (user, userDirectory) = _GetUserNameAndDirectory(_requestStateService.RequestState?.QlikUserName);
                        var hubClient = new RestClient(config.GetEngineUrl());
                        hubClient.Timeout = TimeSpan.FromSeconds(240); ////expand given the have heavier rest connection
                        // Targets EnginePort rather than QrsPort, authenticating with the request
                        // user's identity and certificates.
                        hubClient.AsDirectConnection(HttpUtility.UrlPathEncode(userDirectory), HttpUtility.UrlPathEncode(user), config.EnginePort, false, _CertificateBuilder(config));
                        return hubClient;

                    case ServerConnectionType.CurrentWindowsUser:
                        var personalClient = new RestClient(config.GetEngineUrl());
                        personalClient.Timeout = TimeSpan.FromSeconds(240); ////expand given the have heavier rest connection
                        personalClient.AsDirectConnection(HttpUtility.UrlPathEncode(config.UserDirectory), HttpUtility.UrlPathEncode(config.UserId), config.EnginePort, false, _CertificateBuilder(config));
                        return personalClient;

                    case ServerConnectionType.Qcs:
                        var qcsClient = new RestClientQcs(config.GetQpsUrl());
                        qcsClient.Timeout = TimeSpan.FromSeconds(240);
                        // With OAuth this requests a second token during creation. With ApiKey it
                        // uses the unprotected key.
                        var apiKey = config.QcsAuthMethod == QcsAuthMethod.OAuth ? _GetQcsApiKeyAsync(config, string.Empty) : _DecryptPassword(config.ApiKey);
                        qcsClient.AsApiKey(apiKey);
                        return qcsClient;

                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Builds a QMC-context QRS client as INTERNAL\sa_repository using certificates. Only
        /// CurrentWindowsUser and HubHeader are handled. The NotSupportedException for other types
        /// is caught, so callers get null both for unsupported types and for failures. This client
        /// is not cached.
        /// </summary>
        public IRestClient GetManagementQrsClient(ServerConnectionConfiguration config)
        {
            var restClient = new RestClient(config.GetQrsUrl());
            restClient.Timeout = TimeSpan.FromSeconds(240);
            try
            {
                switch (config.ConnectionType)
                {
                    case ServerConnectionType.CurrentWindowsUser:
                    case ServerConnectionType.HubHeader:
                        ////services, like SSE, needs proxy certificate
                        restClient.AsDirectConnection(HttpUtility.UrlPathEncode(@"INTERNAL"), HttpUtility.UrlPathEncode(@"sa_repository"), config.QrsPort, false, _CertificateBuilder(config));
                        break;

                    default:
                        throw new NotSupportedException($"Connection type {config.ConnectionType} is not supported");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }

            return restClient.ConnectAsQmc();
        }

        /// <summary>
        /// A non-empty userid makes the OAuth token request impersonate that user.
        /// </summary>
        public HttpClient GetManagementQcsClient(ServerConnectionConfiguration config, string userid = "")
        {
            return _GetManagementQcsClientAsync(config, userid);
        }

        private HttpClient _GetManagementQcsClientAsync(ServerConnectionConfiguration config, string userid)
        {
            // Non-cloud configurations get no management client.
            if (config?.IsQcs == false)
            {
                return null;
            }

            // Picks the bearer-token source by auth method. Any other method throws
            // AuthenticationException.
            return config.QcsAuthMethod switch
            {
                QcsAuthMethod.ApiKey => _BuildConnectionWithApiKey(config),
                QcsAuthMethod.OAuth => _BuildConnectionWithOAuthAsync(config, userid),
                _ => throw new AuthenticationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.UnsupportedTenantAuthType"))
            };
        }

        /// <summary>
        /// Returns null unless the type is Qcs. Cookies and automatic redirects are off. The
        /// timeout is HttpClientTimeout from the service configuration, in seconds.
        /// </summary>
        private HttpClient _BuildConnectionWithApiKey(ServerConnectionConfiguration config)
        {
            if (config.ConnectionType != ServerConnectionType.Qcs)
            {
                return null;
            }

            var handler = new HttpClientHandler
            {
                Proxy = _GetProxy(),
                AllowAutoRedirect = false,
                UseCookies = false
            };

            var client = new HttpClient(handler) { BaseAddress = new Uri(@"https://" + config.Host) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(@"Bearer", _DecryptPassword(config.ApiKey));
            client.Timeout = TimeSpan.FromSeconds(_configurationService.GetConfiguration().HttpClientTimeout);
            return client;
        }

        /// <summary>
        /// Same client setup as the API key variant, but the bearer token comes from the OAuth
        /// token endpoint.
        /// </summary>
        private HttpClient _BuildConnectionWithOAuthAsync(ServerConnectionConfiguration config, string userid)
        {
            if (config.ConnectionType != ServerConnectionType.Qcs)
            {
                return null;
            }

            var handler = new HttpClientHandler
            {
                Proxy = _GetProxy(),
                AllowAutoRedirect = false,
                UseCookies = false
            };

            var client = new HttpClient(handler) { BaseAddress = new Uri(@"https://" + config.Host) };
            // The token is fetched once here, so the Authorization header stays fixed for the
            // lifetime of this client.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(@"Bearer", _GetQcsApiKeyAsync(config, userid));
            client.Timeout = TimeSpan.FromSeconds(_configurationService.GetConfiguration().HttpClientTimeout);
            return client;
        }

        /// <summary>
        /// Posts client credentials to /oauth/token on the tenant and blocks on the result. The
        /// access_token string from the response is returned. Any failure, including a non-success
        /// response, is rewrapped as AuthenticationException with a protected prefix plus the inner
        /// message.
        /// </summary>
        private string _GetQcsApiKeyAsync(ServerConnectionConfiguration config, string userid)
        {
            var localClient = new HttpClientHandler() { Proxy = _GetProxy() };
            var httpClient = new HttpClient(localClient) { BaseAddress = new Uri(@"https://" + config.Host) };

            var service = new SharedHttpService(httpClient);

            // this is for request without impersonation
            var originalObject = new
            {
                grant_type = @"client_credentials",
                client_id = _DecryptPassword(config.QcsClientId),
                client_secret = _DecryptPassword(config.QcsClientSecret)
            };

            // Impersonation subject precedence: the explicit userid, then the request's
            // QlikUserIdId, then an empty string.
            var effectiveUserId = !string.IsNullOrEmpty(userid)
                ? userid
                : _requestStateService.RequestState?.QlikUserIdId
                  ?? string.Empty;

            var withImpersonationObject = new
            {
                grant_type = @"client_credentials",
                client_id = _DecryptPassword(config.QcsClientId),
                client_secret = _DecryptPassword(config.QcsClientSecret),
                imp = new
                {
                    sub = effectiveUserId
                }
            };

            BaseResponse<object> response;
            try
            {
                // The impersonation body is sent when QcsImpersonateUser is set or a userid was
                // passed. Otherwise the plain client-credentials body is sent.
                response = service.PostResponse<object>(@"/oauth/token", config.QcsImpersonateUser || !string.IsNullOrEmpty(userid) ? withImpersonationObject : originalObject).Result;

                if (!response.IsSuccessful)
                {
                    // A body such as {"httpCode":401,"error":"invalid_client"} produces the
                    // message "401 invalid_client", which the catch below wraps again.
                    var httpCode = ((JObject)JObject.Parse(response.Data.ToString())).SelectToken(@"httpCode");
                    var message = ((JObject)JObject.Parse(response.Data.ToString())).SelectToken(@"error");
                    throw new AuthenticationException($"{httpCode}{@" "}{message}");
                }

                var jwt = JObject.Parse(response.Data.ToString())["access_token"];

                return jwt.ToString();
            }
            catch (Exception e)
            {
                throw new AuthenticationException(IxlalixExtensions.GetBuildTimeProtectedString("Ixlalix.Service.Connection.ServerConnectionFactory.TenantTokenAuthFailed") + e.Message, e);
            }
        }

        /// <summary>
        /// When UseProxy is set, builds a proxy from ProxyHost and ProxyPort with the injected
        /// credentials, bypassing it for local addresses. Otherwise it returns
        /// HttpClient.DefaultProxy.
        /// </summary>
        private IWebProxy _GetProxy()
        {
            var config = _configurationService.GetConfiguration();
            if (config.UseProxy)
            {
                Logger.Debug($@"Using proxy => {config.ProxyHost}:{config.ProxyPort}");

                return new WebProxy(config.ProxyHost, config.ProxyPort)
                {
                    Credentials = _proxyCredentialProvider,
                    BypassProxyOnLocal = true
                };
            }

            Logger.Debug("Not Using proxy");
            return HttpClient.DefaultProxy;
        }

        /// <summary>
        /// NTLM credential from the configured account and unprotected password, with UserDirectory
        /// as the domain.
        /// </summary>
        private static NetworkCredential _GetProxyCredential(ServerConnectionConfiguration config) => new NetworkCredential(config.UserId, _DecryptPassword(config.Password), config.UserDirectory);

        /// <summary>
        /// Values not marked as protected pass through unchanged, so plain-text configuration
        /// values also work.
        /// </summary>
        private static string _DecryptPassword(string data) => !DataProtection.IsProtected(data) ? data : DataProtection.Unprotect(data);

        /// <summary>
        /// Get user and user directory, if Qlik user is in the format X\Y (like Corporate\Username) then we return user and directory,
        /// otherwise we return it all as user and an empty user directory.
        /// Without a Qlik user, the repository service account is returned.
        /// </summary>
        /// <param name="qlikUserName"></param>
        /// <returns></returns>
        private static (string, string) _GetUserNameAndDirectory(string qlikUserName)
        {
            if (string.IsNullOrEmpty(qlikUserName))
            {
                return new(@"sa_repository", @"INTERNAL");
            }

            var splits = qlikUserName.Split('\\');

            // If we only have one set, the input may be an e-mail, so then return the full value as the user, and assume an empty user directory
            return splits.Length > 1 ? new(splits[1], splits[0]) : new(qlikUserName, string.Empty);
        }
    }
}
