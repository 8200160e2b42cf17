using System;
using System.Net;
using Ixlalix.License.Persistence;
using Ixlalix.License.Shared.Model.License;
using RestSharp;

namespace Ixlalix.UI.Service;

// LicenseAdminService's helpers: the local licence file, the licence server's REST client and
// requests, the machine check and base64url decoding of offline activation codes.
internal sealed partial class LicenseAdminService
{
    private static IxlalixLicense GetLocalLicense() => LicenseRepository.LoadLicense();

    private static void SetLocalLicense(IxlalixLicense value) => LicenseRepository.SaveLicense(value);

    /// <summary>The licence server client, going through the configured proxy when one is set.</summary>
    private RestClient GetRestClient()
    {
        var configuration = ixlalixConfigurationService.GetConfiguration();
        if (configuration.UseProxy)
        {
            restClient.Proxy = new WebProxy(configuration.ProxyHost, configuration.ProxyPort) { Credentials = proxyCredentialProvider };
        }
        return restClient;
    }

    private static RestRequest BuildRestRequest(string resource, Method method) => new(resource, method, DataFormat.Json);

    /// <summary>True for the activated machine that is this machine.</summary>
    private static bool IsThisMachine(ActivatedMachine machine)
    {
        var identity = new MachineIdentity();
        return string.Equals(machine.Fingerprint, identity.MachineId, StringComparison.OrdinalIgnoreCase)
            || string.Equals(machine.Fingerprint?.TrimEnd('.'), identity.FingerPrint.TrimEnd('.'), StringComparison.OrdinalIgnoreCase);
    }

    private static byte[] DecodeBase64Url(string text)
    {
        string base64 = text.Replace('-', '+').Replace('_', '/');
        return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
    }
}
