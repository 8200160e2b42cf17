/*
 * Configures an HttpClientHandler once, at construction, from the current configuration. Cookies
 * are turned off, and the handler uses either an explicit proxy with the provider's credentials or
 * the system default proxy with default credentials. Settings are read only here, so later
 * configuration changes do not affect a handler that already exists.
 */
using Microsoft.Extensions.Logging;
using System.Net;

namespace Ixlalix.Shared.Service;

public class SharedHttpClientHandler : HttpClientHandler
{
    private ILogger<SharedHttpClientHandler> _logger;
    private readonly IIxlalixConfigurationService _configurationService;
    private ProxyCredentialProvider _proxyCredentialProvider;

    public SharedHttpClientHandler(ILogger<SharedHttpClientHandler> logger, IIxlalixConfigurationService configurationService, ProxyCredentialProvider proxyCredentialProvider)
    {
        // Null arguments throw ArgumentException, not ArgumentNullException, with the type name as
        // the message.
        _logger = logger ?? throw new ArgumentException("ILogger");
        _configurationService = configurationService ?? throw new ArgumentException("IIxlalixConfigurationService");
        _proxyCredentialProvider = proxyCredentialProvider ?? throw new ArgumentException("ProxyCredentialProvider");

        // The handler neither stores nor sends cookies from a container, so any cookie must be set
        // as a header by the caller.
        this.UseCookies = false;

        var configuration = _configurationService.GetConfiguration();

        if (configuration.UseProxy)
        {
            var webProxy = new WebProxy(configuration.ProxyHost, configuration.ProxyPort)
            {
                Credentials = _proxyCredentialProvider
            };
            // Local addresses are reached directly instead of through the proxy.
            webProxy.BypassProxyOnLocal = true;

            this.Proxy = webProxy;

            _logger.LogDebug($"IxlalixApiHttpClientHandler is using explicit proxy {configuration.ProxyHost}:{configuration.ProxyPort}");
        }
        else
        {
            //Hook up the .NET defaults, even though they're the same as ours,
            //so we can report on their use in our log:
            this.Proxy = HttpClient.DefaultProxy;
            // The current user's credentials are offered when a proxy or server asks for
            // authentication.
            this.UseDefaultCredentials = true;

            _logger.LogDebug("IxlalixApiHttpClientHandler is using user default proxy settings");
        }
    }
}
