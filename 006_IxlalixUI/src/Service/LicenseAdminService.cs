/*
 * Keeps the product's current license in memory and checks it in one of two ways: online licenses
 * against a license server over REST, and offline activation codes by RSA signature and machine
 * fingerprint. GetLicense returns the cached license and, when it has lapsed, starts
 * RefreshLicense in the background. RefreshLicense calls ValidateLicense and stores the result
 * through SetLicense, which updates both the cached field and GetLocalLicense's storage via
 * SetLocalLicense. RemoveLicense frees this machine's slot on the server for Standard and POC
 * licenses before clearing the stored license. The license field is shared by all of these and is
 * filled from GetLocalLicense on first use.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using NLog;
using Ixlalix.License.Shared.Dto.Responses;
using Ixlalix.License.Shared.Model.License;
using Ixlalix.Shared.Dto.Responses;
using RestSharp;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Ixlalix.UI.Service;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.Product;
using System.Security.Cryptography;
using System.Text;

namespace Ixlalix.UI.Service;

internal sealed partial class LicenseAdminService : ILicenseAdminService
{
    private static readonly Logger log = LogManager.GetCurrentClassLogger();
    private readonly IIxlalixConfigurationService ixlalixConfigurationService;
    private readonly ProxyCredentialProvider proxyCredentialProvider;
    /// <summary>
    /// Null until the first method that needs it loads it; after that GetLicense, RefreshLicense
    /// and RemoveLicense reuse it instead of reading local storage again.
    /// </summary>
    private IxlalixLicense license;
    private readonly RestClient restClient;

    // javni kljuc za verifikaciju offline licenci
    private readonly string publicKeyBase64 = ProductInfo.PublicKeyBase64;
    public LicenseAdminService(IIxlalixConfigurationService ixlalixConfigurationService, ProxyCredentialProvider proxyCredentialProvider, IWebHostEnvironment environment)
    {
        this.ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException(StringTable.Product_IxlalixConfigurationServiceIsNull);
        this.proxyCredentialProvider = proxyCredentialProvider ?? throw new ArgumentException(StringTable.Product_ProxyCredentialProviderIsNull);

        // UriKind.RelativeOrAbsolute lets the Uri constructor accept the configured base address
        // whether or not it is absolute.
        restClient = new()
        {
            BaseUrl = new Uri(StringTable.Product_LicenseServerBaseUrl, UriKind.RelativeOrAbsolute),
        };

        this.proxyCredentialProvider = proxyCredentialProvider;
    }

    public IxlalixLicense GetLicense(bool forceRefresh = false)
    {
        // forceRefresh rereads storage and discards in-memory status changes; an empty default
        // license stands in when nothing is stored, so the checks below never see null.
        if (license == null || forceRefresh is true)
        {
            license = GetLocalLicense() ?? new();
        }

        // Both lapsed cases start a refresh that is not awaited, so this call returns the
        // pre-refresh license and the refreshed one only appears on a later call.
        if (license.Status is LicenseStatus.LicenseExpired || (license.Status is LicenseStatus.Valid && license.IsExpired))
        {
            _ = Task.Run(() => RefreshLicense());
            // Only a Valid license whose IsExpired is true is downgraded to Expired and persisted;
            // a LicenseExpired status is left as it is.
            if (license.Status is LicenseStatus.Valid && license.IsExpired)
            {
                license.Status = LicenseStatus.Expired;
                SetLocalLicense(license);
            }
            return license;
        }

        // For example, DaysSinceValidation 31 marks an online license LicenseExpired and 30 does
        // not. The status is only set on the cached object, so the next GetLicense call sees
        // LicenseExpired and starts a background refresh.
        if (license.Offline is false && license.DaysSinceValidation > 30)
        {
            license.Status = LicenseStatus.LicenseExpired;
            return license;
        }

        return license;
    }

    public async Task<IxlalixLicense> ValidateLicense(string licenseKey)
    {
        // Offline codes are never sent to the server; a null key makes the null-conditional yield
        // null rather than true, so it takes the online path.
        if (licenseKey?.StartsWith(IxlalixLicense.OfflineActivationCodePrefix) is true)
        {
            return await ValidateOfflineCertificate(licenseKey);
        }

        RestRequest request = BuildRestRequest(StringTable.LicenseServer_ValidateLicenseEndpoint, Method.POST);
        request.AddQueryParameter("licenseKey", licenseKey);
        request.AddJsonBody(new MachineIdentity(ProductInfo.Version));

        RestClient restClient = GetRestClient();
        IRestResponse<BaseResponse<IxlalixLicense>> validateLicenseResponse = await restClient
            .ExecuteAsync<BaseResponse<IxlalixLicense>>(request).ConfigureAwait(false);

        // Transport failures and server-reported failures both become CantConnect, which
        // RefreshLicense treats as "keep the current license".
        if (validateLicenseResponse.IsSuccessful is false || validateLicenseResponse.Data.IsSuccessful is false)
        {
            IxlalixLicense invalidLicense = new()
            {
                Status = LicenseStatus.CantConnect,
            };

            if (validateLicenseResponse.IsSuccessful is false)
            {
                // Uses the HTTP status description when present, otherwise the exception type and
                // message.
                invalidLicense.StatusModifier = validateLicenseResponse.StatusDescription ?? $"{validateLicenseResponse.ErrorException?.GetType()}: {validateLicenseResponse.ErrorException?.Message}";
            }
            else if (validateLicenseResponse.Data.IsSuccessful is false)
            {
                invalidLicense.StatusModifier = validateLicenseResponse.Data.Message;
            }

            return invalidLicense;
        }

        // Returned as received and neither cached nor saved here; callers decide whether to pass
        // it to SetLicense.
        IxlalixLicense responseLicense = validateLicenseResponse.Data.Data;
        return responseLicense;
    }

    public async Task<bool> RefreshLicense()
    {
        if (license == null)
        {
            license = GetLocalLicense() ?? new();
        }

        // Offline licenses are never revalidated against the server and count as successfully
        // refreshed.
        if (license.Offline is true)
        {
            return true;
        }

        if (license.Key != null)
        {
            var retVal = await ValidateLicense(license.Key);
            // Any answer other than CantConnect, including invalid or expired statuses, replaces
            // the stored license.
            if (retVal.Status != LicenseStatus.CantConnect)
            {
                // For POC licenses, the locally tracked AppLimit and AnalyzedApps overwrite the
                // server's values.
                if (license.IsPOCLicense)
                {
                    retVal.AppLimit = license.AppLimit;
                    retVal.AnalyzedApps = license.AnalyzedApps;
                }
                SetLicense(retVal);
                log.Info($"License status is {retVal.Status}");
                return true;
            }
            else
            {
                log.Error("Can't activate/refresh license due to:" + retVal.StatusModifier);
                return false;
            }
        }

        log.Warn("License is null");
        return false;
    }

    public async Task RemoveLicense()
    {
        if (license == null)
        {
            license = GetLocalLicense() ?? new();
        }

        if (license.Key != null)
        {
            // Only online Standard-tier or POC licenses release a machine on the server; other
            // tiers and offline licenses are only cleared locally.
            if (license.LicenseTier is LicenseTier.Standard || license.IsPOCLicense)
            {
                if (license.Offline is false)
                {
                    List<ActivatedMachine> machines = await GetMachines(license.Key);
                    ActivatedMachine activatedMachine = machines.Find(IsThisMachine);

                    if (activatedMachine != null)
                    {
                        _ = await DeactivateMachine(activatedMachine.Id);
                    }
                }
            }

            // The empty license is stored even when no matching machine was found or deactivation
            // returned false.
            SetLicense(new IxlalixLicense());
        }
    }

    public void SetLicense(IxlalixLicense value)
    {
        license = value;
        SetLocalLicense(value);
    }

    public async Task<List<ActivatedMachine>> GetMachines(string licenseKey)
    {
        RestRequest request = BuildRestRequest(StringTable.LicenseServer_MachineEndpoint, Method.GET);
        request.AddQueryParameter("licenseKey", licenseKey);

        RestClient restClient = GetRestClient();
        IRestResponse<BaseLicenseResponse<List<ActivatedMachine>>> getMachinesResponse = await restClient
            .ExecuteAsync<BaseLicenseResponse<List<ActivatedMachine>>>(request).ConfigureAwait(false);

        return getMachinesResponse.Data.Data;
    }

    public async Task<bool> DeactivateMachine(string machineId)
    {
        RestRequest request = BuildRestRequest(StringTable.LicenseServer_MachineEndpoint, Method.DELETE);
        request.AddQueryParameter("machineId", machineId);

        RestClient restClient = GetRestClient();
        IRestResponse<BaseLicenseResponse<bool>> deactivateMachineResponse = await restClient
            .ExecuteAsync<BaseLicenseResponse<bool>>(request).ConfigureAwait(false);

        // True only when both the HTTP call and the server's own success flag succeed.
        return deactivateMachineResponse.IsSuccessful && deactivateMachineResponse.Data.IsSuccessful;
    }

    public string GetLicenseTierName()
    {
        // Goes through GetLicense, so it can start a background refresh.
        return GetLicense().LicenseTier.ToString();
    }

    // offline verifikacija (digitalni potpis + fingerprint)
    private async Task<IxlalixLicense> ValidateOfflineCertificate(string licenseKey)
    {
        // The expected key shape is prefix, slash, then payload and signature joined by a dot; for
        // example, "P/abc.xyz" yields "P", "abc" and "xyz". ElementAtOrDefault turns missing
        // pieces into null instead of throwing.
        string[] parts = licenseKey.Split('/');
        string? prefix = parts.ElementAtOrDefault(0);
        string? payloadPart = parts.ElementAtOrDefault(1)?.Split('.').ElementAtOrDefault(0);
        string? signaturePart = parts.ElementAtOrDefault(1)?.Split('.').ElementAtOrDefault(1);

        byte[] payloadBytes = DecodeBase64Url(payloadPart);
        byte[] signatureBytes = DecodeBase64Url(signaturePart);

        // A wrong prefix, a missing part or an empty decoded value is rejected with the not-valid
        // message under the CantConnect status.
        if (prefix != IxlalixLicense.OfflineActivationCodePrefix || payloadPart == null || signaturePart == null
            || payloadBytes.Length == 0 || signatureBytes.Length == 0)
        {
            return new IxlalixLicense()
            {
                Status = LicenseStatus.CantConnect,
                StatusModifier = StringTable.LicenseServer_LicenseKeyIsNotValid,
            };
        }

        using RSA rsa = RSA.Create();
        // The public key is stored as Base64 of PEM text, so it is decoded to text before import.
        rsa.ImportFromPem(Encoding.UTF8.GetString(Convert.FromBase64String(publicKeyBase64)).ToCharArray());
        // The signed data is the key text up to the first dot (prefix, slash and encoded payload),
        // not the decoded payload; the check uses SHA-256 with PKCS#1 v1.5 padding.
        bool signatureValid = rsa.VerifyData(Encoding.UTF8.GetBytes(licenseKey.Split('.').ElementAtOrDefault(0)), signatureBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        if (signatureValid is false)
        {
            return new IxlalixLicense()
            {
                Status = LicenseStatus.CantConnect,
                StatusModifier = StringTable.LicenseServer_LicenseKeyIsNotValid,
            };
        }

        string json = Encoding.UTF8.GetString(DecodeBase64Url(payloadPart));
        IxlalixLicense license = JsonConvert.DeserializeObject<IxlalixLicense>(json)!;
        // Fingerprints carrying the machine-id prefix are compared with the uppercased machine ID.
        // Others are compared with the hardware fingerprint, uppercased with trailing dots
        // trimmed. The license side is always uppercased and dot-trimmed.
        string machineFingerprint = license.FingerPrint.StartsWith(StringTable.License_MachineIdFingerPrintPrefix)
            ? new MachineIdentity().MachineId.ToUpper()
            : new MachineIdentity().FingerPrint.TrimEnd('.').ToUpper();
        if (license.FingerPrint.TrimEnd('.').ToUpper() != machineFingerprint)
        {
            return new IxlalixLicense()
            {
                Status = LicenseStatus.CantConnect,
                StatusModifier = StringTable.LicenseServer_LicenseKeyIsNotValidForMachine,
            };
        }

        // A verified license is marked Valid and Offline with LastValidation set to now; it is not
        // saved here.
        license.Status = LicenseStatus.Valid;
        license.Offline = true;
        license.LastValidation = DateTime.Now;
        return license;
    }
}
