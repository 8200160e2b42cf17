/*
 * Supplies network credentials from the application configuration, asking the configuration
 * service on each GetCredential call; when no proxy user id is set it falls back to the default
 * credentials of the current security context.
 */
using System.Net;
using Ixlalix.Shared.Configuration;


namespace Ixlalix.Shared.Service;

public class ProxyCredentialProvider : ICredentials
{
    private readonly IIxlalixConfigurationService _configurationService;

    public ProxyCredentialProvider(IIxlalixConfigurationService configurationService)
    {
        _configurationService = configurationService ?? throw new ArgumentException(nameof(IIxlalixConfigurationService));
    }
    
    /// <summary>
    /// The uri and authType arguments are only used on the fallback path.
    /// </summary>
    public NetworkCredential GetCredential(Uri uri, string authType)
    {
        var configuration = _configurationService.GetConfiguration();
        if (string.IsNullOrEmpty(configuration.ProxyCredentialUserid)) 
            return CredentialCache.DefaultCredentials.GetCredential(uri, authType);
        else 
            return new NetworkCredential(configuration.ProxyCredentialUserid, configuration.ProxyCredentialPassword, configuration.ProxyCredentialDomain);
    }
}
