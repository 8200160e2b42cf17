/*
 * Administrative front-end service: it forwards collector, connection and status operations to the
 * backend API through the shared HTTP service, reads local log files, and issues one-time nonces.
 * The app cache is shared state: it holds nonces for five minutes, per-cookie connection users for
 * one hour, and a connection list entry that is evicted after updates. Most remote calls catch and
 * log failures and return null, empty or default results, while a few let exceptions propagate.
 * Nonces are single use: every check or pop removes the entry, whatever the outcome.
 */
using System.Security.Cryptography;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Ixlalix.License.Shared.Model.License;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;
using RestSharp;
using RestSharp.Authenticators;

using LazyCache;

namespace Ixlalix.UI.Service;

internal sealed partial class AdminService : IAdminService
{
    private readonly IHttpService _httpService;
    private readonly ILogger _logger;
    private readonly LazyCache.IAppCache _cache;
    private readonly IUiRepository _uiRepository;
    private readonly IIxlalixConfigurationService _ixlalixConfigurationService;

    public AdminService(IHttpService httpService, ILogger<AdminService> logger, LazyCache.IAppCache cache, IUiRepository uiRepository, IIxlalixConfigurationService ixlalixConfigurationService)
    {
        // A null dependency throws ArgumentException whose message is the parameter name.
        _httpService = httpService ?? throw new ArgumentException(nameof(httpService));
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _cache = cache ?? throw new ArgumentException(nameof(cache));
        _uiRepository = uiRepository ?? throw new ArgumentException(nameof(uiRepository));
        _ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException(nameof(ixlalixConfigurationService));
    }


    public async Task DeleteCollector(string id)
    {
        // The remote delete runs first, so if it throws, the local flags for the collector are
        // kept.
        await _httpService.Delete("collectors/" + Uri.EscapeDataString(id));
        _uiRepository.DeleteFlags(id);
    }


    public async Task EvictCollector(string id)
    {
        await _httpService.Delete("collectors/" + Uri.EscapeDataString(id) + "/evict");
    }

    public async Task<bool> LoadModel(string collectorId)
    {
        // Posts an empty JSON object and reports the response's success flag instead of reading a
        // body.
        var response = await _httpService.PostResponse<object>("collectors/" + Uri.EscapeDataString(collectorId) + "/load", new object());
        return response.IsSuccessful;
    }


    public async Task<IEnumerable<ServiceStatusData>> GetServiceStatusAsync()
    {
        var result = new List<ServiceStatusData>();
        // The UI entry is added before the remote call, so the list has at least one element even
        // when the backend status request fails.
        result.Add(new ServiceStatusData("UI service"));
        try
        {
            result.Add(await _httpService.Get<ServiceStatusData>("status"));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, Util.GetExceptionMessages(ex));
        }

