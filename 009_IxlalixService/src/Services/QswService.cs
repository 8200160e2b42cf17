/*
 * Reads data from a Qlik Sense repository through its qrs REST paths: reload script logs and their
 * text, extension and data connection names, app bookmarks, streams, paged app lists and the
 * engine nodes the load balancer accepts for an app. Table-style queries post a JSON list of
 * columns and read back a "columns" array plus "rows" arrays, and several loops follow each
 * response's "links[0].href" until it is absent. GetApplist picks among a stream query, an
 * engine-rule scan over every stream plus private apps, and a plain filter, while AddLimit and
 * BuildNextPageValue turn a page number into a limit clause and a next-page token.
 * GetResponseText, or an inline copy of its checks, turns failed statuses and HTML login pages
 * into AuthenticationException or QlikApiException. Most requests first set the shared static
 * RpcConnection.Timeout.
 */
using LazyCache;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using Polly.Retry;
using Qlik.Sense.JsonRpc;
using Qlik.Sense.RestClient;
using Ixlalix.Service.Connection;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QrsModel;
using System.Diagnostics;
using System.Net;
using System.Security.Authentication;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Ixlalix.Service.Services
{
  public partial class QswService : IQswService
  {
    /// <summary>
    /// One NLog logger shared by every static and instance member; failures are logged here before
    /// being rethrown or swallowed.
    /// </summary>
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Collects every reload script log row for one app across all result pages. FormatId runs
    /// before the try, so a non-GUID appId surfaces as ArgumentException, while any failure inside
    /// the loop, including authentication errors, is logged and replaced by a QlikApiException with
    /// a fixed message.
    /// </summary>
    public static async Task<IEnumerable<ScriptLogMeta>> GetReloadScriptLogs(LocationFacade locationFacade, string appId)
    {
      List<ScriptLogMeta> result = new();

      var path = "qrs/app/reloadtask/full?filter=appId eq " + FormatId(appId);

      string[] columnNames = new string[]
      {
        "id",
        "appId",
        "fileReferenceId",
        "log",
        "logStartTime",
        "logStopTime",
        "reloadId"
      };

      // The column body is built once and reused for every page request.
      var body = PrepareJsonParam(columnNames);
      while (path != null)
      {
        try
        {
          RpcConnection.Timeout = 180000;
          var response = await locationFacade.QrsClient.ConnectAsQmc().PostHttpAsync(path, body);
          var responseString = await GetResponseText(response);
          var logRows = JsonConvert.DeserializeObject<JObject>(responseString);
          // Column positions come from this response's own "columns" array, so rows are read by
          // column name rather than by the order of columnNames.
          var columnLookup = BuildColumnLookup(logRows);
          result.AddRange(logRows["rows"].Select(row => ParseReloadScriptLogRow(row, columnLookup)));

          // A response without links yields null here, which ends the loop.
          path = (string)logRows.SelectToken("links[0].href");
        }
        catch (Exception e)
        {
          var errorMessage = "Could not get reload script logs";
          logger.Error(e, errorMessage);
          throw new QlikApiException(errorMessage);
        }
      }

      return result;
    }

    /// <summary>
    /// Fetches the text of the first log entry GetReloadScriptLogs returns, in the order the
    /// repository returns them, through two more requests: the script log file reference gives a
    /// download link, then the log file itself is downloaded. An empty log list returns an error
    /// object instead of throwing.
    /// </summary>
    public static async Task<ScriptLogContent> GetReloadScriptLogContent(LocationFacade locationFacade, string appId)
    {
      try
      {
        var reloadScriptLogs = await GetReloadScriptLogs(locationFacade, appId);
        if (!reloadScriptLogs.Any())
        {
          return new ScriptLogContent { Error = "No reload found." };
        }

        var reloadScriptLogMeta = reloadScriptLogs.First();
        var path = "qrs/scriptlog/" + reloadScriptLogMeta.ReloadId + "/file/" + reloadScriptLogMeta.FileReferenceID;
        var response = await locationFacade.QrsClient.ConnectAsQmc().GetHttpAsync(path, true);
        var logResponseString = await GetResponseText(response);
        var apiResponse = JsonConvert.DeserializeObject<JObject>(logResponseString);

        // The first link of the file response becomes the path segment for the download, followed
        // by the log file name from the metadata.
        var downloadPath = apiResponse?.SelectToken("links[0].href")?.Value<string>();
        path = "qrs/download/reloadtask/" + downloadPath + "/" + reloadScriptLogMeta.Log;
        response = await locationFacade.QrsClient.ConnectAsQmc().GetHttpAsync(path, true);
        logResponseString = await GetResponseText(response);

        return new ScriptLogContent { Content = logResponseString };
      }
      catch (Exception e)
      {
        // GetResponseText starts its messages with the numeric status, so a not-found reply from
        // either download gives "404 ..." and is reported as a missing log; other failures are
        // rethrown unchanged.
        if (e.Message.StartsWith("404"))
        {
          return new ScriptLogContent { Error = "Script log not found." };
        }

        throw;
      }
    }

    /// <summary>
    /// Returns extension names followed by data connection ids in one list. A failure in the
    /// extension request is only logged and the list continues empty of extensions, but a failure
    /// in the data connection request propagates to the caller.
    /// </summary>
    public async Task<IList<string>> GetExtensionList(LocationFacade locationFacade)
    {
      var returnValue = new List<string>();

      try
      {
        RpcConnection.Timeout = 180000;

        var arrayExtensions = await locationFacade.QrsClient.GetAsync<JArray>("qrs/extension");
        returnValue.AddRange(arrayExtensions.Select(x => (string)x.SelectToken("name")));
      }
      catch (Exception e)
      {
        logger.Error(e, @"Could not parse JSON result from QRS API request 'extension'.");
      }

      var o2 = await locationFacade.QrsClient.GetAsync<JObject>("qrs/dataconnection/full");
      // The data connection ids are read from the "value" property; if it is absent, SelectToken
      // returns null and Select throws, which is not caught here.
      returnValue.AddRange(((JToken)o2).SelectToken("value").Select(x => (string)x.SelectToken("id")));

      return returnValue;
    }

    /// <summary>
    /// Lists id and title of every bookmark object of one app, following result pages. Rows are
    /// read by position, x[0] as id and x[1] as name, which depends on the order of the columns
    /// array sent. A 401 raises AuthenticationException and other statuses QlikApiException, but
    /// the catch below replaces both with a QlikApiException carrying a fixed message.
    /// </summary>
    public async Task<AppBookmarks> GetAppBookmarks(LocationFacade locationFacade, string appId)
    {
      var appBookmarks = new AppBookmarks(appId);
      var path = "qrs/app/object/full?filter=app.id eq " + FormatId(appId) + " and objectType eq 'bookmark'";
      string[] columns = new string[]
      {
        "id",
        "name"
      };

      var requestColumns =
        System.Text.Json.JsonSerializer.Serialize(new
        {
          columns = columns.Select(x => new
          {
            name = x,
            columnType = x == "id" ? 1 : 1,
            definition = x
          })
        });
      while (path != null)
      {
        try
        {
          RpcConnection.Timeout = 180000;
          var response = await locationFacade.QrsClient.PostHttpAsync(path, requestColumns);
          if (response.IsSuccessStatusCode)
          {
            var responseBody = await response.Content.ReadAsStringAsync();
            // A successful status with an HTML page instead of JSON is treated as a rejected API
            // key.
            if (responseBody.StartsWith("<!DOCTYPE html>"))
            {
              throw new AuthenticationException("The API key is invalid");
            }

            var responseContent = JsonConvert.DeserializeObject<JObject>(responseBody);
            appBookmarks.Bookmarks.AddRange(
              responseContent["rows"].Select(x => new AppBookmarks.Bookmark { Id = x[0].ToString(), Title = x[1].ToString() }));
            path = (string)responseContent.SelectToken("links[0].href");
          }
          else
          {
            var message = $"{(int)response.StatusCode} {response.StatusCode}. {response.ReasonPhrase}";
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
              throw new AuthenticationException(message);
            }
            else
            {
              throw new QlikApiException(message);
            }
          }
        }
        catch (Exception e)
        {
          var errorMessage = "Could not get app bookmarks metadata";
          logger.Error(e, errorMessage);
          throw new QlikApiException(errorMessage);
        }
      }

      return appBookmarks;
    }

    /// <summary>
    /// Routing order: a stream name wins, then the engine-rule full list (only when no appid is
    /// given), then the plain query. A non-numeric nextPage makes int.Parse throw. A null or empty
    /// nextPage becomes -1, which means no limit.
    /// </summary>
    public async Task<AppIdentifiersPage> GetApplist(LocationFacade locationFacade,
                                                     string appid = null,
                                                     string stream = null,
                                                     string nextPage = null)
    {
      ValidateArgs(locationFacade);
      var nextPageInt = string.IsNullOrEmpty(nextPage) ? -1 : int.Parse(nextPage);

      if (!string.IsNullOrEmpty(stream))
      {
        // "private" in any letter case selects the apps tied to the authenticated user, passed to
        // GetByStream as a null stream id.
        if (stream.ToLower().Equals("private"))
        {
          var appIdentifiersPage = await GetByStream(locationFacade, null, nextPageInt);
          return appIdentifiersPage;
        }
        else
        {
          // The name is matched case-insensitively against all streams; an unknown name gives an
          // empty page whose NextPage stays null.
          var streams = await GetStreams(locationFacade);
          var aStream = streams.Find(x => x.Name.Equals(stream, StringComparison.OrdinalIgnoreCase));
          if (aStream != null)
          {
            var appIdentifiersPage = await GetByStream(locationFacade, aStream.Id, nextPageInt);
            return appIdentifiersPage;
          }
          else
          {
            return new AppIdentifiersPage
            {
              AppIdentifiers = new()
            };
          }
        }
      }
      else if (IsApplistByEngineEnabled(locationFacade) && string.IsNullOrEmpty(appid))
      {
        // This branch ignores nextPage: it returns every stream's apps plus private apps in one
        // page sorted by title, with NextPage unset.
        var appIdentifiersByEngine = new AppIdentifiersPage();
        appIdentifiersByEngine.AppIdentifiers = (await GetApplistByEngineAsync(locationFacade)).OrderBy(x => x.Title).ToList();
        return appIdentifiersByEngine;
      }
      else
      {
        // Reached when a stream is not given and either the engine rule is off or a single app id
        // was requested.
        var appIdentifiers = await Get(locationFacade, appid, nextPageInt);
        return appIdentifiers;
      }
    }

    /// <summary>
    /// Throws ArgumentException when the facade or its repository client is null; GetApplist calls
    /// this before any request.
    /// </summary>
    private static void ValidateArgs(LocationFacade locationFacade)
    {
      if (locationFacade == null)
      {
        logger.Error("Invalid arguments in call to ");
        throw new ArgumentException("Service has no Qlik Sense confiugration.");
      }

      if (locationFacade.QrsClient == null)
      {
        logger.Error($"Could not get certificates to access Qlik Sense Services API.");
        throw new ArgumentException("Service could not get certificates to access Qlik Sense Services API.");
      }
    }


    private static async Task<AppIdentifiersPage> Get(LocationFacade locationFacade,
                                                      string appid,
                                                      int nextPage)
    {
      var stopwatch = new Stopwatch();
      stopwatch.Start();
      var path = "qrs/app/object/full?filter=objectType eq 'app'";
      if (appid != null)
      {
        path += " and id eq " + FormatId(appid);
      }
      else if (locationFacade?.ServerConnectionConfiguration?.ApplistRule == ApplistRule.Resource)
      {
        var (domain, user) = SplitReference(locationFacade.AuthenticatedUser());
        path += " and resourcefilter='CustomProperty_User_Security_Link(Link eq 'direct')'" +
        $" and resourceid eq '{domain}\\{user}'";
      }

      // The configured ApplistBatchSize drives the limit clause and next-page token in the
      // path-based Get overload.
      var appIdentifiers = await Get(locationFacade, path, nextPage, locationFacade.ServerConnectionConfiguration.ApplistBatchSize);
      // Timing is logged only for list queries, not for single-app lookups.
      if (appid == null)
      {
        logger.Info($"Got {stopwatch.ElapsedMilliseconds} ms {appIdentifiers.AppIdentifiers.Count} apps activated by " +
                    $"{nameof(ServerConnectionConfiguration.ActivateApplistByEngineRule)} = {IsApplistByEngineEnabled(locationFacade)}");
      }

      return appIdentifiers;
    }

    /// <summary>
    /// Runs one unpaged query per stream, then one for private apps, and concatenates the results.
    /// Any failure, including one in GetStreams, is logged and wrapped in a QlikApiException that
    /// keeps the inner exception. It is an instance method because GetStreams is one.
    /// </summary>
    private async Task<IEnumerable<AppIdentifierEntry>> GetApplistByEngineAsync(LocationFacade locationFacade)
    {
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      var entries = Enumerable.Empty<AppIdentifierEntry>();
      try
      {
        var streams = await GetStreams(locationFacade);
        foreach (var streamId in streams.Select(x => x.Id))
        {
          var streamAppIdentifiers = await GetByStream(locationFacade, streamId, -1);
          entries = entries.Concat(streamAppIdentifiers.AppIdentifiers);
        }

        // private
        var privateAppIdentifiers = await GetByStream(locationFacade, null, -1);
        entries = entries.Concat(privateAppIdentifiers.AppIdentifiers);
      }
      catch (Exception e)
      {
        logger.Error(e, "Error reading application list data");
        throw new QlikApiException("Error reading application list data", e);
      }

      logger.Info($"Got {stopwatch.ElapsedMilliseconds} ms {entries.Count()} apps activated by " +
                                         $"{nameof(ServerConnectionConfiguration.ActivateApplistByEngineRule)} = {IsApplistByEngineEnabled(locationFacade)}");
      return entries;
    }

    /// <summary>
    /// Builds the app filter for one stream id, or for private apps when streamId is null. Without
    /// an authenticated user the private query asks for apps whose stream name is 'NONE'; with one
    /// it uses the same user security link filter as the Resource rule.
    /// </summary>
    private static async Task<AppIdentifiersPage> GetByStream(LocationFacade locationFacade,
                                                              string streamId,
                                                              int nextPage)
    {
      var path = "qrs/app/object/full?filter=objectType eq 'app'";
      if (streamId != null)
      {
        path += " and stream.id eq " + streamId;
      }
      else
      {
        var user = locationFacade.AuthenticatedUser();
        if (user == null)
        {
          path += " and stream.name eq 'NONE'";
        }
        else
        {
          var (domain, userName) = SplitReference(user);
          path += $" and resourcefilter='CustomProperty_User_Security_Link(Link eq 'direct')' and resourceid eq '{domain}\\{userName}'";
        }
      }

      var appIdentifiers = await Get(locationFacade, path, nextPage, locationFacade.ServerConnectionConfiguration.ApplistBatchSize);

      return appIdentifiers;
    }

    /// <summary>
    /// Shared request step for every app list query: adds the limit clause, posts the fixed column
    /// list and turns the reply into a page. Every exception, including AuthenticationException
    /// from the response checks, becomes a QlikApiException with the original as inner exception.
    /// </summary>
    private static async Task<AppIdentifiersPage> Get(LocationFacade locationFacade,
                                                      string path,
                                                      int nextPage,
                                                      int batchSize)
    {
      try
      {
        path = AddLimit(path, nextPage, batchSize);
        string[] columnNames = new string[]
        {
          "id",
          "name",
          "lastReloadTime",
          "publishTime",
          "fileSize",
          "thumbnail",
          "published",
          "streamName",
          "owner.name",
          "staticByteSize",
          "description",
          "tags"
        };
        var body = PrepareJsonParam(columnNames);
        RpcConnection.Timeout = 180000;
        var httpResponse = await locationFacade.QrsClient.PostHttpAsync(path, body);
        var apiResponseText = await GetResponseText(httpResponse);
        var appIdentifiers = BuildAppIdentifiersPage(apiResponseText, nextPage, batchSize, locationFacade);

        return appIdentifiers;
      }
      catch (Exception e)
      {
        logger.Error(e, "Error parsing response data");
        throw new QlikApiException("Error parsing response data", e);
      }
    }

    /// <summary>
    /// Appends "limit=start,count" only when paging is active, that is nextPage is zero or more and
    /// batchSize is positive. With nextPage 1 and batchSize 50 the start is 0; with nextPage 51 it
    /// is 50. Since every app path already contains '?', the join is '&amp;'.
    /// </summary>
    private static string AddLimit(string path, int nextPage, int batchSize)
    {
      if (nextPage >= 0 && batchSize > 0)
      {
        var limitStartIndex = Math.Max(0, nextPage - 1);
        var join = path.Contains('?') ? "&" : "?";
        return $"{path}{join}limit={limitStartIndex},{batchSize}";
      }
      else
      {
        return path;
      }
    }

    /// <summary>
    /// The HTML check guards callers that pass raw text; the rows are then mapped and the next-page
    /// token is derived from how many rows came back.
    /// </summary>
    private static AppIdentifiersPage BuildAppIdentifiersPage(string apiResponseText,
                                                              int currentPageNumber,
                                                              int batchSize,
                                                              LocationFacade locationFacade)
    {
      if (apiResponseText.StartsWith("<!DOCTYPE html>"))
      {
        throw new AuthenticationException("The API key is invalid");
      }

      var jsonLogs = JsonConvert.DeserializeObject<JObject>(apiResponseText);
      var columnLookup = BuildColumnLookup(jsonLogs);
      var applist = BuildApplist(jsonLogs, columnLookup, locationFacade);
      var nextPage = BuildNextPageValue(currentPageNumber, batchSize, applist.Count);
      return new AppIdentifiersPage { NextPage = nextPage, AppIdentifiers = applist };
    }

    /// <summary>
    /// Maps each column name to its index in the "columns" array; a lookup keeps duplicates, and
    /// readers take the first index. A name that is not present yields an empty sequence, so
    /// FirstOrDefault gives index 0 and the getters read the first column rather than failing.
    /// </summary>
    private static ILookup<string, int> BuildColumnLookup(JObject jsonLogs)
    {
      var columnLookup = jsonLogs[@"columns"].
        Select((value, index) => new { value, index }).
        ToLookup(item => (string)item.value, item => item.index);
      return columnLookup;
    }

    /// <summary>
    /// Converts every row, in response order, into an entry using the same column lookup.
    /// </summary>
    private static List<AppIdentifierEntry> BuildApplist(JObject jsonLogs,
                                                         ILookup<string, int> columnLookup,
                                                         LocationFacade locationFacade)
    {
      var columnLookup1 = columnLookup;
      var locationFacade1 = locationFacade;
      var applist = jsonLogs["rows"].Select(row => BuildAppIdentifierEntry(row, columnLookup1, locationFacade1)).ToList();
      return applist;
    }

    /// <summary>
    /// Returns null when paging is off or when fewer rows than batchSize came back, which marks the
    /// last page. With current page 1, batch 50 and 50 rows the token is "51", which AddLimit later
    /// turns into start 50; with 30 rows it is null.
    /// </summary>
    private static string BuildNextPageValue(int currentPageNumber, int batchSize, int returnedCount)
    {
      if (batchSize <= 0 || currentPageNumber < 0)
      {
        return null;
      }

      if (returnedCount < batchSize)
      {
        return null;
      }

      return (currentPageNumber + returnedCount).ToString();
    }

    /// <summary>
    /// Maps one row to an entry; Title and AppName both hold the name column. A published app shows
    /// its stream name in SpaceOrStream, an unpublished one shows "* " plus the owner name.
    /// Unreadable values fall back to empty string, -1 for sizes and false for published, so a
    /// missing published column selects the owner form.
    /// </summary>
    private static AppIdentifierEntry BuildAppIdentifierEntry(JToken token, ILookup<string, int> lookup, LocationFacade locationFacade)
    {
      PropertyLookup propertyLookup;
      propertyLookup.token = token;
      propertyLookup.lookup = lookup;
      return new AppIdentifierEntry
      {
        AppId = GetValue("id", ref propertyLookup),
        AppName = GetValue("name", ref propertyLookup),
        Description = GetValue("description", ref propertyLookup),
        LastReloadTime = GetValue("lastReloadTime", ref propertyLookup),
        PublishTime = GetValue("publishTime", ref propertyLookup),
        Published = GetValueBool("published", ref propertyLookup),
        FileSize = GetValueLong("fileSize", ref propertyLookup),
        Tags = GetValues(ref propertyLookup),
        Thumbnail = GetValue("thumbnail", ref propertyLookup),
        Title = GetValue("name", ref propertyLookup),
        SpaceOrStream = GetValueBool("published", ref propertyLookup) ? GetValue("streamName", ref propertyLookup) : "* " + GetValue("owner.name", ref propertyLookup),
        StaticByteSize = GetValueLong("staticByteSize", ref propertyLookup),
        QlikServer = locationFacade.ServerConnectionConfiguration.Host,
        Owner = GetValue("owner.name", ref propertyLookup)
      };
    }

    /// <summary>
    /// Generic form of the column getters: reads the row cell at the column's first index and
    /// returns default(T) with a warning on any failure.
    /// </summary>
    private static T GetValue<T>(JToken entry, ILookup<string, int> lookup, string propertyName)
    {
      try
      {
        var jToken = entry[lookup[propertyName].FirstOrDefault()];
        return jToken.Value<T>();
      }
      catch (Exception e)
      {
        logger.Warn(e, "No column " + propertyName);
        return default(T);
      }
    }

    /// <summary>
    /// Reads all streams and follows result pages. The body is parsed twice, as a JArray to look
    /// for a next link and into SpaceOrStream objects for the result. Any failure, including a 401
    /// or an HTML page, is logged and wrapped in a QlikApiException with the inner exception kept.
    /// </summary>
    public async Task<List<SpaceOrStream>> GetStreams(LocationFacade locationFacade)
    {
      var path = "qrs/stream/full?filter=id ne 00000000-0000-0000-0000-000000000000";
      var streams = new List<SpaceOrStream>();
      while (path != null)
      {
        try
        {
          RpcConnection.Timeout = 180000;
          var response = await locationFacade.QrsClient.GetHttpAsync(path);
          if (response.IsSuccessStatusCode)
          {
            var responseString = await response.Content.ReadAsStringAsync();
            if (responseString.StartsWith("<!DOCTYPE html>"))
            {
              throw new AuthenticationException("The API key is invalid");
            }

            var jsonLogs = JsonConvert.DeserializeObject<JArray>(responseString);
            streams.AddRange(JsonConvert.DeserializeObject<IEnumerable<SpaceOrStream>>(responseString));
            path = (string)jsonLogs.SelectToken("links[0].href");
          }
          else
          {
            var message = $"{(int)response.StatusCode} {response.StatusCode}. {response.ReasonPhrase}";
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
              throw new AuthenticationException(message);
            }
            else
            {
              throw new QlikApiException(message);
            }
          }
        }
        catch (Exception e)
        {
          logger.Error(e, "Could not get apps.");
          throw new QlikApiException("Could not get apps.", e);
        }
      }

      return streams;
    }

    /// <summary>
    /// Asks the load balancer which engine nodes may serve an app, with a health headroom of 0 in
    /// the request body. It never throws: a missing client, a non-success status or any exception,
    /// including a null parsed result, is logged and gives an empty list.
    /// </summary>
    public static async Task<List<QlikEngineHost>> GetValidEngineNodesAsync(LocationFacade locationFacade, string appId)
    {
      var result = new List<QlikEngineHost>();
      if (locationFacade?.QrsClient == null)
      {
        logger.Error("Could not get LocationFacade or QRS client to ask Qlik Service Load Balancer for app nodes.");
        return result;
      }

      try
      {
        RpcConnection.Timeout = 180000;
        var body = JsonConvert.SerializeObject(new
        {
          appId = appId,
          healthHeadroom = 0
        });

        var response = await locationFacade.QrsClient.ConnectAsQmc()
        .PostHttpAsync("qrs/loadbalancing/valid", body);

        if (!response.IsSuccessStatusCode)
        {
          logger.Warn($"Could not get valid engine nodes for app {appId} = {(int)response.StatusCode}. {response.ReasonPhrase}");
          return result;
        }

        var responseBody = await response.Content.ReadAsStringAsync();
        logger.Info($"Valid QRS nodes for app {appId} = " + responseBody);
        var apiResponse = JsonConvert.DeserializeObject<LoadBalancingResult>(responseBody);

        foreach (var validEngine in apiResponse.ValidEngines)
        {
          // Each entry of ValidEngines becomes one QlikEngineHost, in the order returned.
          result.Add(new QlikEngineHost(validEngine));
        }

        return result;
      }
      catch (Exception e)
      {
        logger.Error(e, "Could not get valid engine nodes for app " + appId);
        return result;
      }
    }

    /// <summary>
    /// Null-safe: a missing facade or configuration counts as disabled.
    /// </summary>
    private static bool IsApplistByEngineEnabled(LocationFacade locationFacade)
      => locationFacade?.ServerConnectionConfiguration?.ApplistRule == ApplistRule.Engine;

    /// <summary>
    /// Validates an id as a GUID and rewrites it in the hyphenated 36-character "D" form, so braced
    /// or hyphenless input is normalized before it enters a filter. A null or malformed id throws
    /// ArgumentException.
    /// </summary>
    private static string FormatId(string id)
    {
      if (!Guid.TryParse(id, out var guid))
      {
        throw new ArgumentException("Invalid app id.", nameof(id));
      }

      return guid.ToString("D");
    }

    /// <summary>
    /// Splits a user reference at its last backslash or "%5C" (either case), since the domain group
    /// is greedy: "a\\b\\c" gives domain "a\\b" and user "c". Without a separator the domain is
    /// empty and the whole text is the user; null or empty input gives two empty strings. A match
    /// running past ten seconds throws RegexMatchTimeoutException.
    /// </summary>
    private static (string Domain, string User) SplitReference(string reference)
    {
      if (reference == null)
      {
        return (string.Empty, string.Empty);
      }

      var match = Regex.Match(reference, @"(?i)(?:(?<domain>.+)(?:\\|%5C))?(?<id>.+)", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(10));
      var groups = match.Groups;
      return (groups["domain"].Value, groups["id"].Value);
    }

    /// <summary>
    /// Produces {"columns":[{"name":…,"columnType":1,"definition":…}]}, with each definition equal
    /// to its name, as the body for table-style queries.
    /// </summary>
    private static string PrepareJsonParam(string[] requestConlumns)
    {
      return System.Text.Json.JsonSerializer.Serialize(new
      {
        columns = requestConlumns.Select(x => new
        {
          name = x,
          columnType = x == "tags" ? 1 : 1,
          definition = x
        })
      });
    }

    /// <summary>
    /// Returns the body of a successful reply. An HTML page raises AuthenticationException; a 401
    /// raises AuthenticationException and any other failure QlikApiException, with messages such as
    /// "404 NotFound. Not Found" built from the numeric code, enum name and reason phrase.
    /// </summary>
    private async static Task<string> GetResponseText(HttpResponseMessage responseMessage)
    {
      if (responseMessage.IsSuccessStatusCode)
      {
        var responseString = await responseMessage.Content.ReadAsStringAsync();
        if (responseString.StartsWith("<!DOCTYPE html>"))
        {
          throw new AuthenticationException("The API key is invalid");
        }

        return responseString;
      }
      else
      {
        var message = $"{(int)responseMessage.StatusCode} {responseMessage.StatusCode}. {responseMessage.ReasonPhrase}";
        if (responseMessage.StatusCode == HttpStatusCode.Unauthorized)
        {
          throw new AuthenticationException(message);
        }
        else
        {
          throw new QlikApiException(message);
        }
      }
    }

    /// <summary>
    /// Reads one cell as a string; any failure is logged as a warning and gives an empty string.
    /// </summary>
    private static string GetValue(string propertyName, ref PropertyLookup propertyLookup)
    {
      try
      {
        var jToken = propertyLookup.token[propertyLookup.lookup[propertyName].FirstOrDefault()];
        return jToken.Value<string>();
      }
      catch (Exception e)
      {
        logger.Warn(e, "No column " + propertyName);
        return string.Empty;
      }
    }

    /// <summary>
    /// Expects the tags cell to hold an array of objects and returns each object's "name", so
    /// [{"name":"x"}] gives ["x"]; any failure gives an empty array.
    /// </summary>
    private static string[] GetValues(ref PropertyLookup propertyLookup)
    {
      try
      {
        var jToken = propertyLookup.token[propertyLookup.lookup[@"tags"].FirstOrDefault()];
        return jToken.Select(x => x.Value<string>("name")).ToArray();
      }
      catch (Exception e)
      {
        logger.Warn(e, "No column " + "tags");
        return new string[] { };
      }
    }

    /// <summary>
    /// Returns -1 when the cell cannot be read as a long, so sizes of -1 mean unknown.
    /// </summary>
    private static long GetValueLong(string propertyName, ref PropertyLookup propertyLookup)
    {
      try
      {
        var jToken = propertyLookup.token[propertyLookup.lookup[propertyName].FirstOrDefault()];
        return jToken.Value<long>();
      }
      catch (Exception e)
      {
        logger.Warn(e, "No column " + propertyName);
        return -1;
      }
    }

    /// <summary>
    /// Returns false when the cell cannot be read as a boolean.
    /// </summary>
    private static bool GetValueBool(string propertyName, ref PropertyLookup propertyLookup)
    {
      try
      {
        var jToken = propertyLookup.token[propertyLookup.lookup[propertyName].FirstOrDefault()];
        return jToken.Value<bool>();
      }
      catch (Exception e)
      {
        logger.Warn(e, "No column " + propertyName);
        return false;
      }
    }

    /// <summary>
    /// Pairs one result row with its column lookup; the getters take it by ref, so the struct is
    /// not copied on each call.
    /// </summary>
    private struct PropertyLookup
    {
      /// <summary>
      /// One row from "rows", an array whose positions follow the "columns" array.
      /// </summary>
      public JToken token;
      /// <summary>
      /// Column name to position in token, built by BuildColumnLookup.
      /// </summary>
      public ILookup<string, int> lookup;
    }
  }
}
