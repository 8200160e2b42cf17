/*
 * Queries a hosted analytics REST API through the client held in a LocationFacade, and parses the
 * JSON replies with Newtonsoft.Json. Most list calls follow each reply's links.next.href until it
 * is absent, collecting every page. When the cache constructor is used, spaces, users and the app
 * memory quota are cached per connection for 60 seconds through LazyCache; otherwise each call
 * goes to the server. GetApplist combines these three lookups with one page of the items list to
 * build app entries with space name, owner name and quota. Failures are handled per method: some
 * methods log and return partial data, some throw InvalidOperationException, and the quota lookup
 * returns -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikSaasModel;
using Ixlalix.Shared.Model.User;
using LazyCache;
using NLog;

namespace Ixlalix.Shared.Service
{
    public class QcsService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null when the parameterless constructor is used, which makes GetSpacesAsync, GetUsers
        /// and GetAppMemQuota fetch from the server on every call.
        /// </summary>
        private readonly IAppCache? _cache;

        public QcsService(IAppCache cache)
        {
            _cache = cache;
        }
        
        public QcsService() { }

        /// <summary>
        /// Static and cache-free; returns "OK" when the items request succeeds, otherwise the
        /// response's Message text.
        /// </summary>
        public static async Task<string> ValidateConnectionAsync(LocationFacade locationFacade)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            //sidestep qcs bug with offset (version pre-august 2023) and provide limit so that the request will be rejected with HTTP 400 err. 
            var response = await httpService.GetResponse<object>("api/v1/items?limit=1");

            return response.IsSuccessful ? "OK" : response.Message;
        }

        public async Task<List<string>> GetExtensionList(LocationFacade locationFacade)
        {
            // Fixed names come first and server results are appended after them; duplicates are
            // not removed, and an element lacking the selected field adds a null entry.
            var extensionList = new List<string>() { "qlik-animator", "qlik-date-picker", "qlik-funnel-chart-ext", "qlik-multi-kpi", "qlik-network-chart", "qlik-radar-chart", "qlik-sankey-chart-ext", "qlik-smart-pivot", "qlik-trellis-container", "qlik-variable-input", "qlik-variance-waterfall", "qlik-word-cloud", "sn-grid-chart", "sn-org-chart", "sn-pivot-table", "sn-shape", "sn-text", "sn-video-player", "sn-layout-container" };

            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var path = "api/v1/extensions";

            // Each page's links.next.href becomes the next path and the loop ends when that link
            // is absent; a failed request is logged and stops only this listing, keeping what was
            // already added.
            while (path is not null)
            {
                var response = await httpService.GetResponse<object>(path);

                if (response.IsSuccessful)
                {
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                    extensionList.AddRange(jObject["data"]!.Select(x => (string?)x.SelectToken("loadpath"))!);

                    path = (string?)jObject["links"]?["next"]?["href"];
                }
                else
                {
                    _logger.LogError($"Unsuccessful return from path {path}: {response.Message}");

                    break;
                }
            }

            // Themes use the same paging but contribute each theme's name instead of a loadpath.
            path = "api/v1/themes";

            while (path is not null)
            {
                var response = await httpService.GetResponse<object>(path);

                if (response.IsSuccessful)
                {
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                    extensionList.AddRange(jObject["data"]!.Select(x => (string?)x.SelectToken("name"))!);

                    path = (string?)jObject["links"]?["next"]?["href"];
                }
                else
                {
                    _logger.LogError($"Unsuccessful return from path {path}: {response.Message}");

                    break;
                }
            }

            // A single request without paging for the built-in theme set, whose "default" array
            // contributes each element's id; a failure is only logged.
            path = "resources/assets/external/sense-themes-default/default-themes.json";

            var r = await httpService.GetResponse<object>(path);

            if (r.IsSuccessful)
            {
                var jObject = Newtonsoft.Json.Linq.JObject.Parse(r.Data!.ToString()!);

                extensionList.AddRange(jObject.SelectToken("default")!.Select(x => (string?)x.SelectToken("id"))!);
            }
            else
            {
                _logger.LogError($"Unsuccessful return from path {path}: {r.Message}");
            }
            
            // ToList hands back a new list copy.
            return extensionList.ToList();
        }

        /// <summary>
        /// appid takes precedence over spaceName; nextPage is the cursor from a previous result's
        /// NextPage, and each call fetches only one page of up to 100 items.
        /// </summary>
        public async Task<AppIdentifiersPage> GetApplist(LocationFacade locationFacade, string? appid = null, string? nextPage = null, string? spaceName = null)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var page = new AppIdentifiersPage();

            // Called outside the try block, so an InvalidOperationException from a failed spaces
            // request reaches the caller instead of being logged.
            var spaces = await GetSpacesAsync(locationFacade);

            // EscapeDataString turns "+name" into "%2Bname", so the plus sign is not read as a
            // space in the query string.
            var path = $"api/v1/items?noActions=true&resourceType=app&limit=100&sort={Uri.EscapeDataString("+name")}";

            if (appid is not null)
            {
                path += $"&resourceId={appid}";
            }
            else if (spaceName is not null)
            {
                // For example, "Shared" becomes "&spaceType=shared", while "Finance" is matched
                // case-insensitively against space names and, if its Id is "abc", adds
                // "&spaceId=abc".
                spaceName = spaceName.ToLower();

                if (new[] { "shared", "managed", "personal", "data" }.Contains(spaceName))
                {
                    path += $"&spaceType={spaceName}";
                }
                else
                {
                    var spaceId = spaces.Find(x => string.Equals(x.Name, spaceName, StringComparison.OrdinalIgnoreCase))?.Id;

                    if (spaceId is not null)
                    {
                        path += $"&spaceId={spaceId}";
                    }
                    else
                    {
                        // An unknown space name yields an empty page without querying users, quota
                        // or items.
                        return new AppIdentifiersPage(); //return empty applist
                    }
                }
            }

            if (nextPage is not null)
            {
                path = $"{path}&next={nextPage}";
            }

            try
            {
                // Users and quota are loaded before the items request; with a cache they come from
                // memory for 60 seconds after the first fetch.
                var users = await GetUsers(locationFacade);

                var memQuota = await GetAppMemQuota(locationFacade);

                var response = await httpService.GetResponse<object>(path);

                if (response.IsSuccessful)
                {
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                    // Drops every item whose resourceSubType lookup returns a token, so only items
                    // without that field become entries.
                    var applist = jObject["data"]!.Where(x => x["resourceSubType"] == null);

                    // ToList runs the whole projection before AddRange, so a missing required
                    // field (for example resourceSize.appMemory cast to long) throws into the
                    // catch and adds no entries from this page. Published is true whenever
                    // publishTime is non-empty. SpaceOrStream and Owner are null when the id
                    // matches no fetched space or user. MemoryQuota is the same for every entry
                    // and is -1 when unknown.
                    page.AppIdentifiers.AddRange(applist.Select(x => new AppIdentifierEntry
                    {
                        AppId = (string)x["resourceAttributes"]!["id"]!,
                        AppName = (string)x["name"]!,
                        Description = (string?)x["description"], //items api doesnt support includes (item.description) so data is not presently populated
                        LastReloadTime = (string?)x["resourceAttributes"]!["lastReloadTime"],
                        PublishTime = (string?)x["resourceAttributes"]!["publishTime"],
                        Published = !string.IsNullOrEmpty((string?)x["resourceAttributes"]!["publishTime"]),
                        Title = (string)x["name"]!,
                        SpaceOrStream = spaces.Find(s => s.Id == (string?)x["spaceId"])?.Name, //both spaceName and spaceType are depreciated
                        QlikServer = locationFacade.ServerConnectionConfiguration.Host,
                        Thumbnail = (string?)x["resourceAttributes"]!["thumbnail"],
                        Tags = x.SelectToken("meta.tags")?.Select(a => a.Value<string>("name"))?.ToArray() ?? Array.Empty<string>(),
                        Owner = users.Find(s => s.Id == (string?)x["ownerId"])?.Name,
                        StaticByteSize = (long)x["resourceSize"]!["appMemory"]!,
                        MemoryQuota = memQuota
                    }).ToList());

                    // A next link such as ".../items?limit=100&next=XYZ" gives NextPage "XYZ",
                    // which the caller passes back as nextPage; new Uri needs an absolute href,
                    // otherwise it throws into the catch.
                    path = (string?)jObject["links"]?["next"]?["href"];

                    if (!string.IsNullOrEmpty(path))
                    {
                        page.NextPage = HttpUtility.ParseQueryString(new Uri(path).Query).Get("next");
                    }
                }
                else
                {
                    _logger.LogError($"Unsuccessful return from path {path}: {response.Message}");

                    //expect that response.Message is sufficient for user
                }
            }
            catch (Exception ex)
            {
                // Any request or parse exception is logged and the page built so far is returned,
                // which may be empty.
                _logger.LogError(ex, ex.Message);
            }

            return page;
        }
        
        public async Task<List<SpaceOrStream>> GetSpacesAsync(LocationFacade locationFacade)
        {
            if (_cache != null)
            {
                // The key includes the connection Id and the entry expires 60 seconds after it is
                // added; LazyCache runs the factory once for concurrent callers of the same key.
                return await _cache.GetOrAddAsync(SpacesCacheKey(locationFacade), async () => await GetSpacesAsyncInternal(locationFacade), DateTimeOffset.Now.AddSeconds(60));
            }
            else
            {
                return await GetSpacesAsyncInternal(locationFacade);
            }
        }

        /// <summary>
        /// Any failed page throws InvalidOperationException, so a partial space list is never
        /// returned or cached.
        /// </summary>
        private async Task<List<SpaceOrStream>> GetSpacesAsyncInternal(LocationFacade locationFacade)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var spaceOrStreamList = new List<SpaceOrStream>();

            var path = "api/v1/spaces?noActions=true&limit=100";

            var callCount = 0;

            while (path is not null)
            {
                var response = await httpService.GetResponse<object>(path);

                if (!response.IsSuccessful)
                {
                    throw new InvalidOperationException($"Unsuccessful return from path {path}: {response.Message}");
                }
                
                // Counted only after success, because a failure throws first.
                callCount++;

                var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                spaceOrStreamList.AddRange(jObject["data"]!.Select(x => new SpaceOrStream { Id = (string?)x["id"], Name = (string?)x["name"] }).ToList());

                path = (string?)jObject["links"]?["next"]?["href"];
            }

            _logger.LogDebug($"api/spaces calls required for Applist: {callCount}");
            
            return spaceOrStreamList;
        }
        
        public async Task<List<QlikSaasIdentity>> GetUsers(LocationFacade locationFacade)
        {
            if (_cache != null)
            {
                // Same caching scheme as spaces, keyed by the users prefix and connection Id.
                return await _cache.GetOrAddAsync(UsersCacheKey(locationFacade), async () => await GetUsersAsync(locationFacade), DateTimeOffset.Now.AddSeconds(60));
            }
            else
            {
                return await GetUsersAsync(locationFacade);
            }
        }

        /// <summary>
        /// A failed page is logged and ends the loop, so the returned users, which GetUsers also
        /// caches, can be incomplete.
        /// </summary>
        private async Task<List<QlikSaasIdentity>> GetUsersAsync(LocationFacade locationFacade)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var userList = new List<QlikSaasIdentity>();

            var path = "api/v1/users?noActions=true&limit=100";

            var callCount = 0;

            while (path is not null)
            {
                var response = await httpService.GetResponse<object>(path);

                // Incremented before the success check, so the debug count includes a failed
                // request.
                callCount++;

                if (response.IsSuccessful)
                {
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                    userList.AddRange(jObject["data"]!.Select(x => new QlikSaasIdentity(x)).ToList());

                    path = (string?)jObject["links"]?["next"]?["href"];
                }
                else
                {
                    _logger.LogError($"Unsuccessful return from path {path}: {response.Message}");

                    break;
                }
            }

            _logger.LogDebug($"api/users calls required for Applist: {callCount}");
            
            return userList;
        }

        public async Task<long> GetAppMemQuota(LocationFacade locationFacade)
        {
            if (_cache != null)
            {
                // The -1 fallback from GetAppMemQuotaAsync is an ordinary return value, so with a
                // cache it is kept for the full 60 seconds.
                return await _cache.GetOrAddAsync(MemQuotaCacheKey(locationFacade), async () => await GetAppMemQuotaAsync(locationFacade), DateTimeOffset.Now.AddSeconds(60));
            }
            else
            {
                return await GetAppMemQuotaAsync(locationFacade);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the request fails; each data element is
        /// deserialized into ScriptLogMeta and its Log is set from links.log.
        /// </summary>
        public async Task<IEnumerable<ScriptLogMeta>> GetReloadScriptLogs(LocationFacade locationFacade, string appId)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var path = $"/api/v1/apps/{appId}/reloads/logs";

            var response = await httpService.GetResponse<object>(path);

            if (!response.IsSuccessful)
            {
                throw new InvalidOperationException($"Unsuccessful return from path {path}: {response.Message}");
            }

            var log = new List<ScriptLogMeta>();
            
            try
            {
                var jObject = Newtonsoft.Json.Linq.JObject.Parse(response.Data!.ToString()!);

                foreach (var token in jObject["data"]!)
                {
                    var x = token.ToObject<ScriptLogMeta>()!;
                    x.Log = ((string?)token.SelectToken("links.log"))!.ToString(); //the actual path, with query params needed for content
                    log.Add(x);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return log;
        }

        public async Task<ScriptLogContent> GetReloadScriptLogContent(LocationFacade locationFacade, string appId)
        {
            try
            {
                // Only the first entry of the returned list is fetched; an empty list yields an
                // Error result rather than an exception.
                var log = await GetReloadScriptLogs(locationFacade, appId);

                if (!log.Any())
                {
                    return new ScriptLogContent { Error = "No reload logs available" };
                }

                var httpService = new SharedHttpService(locationFacade.QcsClient);

                var response = await httpService.GetHttpResponse(log.First().Log);

                var content = await response.Content.ReadAsStringAsync();

                return new ScriptLogContent { Content = content };
            }
            catch (InvalidOperationException ex)
            {
                // The exception text from GetReloadScriptLogs ends with the response's Message, so
                // a Message ending in "Forbidden" becomes an Error result; other
                // InvalidOperationExceptions are rethrown.
                if (ex.Message.EndsWith("Forbidden"))
                {
                    return new ScriptLogContent { Content = string.Empty, Error = "Forbidden" };
                }

                throw;
            }
        }

        /// <summary>
        /// Returns -1 for a failed request, a parse error, or a reply with no data entries;
        /// otherwise it returns the first entry's Quota.
        /// </summary>
        private async Task<long> GetAppMemQuotaAsync(LocationFacade locationFacade)
        {
            var httpService = new SharedHttpService(locationFacade.QcsClient);

            var response = await httpService.GetResponse<object>("api/v1/quotas/app_mem_size");

            if (!response.IsSuccessful)
            {
                return -1;
            }

            try
            {
                var data = JsonConvert.DeserializeObject<QlikSaaSQuotas>(response.Data!.ToString()!)!.Data;

                return data?.FirstOrDefault()?.Attributes.Quota ?? -1; //hard limit
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);

                return -1;
            }
        }

        /// <summary>
        /// Keys include the connection configuration Id, so separate connections never share cached
        /// users, spaces or quota, and the three prefixes keep those kinds apart.
        /// </summary>
        private string UsersCacheKey(LocationFacade locationFacade) => $"QlikSaasUsers_{locationFacade.ServerConnectionConfiguration.Id}";
        
        private string SpacesCacheKey(LocationFacade locationFacade) => $"QlikSaasSpaces_{locationFacade.ServerConnectionConfiguration.Id}";

        private string MemQuotaCacheKey(LocationFacade locationFacade) =>$"QlikSaasMemQuota_{locationFacade.ServerConnectionConfiguration.Id}";
    }
}