        return result;
    }

    public async Task<ServerConnectionConfiguration> GetConnectionConfiguration(string connectionId)
    {
        try
        {
            // A failed list request already yields an empty list, so an unknown id or a failed
            // request both come back as null from Find.
            var allConfigs = await GetServerConnectionList();
            var result = allConfigs.Find(x => x.Id == connectionId);
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return null;
        }
    }


    public async Task<List<ServerConnectionConfiguration>> GetServerConnectionList(IxlalixUser user = null)
    {
        try
        {
            var result = await _httpService.Get<List<ServerConnectionConfiguration>>("connections");

            // Filtering applies only when a user is given and authentication is active; otherwise
            // every connection is returned.
            if (user != null && IxlalixAuthenticationActive)
            {
                result = result.Where(x => user.IsOneOf(x.AuthGroups, true)).ToList();
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return new List<ServerConnectionConfiguration>();
        }
    }

    public async Task<int> GetServerConnectionCount()
    {
        var list = await GetServerConnectionList();
        return list.Count;
    }

    public async Task<TestConnectionResponseDto?> TestServerConnectionConfigAsync(
        ServerConnectionConfiguration config)
    {
        TestConnectionResponseDto? result = null;
        try
        {
            result = await _httpService.Post<ServerConnectionConfiguration, TestConnectionResponseDto>("connections/test/", config);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return result;
    }

    public async Task<ServerConnectionConfiguration?> UpdateServerConnectionConfigAsync(
        ServerConnectionConfiguration config)
    {
        ServerConnectionConfiguration? result = null;
        try
        {
            result = await _httpService.Put<ServerConnectionConfiguration>("connections", config);
            // The cache entry is cleared only after the Put returns; if it throws, the cache stays
            // and the result is null.
            _cache.Remove("configuredConnections");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return result;
    }


    public async Task DeleteConnection(string connectionId)
    {
        try
        {
            await _httpService.Delete("connections/" + connectionId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }
    }

    public async Task<string> GetErrorLogForService()
    {
        return await UnzipFile("error");
    }

    public async Task<string> GetErrorLogForUI()
    {
        return await UnzipFile("uierror");
    }

    /// <summary>
    /// For type "error" this reads error.log and then error.log.gz from the configured log folder.
    /// Both go through the same ref string, so the result is what Util.UnzipFile leaves after the
    /// second file. Missing files are skipped, and an empty string comes back if neither exists.
    /// </summary>
    private async Task<string> UnzipFile(string type)
    {
        var result = string.Empty;
        var config = _ixlalixConfigurationService.GetConfiguration();
        var logFolder = config.LogFolder;
        var zippedFilePath = Path.Combine(logFolder, $"{type}.log.gz");
        var logFilePath = Path.Combine(logFolder, $"{type}.log");
        try
        {
            if (File.Exists(logFilePath))
            {
                Util.UnzipFile(logFilePath, ref result);
            }

            if (File.Exists(zippedFilePath))
            {
                Util.UnzipFile(zippedFilePath, ref result);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return result;
    }

    public async Task<string> ImportCollection(IBrowserFile infile)
    {
        try
        {
            // Builds its own REST client with an internally generated JWT instead of using the
            // injected HTTP service.
            var restClient = new RestClient(Ixlalix.Shared.Persistence.ConfigurationRepository.GetConfiguration().ApiBaseAddress + "/api/v1/");
            restClient.Authenticator = new JwtAuthenticator(Ixlalix.Shared.Protection.ApiProtection.GenerateInternalToken());
            var fileArray = new Byte[infile.Size];
            int bytesRead;
            int currentFileLocation = 0, remainingBytes = (int)infile.Size;
            // The read limit equals the file's own size, so the browser stream accepts exactly
            // this file.
            using var stream = infile.OpenReadStream(infile.Size);
            // ReadAsync may return fewer bytes than asked, so the loop advances the offset until
            // it returns 0. That happens once remainingBytes reaches 0 and the count passed is
            // zero.
            while ((bytesRead = await stream.ReadAsync(fileArray, currentFileLocation, remainingBytes)) != 0)
            {
                currentFileLocation = currentFileLocation + bytesRead;
                remainingBytes = remainingBytes - bytesRead;
            }

            var restRequest = new RestRequest(@"collectors/import", Method.POST);
            // The whole file is sent as one base64 string in the JSON body.
            restRequest.AddJsonBody(Convert.ToBase64String(fileArray));
            var response = await restClient.ExecuteAsync(restRequest);
            var result = Util.UnQuote(response.Content);
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            // Failures are returned as a message string rather than thrown, so callers get text in
            // both cases.
            return $"There is a problem with file upload:{ex.Message}";
        }
    }

    public async Task<bool> ValidateConnection(string connectionId)
    {
        // No try/catch here, unlike the other connection calls, so HTTP or deserialization errors
        // reach the caller.
        var response = await _httpService.Get<ValidateConnectionResponseDto>("connections/" + connectionId + "/validate");
        return response.IsValid;
    }

    public async Task<IEnumerable<SpaceOrStream>> GetStreamsOrSpaces(string connectionId)
    {
        try
        {
            var result = await _httpService.Get<IEnumerable<SpaceOrStream>>("connections/" + connectionId);
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return new List<SpaceOrStream>();
        }

    }

    public string GetNonce()
    {
        // GetInt32 yields 0 to 999,999,999, and "D9" pads to nine digits, e.g. 42 becomes
        // "000000042".
        var nonce = RandomNumberGenerator.GetInt32(1_000_000_000).ToString("D9");
        nonce = nonce.Substring(nonce.Length - 9);
        // The cached value is the nonce itself, so CheckNonce only needs the entry to be non-null;
        // it expires five minutes after creation.
        _cache.Add(nonceKey(nonce), nonce, DateTimeOffset.Now.AddMinutes(5));
        return nonce;
    }

    public string GetNonce(string userCookie)
    {
        if (string.IsNullOrEmpty(userCookie))
        {
            throw new ArgumentException("Nonce can not be generated without cookie.");
        }

        var nonce = RandomNumberGenerator.GetInt32(1_000_000_000).ToString("D9");
        nonce = nonce.Substring(nonce.Length - 9);
        // Here the cookie is stored under the nonce key, binding the nonce to that caller.
        _cache.Add(nonceKey(nonce), userCookie, DateTimeOffset.Now.AddMinutes(5));
        return nonce;
    }

    public bool CheckNonce(string nonce)
    {
        if (string.IsNullOrEmpty(nonce))
        {
            return false;
        }

        var result = _cache.Get<string>(nonceKey(nonce));
        // The entry is removed even when the lookup found nothing, so a nonce can pass at most one
        // check.
        _cache.Remove(nonceKey(nonce));
        return result != null;
    }

    public bool CheckNonce(string nonce, string userCookie)
    {
        if (string.IsNullOrEmpty(nonce) || string.IsNullOrEmpty(userCookie))
        {
            return false;
        }

        var result = _cache.Get<string>(nonceKey(nonce));
        _cache.Remove(nonceKey(nonce));
        // Passes only when the nonce was issued for exactly this cookie; a nonce from the
        // parameterless overload stores itself, so it fails here unless the cookie equals the
        // nonce.
        return result != null && result == userCookie;
    }

    /// <summary>
    /// Consumes the nonce and returns what was stored: the bound cookie, or the nonce itself for
    /// the unbound overload, or null if it has expired or was unknown.
    /// </summary>
    public string? PopNonce(string nonce)
    {
        if (string.IsNullOrEmpty(nonce))
        {
            return null;
        }

        var result = _cache.Get<string>(nonceKey(nonce));
        _cache.Remove(nonceKey(nonce));
        return result;
    }

    /// <summary>
    /// Each field is read from a separately constructed MachineIdentity.
    /// </summary>
    public async Task<string> GetSupportInfo()
        => "Ixlalix Version: " + ProductInfo.Version + "     Machine Name: " + new MachineIdentity().Name + "     Domain Name:" +
           new MachineIdentity().DomainName + "     Platform: " + new MachineIdentity().Platform;

    public async Task<CollectionsStatusData> GetCollectionsStatus()
    {
        var result = await _httpService.Get<CollectionsStatusData>("collectors/status");
        return result;
    }

    /// <summary>
    /// Read from configuration on every access, so a configuration change takes effect immediately.
    /// </summary>
    public bool IxlalixAuthenticationActive => _ixlalixConfigurationService.GetConfiguration().AuthenticationActive;

    public ProjectConfiguration GetProjectConfiguration()
    {
        return _ixlalixConfigurationService.GetProjectConfiguration();
    }

    public void SetProjectConfiguration(ProjectConfiguration projectConfiguration)
        => _ixlalixConfigurationService.SetProjectConfiguration(projectConfiguration);


    public void AddConnectionUser(string cookie, string connectionId, QlikUser user)
    {
        // The cached user expires one hour after being added, keyed by both cookie and connection.
        var expirationTime = new TimeSpan(1, 0, 0);
        _cache.Add(connectionUserKey(cookie, connectionId), user, expirationTime);
    }

    public QlikUser? FindConnectionUser(string cookie, string connectionId)
    {
        return _cache.Get<QlikUser?>(connectionUserKey(cookie, connectionId));
    }

    public async Task RemoveConnectionUser(string cookie, string connectionId)
    {
        // The local entry is cleared before the backend logout call, so it is gone even if that
        // call fails.
        _cache.Remove(connectionUserKey(cookie, connectionId));
        var endSessionUrl = $"connections/{connectionId}/logout";
        await _httpService.GetHttpResponse(endSessionUrl);
    }
}
