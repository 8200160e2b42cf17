/*
 * Wraps one connection target (an engine Location, a QcsLocation, or another location) with its
 * connection configuration and clients, and answers platform questions about it. QlikPlatform and
 * the Is* checks choose the branch. GetAuthenticatedUser gets the user name from the engine hub,
 * the cloud users endpoint, or a fixed desktop name, then checks that user against license lists
 * fetched page by page. AuthenticatedUser and HasQlikLicense block on that lookup and cache the
 * result in _authenticatedUser. ServerConnectionConfiguration must be set before QlikPlatform,
 * IsQswLocation or the user lookups are used, because they dereference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Qlik.Engine;
using Qlik.Sense.JsonRpc;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Service;

namespace Ixlalix.Shared.Connection;
public class LocationFacade
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly IGenericLocation location;
    private QlikAuthenticatedUser _authenticatedUser = null;
    private IRestClientGeneric _proxyClient;

    public ServerConnectionConfiguration? ServerConnectionConfiguration { get; init; }
    public IRestClientGeneric? QrsClient { get; init; }
    public HttpClient? QcsClient { get; init; }
    /// <summary>
    /// Null unless the wrapped location is an engine Location; QcsLocation is likewise null unless
    /// the location is a QcsLocation.
    /// </summary>
    public Qlik.Engine.Location? Location => location as Location;
    public QcsLocation? QcsLocation => location as QcsLocation;
    public QlikPlatform QlikPlatform
    {
        get
        {
            // The configuration's QSW check comes first; anything that is neither QSW nor a
            // QcsLocation is reported as Desktop.
            if (IsQswLocation()) { return QlikPlatform.Enterprise; }
            else if (IsQcsLocation()) { return QlikPlatform.Cloud; }
            else { return QlikPlatform.Desktop; }
        }
    }
    public IRestClientGeneric ProxyClient
    {
        // Falls back to QrsClient when no separate proxy client was given at construction.
        get => _proxyClient ?? QrsClient!;
        init => _proxyClient = value;
    }

    public LocationFacade(IGenericLocation location)
    {
        this.location = location;
    }

    public void Dispose()
    {
        (Location as Location)?.Dispose();
    }

    public bool IsAlive()
    {        
        // Only an engine Location is probed; every other kind counts as alive.
        return (!IsLocation() || Location!.IsAlive());
    }

    public bool IsLocation()
    {
        return location is Qlik.Engine.Location;
    }

    public bool IsQcsLocation()
    {
        return (location as QcsLocation) != null;
    }

    public bool IsQswLocation()
    {
        return ServerConnectionConfiguration!.IsQsw;
    }

    public string AuthenticatedUser()
    {
        // Blocks on the async lookup and caches the user; a null result leaves the cache empty, so
        // the next call tries again.
        return _authenticatedUser != null ? _authenticatedUser.Name : (_authenticatedUser = GetAuthenticatedUser().Result)?.Name;
    }

    public bool? HasQlikLicense()
    {
        // Null means unknown: the lookup failed or no license list could be read. Desktop users
        // get false.
        return _authenticatedUser != null ? _authenticatedUser.HasQlikLicense : (_authenticatedUser = GetAuthenticatedUser().Result)?.HasQlikLicense;
    }

    private async Task<QlikAuthenticatedUser?> GetAuthenticatedUser()
    {
        QlikAuthenticatedUser? user = new();
        // Desktop is checked before the location kind and needs no server call.
        if (ServerConnectionConfiguration!.IsDesktop)
        {
            user.Name = "Personal/Me";
            user.HasQlikLicense = false;
        }
        else if (IsLocation())
        {
            try
            {
                // Set to 180000 ms, three minutes, before each engine or QRS call.
                RpcConnection.Timeout = 180000;
                user.Name = await Location!.Hub()?.GetAuthenticatedUserAsync();
                user.HasQlikLicense = await HasQlikLicense(user.Name!);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Any failure here returns null, so nothing is cached.
                return null;
            }
        }
        else if (IsQcsLocation())
        {
            SharedHttpService httpService = new SharedHttpService(QcsClient!);
            BaseResponse<dynamic> userResult = await httpService.GetResponse<dynamic>("/api/v1/users/me");
            if (userResult.IsSuccessful)
            {
                QlikSaasIdentity qlikIdentity = new(JObject.Parse(userResult.Data.ToString()));
                // Falls back to the e-mail when the identity has no name.
                user.Name = !string.IsNullOrEmpty(qlikIdentity.Name) ? qlikIdentity.Name : qlikIdentity.Email;
            
                // The subject, not the display name, is matched against the subjects in the
                // license assignments.
                user.HasQlikLicense = await HasQlikLicense(qlikIdentity.Subject);
            }
            else
            {
                // A failed request still yields a user, which gets cached with a null license
                // status.
                user.Name = "Unknown";
            }
        }
        // When no branch matches, a user with null name and license is returned and cached.
        return user;

    }

    private async Task<bool?> HasQlikLicense(string userid)
    {
        List<string> ProfessionalUserIds = new();


        if (IsLocation())
        {
            ProfessionalUserIds = await GetLicensedUseridsQsw();
        }
        else if (IsQcsLocation())
        {
            ProfessionalUserIds = await GetLicensedUseridsQcs();
        }

        // An empty list gives null rather than false; otherwise the id is looked up ignoring case.
        // On QSW the entries read "UserDirectory=...; UserId=...", so the hub user name is
        // compared in that form.
        return ProfessionalUserIds.Count == 0 ? null : ProfessionalUserIds.Contains(userid, StringComparer.OrdinalIgnoreCase);
    }

    private async Task<List<string>> GetLicensedUseridsQcs()
    {
        List<string> result = new();
        try
        {
            SharedHttpService httpService = new(QcsClient!);
            // Starts with a page of 100 assignments; each response's links.next.href replaces
            // path, and a missing link ends the loop.
            string path = $"api/v1/licenses/assignments?&limit=100";


            while (!string.IsNullOrEmpty(path))
            {
                BaseResponse<dynamic> data = await httpService.GetResponse<dynamic>(path);
                if (data.IsSuccessful)
                {
                    JObject jObjectData = JObject.Parse(data.Data.ToString());
                    result.AddRange(jObjectData.SelectTokens("data[*].subject").Select(x => x.Value<string>()));
                    path = jObjectData.SelectToken("links.next.href")?.ToString();
                }
                else
                {
                    // A failed page stops paging but keeps the subjects from earlier pages; an
                    // exception below does the same.
                    _logger.LogError($"Unsuccessful return from path {path}: {data.Message}");
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error fetching license: {ex.Message}");
        }

        return result;
    }

    private async Task<List<string>> GetLicensedUseridsQsw()
    {
        List<string> result = new();
        // The four access-type lists are read one after another into the shared result list.
        await GetLicenses("qrs/license/professionalaccesstype/full");
        await GetLicenses("qrs/license/analyzeraccesstype/full");
        await GetLicenses("qrs/license/loginaccesstype/full");
        await GetLicenses("qrs/license/useraccesstype/full");

        async Task GetLicenses(string path)
        {
            while (path != null)
            {
                try
                {
                    RpcConnection.Timeout = 180000;
                    var response = await QrsClient.GetAsync(path);

                    JArray jarray = JsonConvert.DeserializeObject<JArray>(response);

                    result.AddRange(jarray.Select(x => $"UserDirectory={x.SelectToken("user.userDirectory")}; UserId={x.SelectToken("user.userId")}"));
                    // A null next link ends the loop for this path.
                    path = (string)jarray.SelectToken("links.next.href");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Error getting license status: {ex.Message}");
                    // An error stops only the current path; the remaining access types are still
                    // read.
                    break;
                }
            }

        }

        return result;
    }

    public string? GetEngineVersion()
    {
        if (IsLocation())
        {
            RpcConnection.Timeout = 180000;
            return Location?.Hub()?.EngineVersion()?.ComponentVersion;
        }
        else
        {
            // Any non-engine location reports this fixed text instead of an engine version.
            return "QCS";
        }
    }

    /// <summary>
    /// Cached result of the user lookup; a null member means that value is unknown.
    /// </summary>
    [Obfuscation(Feature = "renaming")]
    private class QlikAuthenticatedUser
    {
        public string? Name { get; set; }
        public bool? HasQlikLicense { get; set; }
    }
}
