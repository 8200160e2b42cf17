/*
 * Runs app-level work against the analytics engine: ad-hoc hypercube counts, bookmark lookup,
 * reading and patching sheet objects, creating, reading, patching and deleting master measures and
 * dimensions, reload metadata and reload script logs. Apps are opened by OpenAppCloud, which
 * resolves the connection (recovering it if validation fails), opens the app under a session token
 * built from the caller's token and the noData flag, and records open-progress steps. OpenApp
 * wraps that with a ten-minute cache keyed by app, connection, noData, token and current user, and
 * probes a cached session before reusing it. Editing methods open the app with the app id as
 * token, apply changes, then save either the whole app on a desktop engine or only its objects.
 * Several paths set the static RpcConnection.Timeout, which stays in effect for every later call
 * in the process.
 */
using LazyCache;
using Qlik.Engine;
using Qlik.Engine.Communication;
using Qlik.Sense.Client;
using Qlik.Sense.Client.Visualizations;
using Qlik.Sense.JsonRpc;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.Service;
using Dorretor;
using Dorretor.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;

namespace Ixlalix.Service.Services
{
    /// <summary>
    /// Keeps no per-call state in fields; an opened app is either held in the cache service by
    /// OpenApp or disposed by the method that opened it.
    /// </summary>
    public class ApplicationService : IApplicationService
    {
        private readonly ILogger<ApplicationService> _logger;
        private readonly IConnectionService _connectionService;
        /// <summary>
        /// Shared app cache; OpenApp stores QlikApp entries here with a ten-minute lifetime.
        /// </summary>
        private readonly ICacheService _cache;
        /// <summary>
        /// Supplies the current request's user name, which becomes part of every app cache key.
        /// </summary>
        private readonly IRequestStateService _requestStateService;

        public ApplicationService(
            ILogger<ApplicationService> logger, 
            IConnectionService connectionService,
            ICacheService cacheService,
            IRequestStateService requestStateService)
        {
            // The logger is stored without a null check; the other three services make
            // construction fail with ArgumentException when they are missing.
            _logger = logger;
            _connectionService = connectionService ?? throw new ArgumentException($"Unable to inject {nameof(IConnectionService)}");
            _cache = cacheService ?? throw new ArgumentException($"Unable to inject {nameof(ICacheService)}");
            _requestStateService = requestStateService ?? throw new ArgumentException($"Unable to inject {nameof(RequestStateService)}");
        }

        /// <summary>
        /// A missing user name becomes an empty string, so the last segment of the cache key is
        /// blank rather than the text "null".
        /// </summary>
        private string GetCurrentUserOrEmpty()
        {
            return _requestStateService.RequestState.QlikUserName ?? string.Empty;
        }

        /// <summary>
        /// Counts rows and columns of a hypercube built from the given dimension and measure
        /// expressions, optionally after applying a bookmark by title and a context set expression.
        /// Every failure, including a timeout, is caught and reported through result.Exception
        /// instead of being thrown, so callers must check that field.
        /// </summary>
        public async Task<CalculateResult> Calculate(string appId, string[] dimensions, string[] measures, string bookmarkTitle = "", string connectionId = "", string contextSetExpression = "", int timeout = 60)
        {
            var result = new CalculateResult()
            {
                MeasureCount = measures.Length,
                DimensionCount = dimensions.Length
            };
            // Declared outside the try so the finally block can dispose it even when a later step
            // throws.
            IApp app = null;

            try
            {
                // Each Calculate call opens its own session with a unique token, so selections of
                // concurrent calls do not overlap; the session is closed when the call ends.
                var app1 = await OpenAppCloud(appId, connectionId, false, Guid.NewGuid().ToString());
                app = app1?.App;
                if (app == null)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }

                // Starts the fresh session with no selections, so only the bookmark, if one
                // matches, and the context set expression narrow the data.
                await app.ClearAllAsync();

                var bookmarkApplied = string.Empty;

                // apply bookmark if needed
                var bookmarkId = await GetAppBookmarkId(app, bookmarkTitle);
                // A null id means no bookmark matched; with the default empty title only a
                // bookmark whose title is empty would match, and BookmarkApplied stays an empty
                // string.
                if (bookmarkId != null)
                {
                    var bookmarkTitle1 = bookmarkTitle;
                    var b = await app.ApplyGenericBookmarkAsync(bookmarkId);
                    // Produces text such as "Q1 sales is applied", or "is not applied" when the
                    // engine reports false.
                    bookmarkApplied = bookmarkTitle1  + " is " + (b ? "applied" : "not applied");
                }

                result.BookmarkApplied = bookmarkApplied;

                // Dimension expressions are salted only when no measures were passed; the measure
                // list always ends with one extra salt measure, which the column count below
                // subtracts.
                var def = new HyperCubeDef()
                {
                    Dimensions = CalculateDimensions(dimensions, measures.Length == 0),
                    Measures = CalculateMeasures(measures),
                    ContextSetExpression = contextSetExpression.EmptyStringToNull()
                };
                
                var properties = new GenericObjectProperties
                {
                    Info = new NxInfo
                    {
                        Type = QixConstants.ObjectType.CALCULATION
                    }
                };

                /*
                 * On Desktop engine there is a bug that produce incorrect column count:
                 * when a hypercube has all dimensions there is a correct calculation done for both rows and columns
                 * however when a hypercube has at least one meaure, engine calculates incorrect (equal to dimension count) column count and does not return a value for the last column
                 * in order to deal with this bug we are using a salted row number as a last measure
                 * in case of column count mismatch we should use the returned value rather than a hypercube
                 */

                bool salted = true;

                // Storing the definition under the hypercube property key makes the engine compute
                // the cube as part of this object's layout.
                properties.Set(QixConstants.NxProperties.QNHC_MODE, def);

                // A session object is not saved into the app; it is destroyed again once the
                // layout has been read.
                var autoChart = await app.CreateGenericSessionObjectAsync(properties);

                // The stopwatch covers only layout computation, not opening the app or applying
                // the bookmark.
                var timer = new Stopwatch();
                timer.Reset();
                timer.Start();

                // WaitAsync throws TimeoutException after timeout seconds; it stops the wait only
                // and does not cancel the engine request.
                var layout = await autoChart.GetLayoutAsync().WaitAsync(TimeSpan.FromSeconds(timeout));

                // Milliseconds become seconds rounded to three places, e.g. 1234 ms gives 1.234.
                result.CalcTime = Math.Round(timer.ElapsedMilliseconds / 1000.0, 3);
                var hyperCube = layout.Get<HyperCube>(QixConstants.NxProperties.QNHYPERCUBE);

                // Drops the salt measure column: two dimensions and one measure plus the salt give
                // cx = 4, reported as 3. A cx of 0 stays 0 instead of going negative.
                result.NumOfColumns = salted && hyperCube.Size.cx > 0 ? hyperCube.Size.cx - 1 : hyperCube.Size.cx;
                result.NumOfRows = hyperCube.Size.cy;
                // Error code 0 means the hypercube reported no error.
                result.ErrorCode = hyperCube.Error?.ErrorCode ?? 0;

                // Reached only on success; on the exception path the object is left to the session
                // and only the app is disposed.
                await app.DestroyGenericSessionObjectAsync(autoChart.Id);
            }
            catch (Exception ex)
            {
                _logger.LogError(exception:ex, "Error occured while counting app results " + ex.Message);

                // With the default timeout a timed-out layout reports "60(seconds) timeout was
                // exceeded"; other exceptions report their own message, and counts set before the
                // failure are kept.
                result.Exception = ex is TimeoutException ? $"{timeout}(seconds) timeout was exceeded" : ex.Message;
                return result;
            }
            finally
            {
                // This app came straight from OpenAppCloud with a one-off token, not from the
                // cache, so disposing it here affects no other caller.
                app?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Builds one inline dimension per expression string. When addFirstSaltedMeasure is true,
        /// calculated dimensions (those starting with '=') get a time-based suffix so their
        /// expression text differs on each call; plain field names are left as given.
        /// </summary>
        private static List<NxDimension> CalculateDimensions(string[] dims, bool addFirstSaltedMeasure)
        {
            if (addFirstSaltedMeasure)
            {
                // Keeps the last nine digits of the current tick count, e.g. ticks
                // 638400000123456789 give salt "123456789".
                var salt = DateTime.Now.Ticks.ToString();
                salt = salt.Substring(salt.Length - 9, 9);
                return dims.Select(x => new NxDimension
                {
                    Def = new NxInlineDimensionDef
                    {
                        FieldDefs = new[]
                        {
                            x.StartsWith('=') ? x + "&'" + salt + "'&''" : x 
                        }
                    }
                }).ToList();
            }

            // Without salting, each dimension has exactly one field definition equal to the input
            // string.
            return dims.Select(x => new NxDimension
            {
                Def = new NxInlineDimensionDef
                {
                    FieldDefs = new[]
                    {
                        x
                    }
                }
            }).ToList();
        }

        /// <summary>
        /// Wraps each measure expression as an inline measure and appends one extra measure whose
        /// definition is a nine-digit number, so the list is never empty even when no measures were
        /// passed.
        /// </summary>
        private static List<NxMeasure> CalculateMeasures(string[] measures)
        {
            List<NxMeasure> r = measures.Select(x => new NxMeasure
            {
                Def = new NxInlineMeasureDef
                {
                    Def = x 
                }
            }).ToList();

            // Computed from its own tick read, so it need not equal the salt used for dimensions
            // in the same call.
            var salt = DateTime.Now.Ticks.ToString();
            salt = salt.Substring(salt.Length - 9, 9);

            // The constant salt measure is always last; Calculate relies on that position when it
            // subtracts one from the column count.
            r.Add(new NxMeasure
            {
                Def = new NxInlineMeasureDef
                {
                    Def = salt
                }
            });

            return r;
        }

        /// <summary>
        /// Summarises size and table statistics for an app. Returns null when the connection or
        /// appId is missing, an empty object on desktop or when no proxy client exists, and
        /// otherwise counts only non-system tables and fields.
        /// </summary>
        public async Task<AppAdditionalMeta> GetAppAdditionalMeta(string appId, string connectionId)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null || appId == null)
            {
                return null;
            }

            // Desktop connections get an empty object, not null, so callers can tell "unsupported"
            // from "not found".
            if (location.ServerConnectionConfiguration.IsDesktop)
            {
                return new AppAdditionalMeta();
            }

            var meta = await GetAppReloadMetadata(appId, location);
            if (meta != null)
            {
                // Example: tables A (100 rows), B (50 rows) and one system table give TableCount 2
                // and RowCount 150.
                return new AppAdditionalMeta
                {
                    AppId = appId,
                    StaticByteSize = meta.StaticByteSize,
                    ReloadPeakMemoryBytes = meta.ReloadMeta.PeakMemoryBytes,
                    TableCount = meta.Tables.Count(x => !x.IsSystem),
                    FieldCount = meta.Fields.Count(x => !x.IsSystem),
                    RowCount = meta.Tables.Where(x => !x.IsSystem).Sum(x => x.NoOfRows)
                };
            }

            // Reached when GetAppReloadMetadata returned null, which happens only when the
            // location has no proxy client.
            return new AppAdditionalMeta();
        }

        /// <summary>
        /// Fetches reloadmeta.json for the app through the location's proxy client. Returns null
        /// when there is no proxy client, and an empty AppReloadMetadata when the request or
        /// deserialization fails, so callers must treat an empty object as "unknown".
        /// </summary>
        public async Task<AppReloadMetadata> GetAppReloadMetadata(string appId, LocationFacade location)
        {
            try
            {
                if (location.ProxyClient != null)
                {
                    var endpoint = $"relativity/pubredirect/{appId}/appmetadata/reloadmeta.json";
                    // Certificate and Qlik-login configurations use the logicaladapter proxy path;
                    // every other configuration uses the relativity path.
                    if (location.ServerConnectionConfiguration.IsCertificate || location.ServerConnectionConfiguration.IsQlikLogin)
                    {
                        endpoint = $"logicaladapter/proxy/pubredirect/{appId}/appmetadata/reloadmeta.json";
                    }
                    var result = await location.ProxyClient.GetAsync(endpoint);

                    try
                    {
                        // A body that is not valid metadata JSON is swallowed here and yields an
                        // empty object instead of reaching the outer catch.
                        var metadata = JsonSerializer.Deserialize<AppReloadMetadata>(result);
                        return metadata;
                    }
                    catch (Exception)
                    {
                        return new AppReloadMetadata();
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to get app reload metadata from Proxy");
                return new AppReloadMetadata();
            }
        }

        /// <summary>
        /// Returns a cached open app when possible, otherwise opens a new one and caches it for ten
        /// minutes. forceNew skips the cache lookup but the new app is still stored under the same
        /// key. Returns null only when OpenAppCloud returns null.
        /// </summary>
        public async Task<QlikApp> OpenApp(string appId, string connectionId, bool noData = false, string sessionTokenString = null, bool forceNew = false)
        {
            var cacheKey = GetAppCacheKey(appId, connectionId, noData, sessionTokenString, GetCurrentUserOrEmpty());

            if (!forceNew)
            {
                // The key includes the current user, so two users with identical arguments never
                // share a session.
                var app = await _cache.Cache.GetAsync<QlikApp>(cacheKey);
                if (app != null)
                {
                    _logger.LogDebug("App retrieved from cache " + cacheKey + " with session " + app?.App?.Session.SessionToken);
                    try
                    {
                        // The variable lookup serves only as a liveness probe; its result is
                        // discarded, and any exception marks the cached session as unusable.
                        _ = await app.App.GetVariableByNameAsync("vPrefix");
                        return app;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogDebug(ex, "App connection is not leagal" + cacheKey + " with session " + app?.App?.Session.SessionToken + " " + ex.Message);
                        // Removing the dead entry lets execution fall through to open and cache a
                        // fresh app under the same key.
                        _cache.Cache.Remove(cacheKey);
                    }
                }
            }
            
            var newApp = await OpenAppCloud(appId, connectionId, noData, sessionTokenString);
            if (newApp != null)
            {
                _logger.LogDebug("App is not cached yet " + cacheKey + " with session " + newApp?.App?.Session.SessionToken);
                // Ten-minute lifetime; a dead entry found before then is caught by the probe
                // above.
                _cache.Cache.Add(cacheKey, newApp, TimeSpan.FromMinutes(10));
                
                return newApp;
            }

            return null;
        }

        /// <summary>
        /// Example: app "a1", connection "c1", noData true, token "t", user "u" give "App a1 c1
        /// True t u"; a null token leaves two adjacent spaces.
        /// </summary>
        private static string GetAppCacheKey(string appId, string connectionId, bool noData, string sessionTokenString, string userId)
        {
            return $"App {appId} {connectionId} {noData} {sessionTokenString} {userId}";
        }

        /// <summary>
        /// Opens an app without caching. Resolves the connection for the app, retries resolution in
        /// recovery mode when validation fails, opens on either a cloud or an on-premises location,
        /// and then reads open-progress messages through the same async handle. Open failures are
        /// logged and rethrown; progress failures only leave OpenData null.
        /// </summary>
        private async Task<QlikApp> OpenAppCloud(string appId, string connectionId, bool noData, string sessionTokenString)
        {
            LocationFacade location = await _connectionService.GetConnectionAsync(connectionId, appId);

            // The third argument true asks the connection service for a recovered connection;
            // validation is not repeated on the result.
            if (await _connectionService.ValidateConnectionAsync(location) == false)
            {
                // try to recover connection
                location = await _connectionService.GetConnectionAsync(connectionId, appId, true);
            }

            // appId is checked only after the connection lookup, which already received it.
            if (location == null || appId == null)
            {
                return null;
            }

            IApp app = null;
            AppOpenProgressData progressData = null;
            // The same handle is passed to the open call and to GetProgressAsync, so the progress
            // messages belong to this open.
            AsyncHandle handle = new AsyncHandle();

            try
            {
                if (location.IsQcsLocation())
                {
                    // Setting RpcConnection.Timeout to a higher value than default is 30000 ms will prevent client message timeout issues during app open
                    // it is a known IXLALIX-85
                    RpcConnection.Timeout = 300000;
                    // Token "abc" becomes "abc" or "abcNoData", so data and no-data sessions for
                    // the same token are distinct. Waiting longer than 300 s throws
                    // TimeoutException, which is logged and rethrown below.
                    app = await location.QcsLocation.AppAsync(handle, appId, SessionToken.Custom(sessionTokenString + (noData ? "NoData" : string.Empty)), noData).WaitAsync(TimeSpan.FromSeconds(300));
                }
                else
                {
                    var appIdentifier = new AppIdentifier()
                    {
                        AppId = appId
                    };

                    // The session name combines token and flag, e.g. "abc_True" for a no-data
                    // open.
                    var session = Session.WithApp(appIdentifier, $"{sessionTokenString}_{noData}");
                    app = await location.Location.AppAsync(handle, appIdentifier, session, noData).WaitAsync(TimeSpan.FromSeconds(300));

                    _logger.LogDebug($"App {appId} is connected with {location.Location.SessionCookie}");
                }
            }
            catch (Exception e)
            {
                // Rethrown unchanged, so callers see the engine or timeout exception itself.
                _logger.LogError(e, "Failed to open an app: {app_id} connecion: {connection_id}", appId, connectionId);
                throw;
            }

            if (app != null)
            {
                try
                {
                    var data = await app.Session.Hub.GetProgressAsync(handle);

                    // Each persistent message supplies the step as parameter 0 and its timestamp
                    // as parameter 1; the projection is lazy and evaluated again by ToList and
                    // Last below.
                    var steps = data.PersistentProgressMessages.Select(x => new AppOpenProgressStep()
                    {
                        ProgressStep = x.MessageParameters.ElementAt(0),
                        StepTimestamp = x.MessageParameters.ElementAt(1)
                    });

                    // Duration is the six characters starting at index 2 of the last step's
                    // timestamp read as milliseconds, e.g. "xx001234" gives 1234 ms. An empty
                    // message list makes Last throw, which lands in the catch below.
                    progressData = new AppOpenProgressData()
                    {
                        AppId = appId,
                        ConnectionId = connectionId,
                        AppOpenTime = DateTime.Now,
                        ProgressMessages = steps.ToList(),
                        AppOpenDuration = TimeSpan.FromMilliseconds(Convert.ToInt32(steps.Last().StepTimestamp.Substring(2, 6))),
                        NoData = noData
                    };
                }
                catch (Exception e)
                {
                    // Progress problems never fail the open; the app is returned with OpenData
                    // left null.
                    _logger.LogError(e, "Failed to collect progress message");
                }
            }

            return new QlikApp
            {
                App = app,
                OpenData = progressData
            };
        }

        /// <summary>
        /// Cloud and desktop configurations list bookmarks by opening the app; any other
        /// configuration asks QswService through the location.
        /// </summary>
        public async Task<AppBookmarks> GetAppBookmarks(string connectionId, string appId)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location.ServerConnectionConfiguration.IsQcs || location.ServerConnectionConfiguration.IsDesktop)
            {
                return await GetAppBookmarksUsingApp(connectionId, appId);
            }
            else
            {
                return await new QswService().GetAppBookmarks(location, appId);
            }
        }

        /// <summary>
        /// Lists bookmark ids and titles by opening the app without data under a one-off token,
        /// bypassing the cache. All errors are logged and swallowed, so the result may be empty or
        /// partial.
        /// </summary>
        public async Task<AppBookmarks> GetAppBookmarksUsingApp(string connectionId, string appId)
        {
            var result = new AppBookmarks(appId);

            IApp app = null;

            try
            {
                // noData true lists bookmarks without loading the app's data; the random token
                // keeps this session separate from every other.
                var app1 = await OpenAppCloud(appId, connectionId, true, Guid.NewGuid().ToString());
                app = app1?.App;
                if (app == null)
                {
                    // An app that failed to open yields an empty bookmark list, not an exception.
                    return result;
                }

                // Sets the process-wide RPC timeout to 180 s, affecting every later engine call,
                // not only this one.
                RpcConnection.Timeout = 180000;

                var bookmarkList = await app.GetBookmarkListAsync();

                // If any link in this chain is null the foreach throws, the outer catch logs it,
                // and the result comes back empty.
                foreach (var value in bookmarkList?.Layout?.BookmarkList?.Items)
                {
                    try
                    {
                        // The per-item try keeps one malformed bookmark from dropping the rest.
                        result.Bookmarks.Add(new AppBookmarks.Bookmark
                        {
                            Id = value.Info?.Id,
                            Title = value.Data?.Title
                        });
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(exception: ex, "Error occured while proccessing bookmark " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(exception: ex, "Error occured while collecting dimensions " + ex.Message);
            }
            finally
            {
                // Disposes the app opened for this call only; it is not shared through the cache.
                app?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns the id of the first bookmark whose title equals the given title, ignoring case
        /// under the invariant culture, or null when none matches.
        /// </summary>
        private static async Task<string> GetAppBookmarkId(IApp app, string title)
        {
            var list = await app.GetBookmarkListAsync();
            foreach (var value in list.Layout.BookmarkList.Items)
            {
                if (value.Data.Title.Equals(title, StringComparison.InvariantCultureIgnoreCase))
                {
                    return value.Info.Id;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a Qlik expression into an ExpressionNode tree, throwing ExpressionParseException
        /// with the first reported issue when the text is not correct. Runs synchronously despite
        /// the async signature.
        /// </summary>
        public async Task<ExpressionNode> ParseExpression(string expression)
        {
            var parser = new QlikParserFacade();
            var result = parser.GetTreeForText(expression, true);

            if (result.Correct)
            {
                return new ExpressionNode(result.Root);
            }
            else
            {
                // When the parser reports no issues the message is null and the exception text
                // ends after the colon.
                var message = result.Issues.FirstOrDefault()?.Message;
                throw new ExpressionParseException("Unable to parse expression: " + message);
            }
        }

        /// <summary>
        /// Returns the object's properties as printed text, using a no-data session under a fresh
        /// random token.
        /// </summary>
        public async Task<string> GetObjectProperties(string connectionId, string appId, string objectId)
        {
            // A null session token makes GetConnectionContext use a new GUID, so the cache entry
            // OpenApp creates for it is never looked up again.
            var (obj, app) = await GetConnectionContext(connectionId, appId, objectId, null, true);
            var properties = await obj.GetPropertiesAsync();
            var result = properties.PrintStructure();

            // Disposes both the object and the app; the app instance is also the one OpenApp
            // cached under that one-off key.
            obj.Dispose();
            app.Dispose();

            return result;
        }

        /// <summary>
        /// Applies JSON patches to a stored sheet object by cloning it into a session object,
        /// patching the clone, copying its properties back and saving. Errors propagate to the
        /// caller; only the stored object handle is disposed here.
        /// </summary>
        public async Task PatchObject(string connectionId, string appId, string objectId, NxPatch[] patches)
        {
            GenericObject obj = null;

            try
            {
                // open sheet obj using an App object
                var (appObj, app) = await GetConnectionContext(connectionId, appId, objectId, appId);
                obj = appObj;

                // clone sheet object using a session app
                var sessionApp = app;
                GenericObject sessionObject = sessionApp != null ? await sessionApp.CreateGenericSessionObjectAsync(await appObj?.GetPropertiesAsync()) : null;
                if (sessionObject == null)
                {
                    throw new InvalidOperationException("Session object is null"); // should not happens
                }

                // apply patches to a session sheet obj
                await sessionObject.ApplyPatchesAsync(patches);

                // copy session sheet props to app sheet object
                var properties = await sessionObject.GetPropertiesAsync();
                properties.Info.Id = String.Empty; // otherwise qliksense will return an error
                // Overwrites the stored object with the patched clone's properties; the stored
                // object keeps its own id.
                await appObj.SetPropertiesAsync(properties);

                // destroy session obj
                await app.DestroyGenericSessionObjectAsync(sessionObject.Id);

                // save our app sheet object
                var isDesktopMode = await app.Session.Hub.IsDesktopModeAsync();
                if (isDesktopMode)
                {
                    // in case of desktop engine we have to save the whole app
                    await app.DoSaveAsync();
                }
                else
                {
                    await app.SaveObjectsAsync();
                }
            }
            finally
            {
                // The app itself is not disposed because it stays in the cache for later calls.
                obj?.Dispose();
            }

        }

        /// <summary>
        /// Applies JSON patches to a master measure on a freshly opened no-data session, then saves
        /// through the measure's own session app.
        /// </summary>
        public async Task PatchMeasure(string connectionId, string appId, string measureId, NxPatch[] patches)
        {
            var (measure, _) = await GetMeasureConnectionContext(connectionId, appId, measureId);

            await measure.ApplyPatchesAsync(patches);

            // Desktop engines save the whole app; other engines save only changed objects.
            var isDesktopMode = await measure.Session.Hub.IsDesktopModeAsync();
            if (isDesktopMode)
            {
                // in case of desktop engine we have to save the whole app
                await measure.Session.App.DoSaveAsync();
            }
            else
            {
                await measure.Session.App.SaveObjectsAsync();
            }
        }
        
        /// <summary>
        /// Validates ids and the connection, opens the app through OpenApp and returns the
        /// requested generic object with its app. Every failure is logged and rethrown; a missing
        /// object becomes ArgumentException.
        /// </summary>
        private async Task<(GenericObject , IApp)> GetConnectionContext(string connectionId, string appId, string objectId, string sessionToken, bool appNodata = false)
        {
            if (string.IsNullOrEmpty(objectId))
            {
                // Empty or null objectId and appId are rejected before any connection work.
                throw new ArgumentNullException("Object id should be specified.");
            }

            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentNullException($"App id should be specified.");
            }

            // Checks only that the connection exists; OpenApp resolves it again, this time with
            // the app id.
            var location = await _connectionService.GetConnectionAsync(connectionId);            
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            try
            {
                RpcConnection.Timeout = 180000;

                IApp app;
                try
                {
                    // An empty or null token is replaced by a new GUID, which gives the call its
                    // own cache key.
                    var qlikApp = await OpenApp(appId, connectionId, appNodata, string.IsNullOrEmpty(sessionToken) ? Guid.NewGuid().ToString() : sessionToken);

                    app = qlikApp?.App;

                    if (app == null)
                    {
                        throw new ArgumentException("Unable to build an app connection: " + appId);
                    }
                }
                catch (Exception)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }

                try
                {
                    var obj = await app.GetGenericObjectAsync(objectId);
                    
                    return (obj, app);
                }
                catch (Exception ex)
                {
                    // A NullReferenceException two levels down is taken to mean the engine found
                    // no object with that id.
                    if (ex.InnerException?.InnerException is NullReferenceException)
                    {
                        throw new ArgumentException("Unable to find a valid object with id " + objectId);
                    }
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows everything, including the ArgumentExceptions built above.
                _logger.LogError(ex, "Failed to get an object context " + ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Opens a fresh no-data session keyed by the app id and returns the requested master
        /// measure with its app; a missing measure becomes ArgumentException.
        /// </summary>
        private async Task<(GenericMeasure, IApp)> GetMeasureConnectionContext(string connectionId, string appId, string id)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                // forceNew always opens a new session, which is then cached under the same key as
                // other calls using appId as token.
                var qlikApp = await OpenApp(appId, connectionId, true, appId, true);
                app = qlikApp?.App;
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            try
            {
                var obj = await app.GetGenericMeasureAsync(id);
                
                return (obj, app);
            }
            catch (Exception ex)
            {
                // Also catches a direct NullReferenceException, which is what the call above
                // throws when OpenApp returned null and app is null.
                if (ex.InnerException?.InnerException is NullReferenceException || ex is NullReferenceException)
                {
                    throw new ArgumentException("Unable to find a valid item with id " + id);
                }
                throw;
            }
        }

        /// <summary>
        /// Creates a master measure and saves the app, returning the new id or null. Unless
        /// allowDuplicate is true, an existing measure with the same trimmed title makes it throw
        /// ArgumentException before anything is created.
        /// </summary>
        public async Task<string> CreateMeasure(string connectionId, string appId, MeasureProperties properties, bool allowDuplicate = false)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                var app1 = await OpenApp(appId, connectionId, true, appId, true);
                app = app1?.App;
                if (app == null)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            if (!allowDuplicate)
            {
                // The title is trimmed before the check, so "Revenue " and "Revenue" are treated
                // as the same name.
                var name = properties.MetaDef.Get<string>(QixConstants.NxProperties.QNTITLE).Trim();
                var duplicate = await GetMeasure(app, name);
                if (duplicate != null)
                {
                    throw new ArgumentException("Duplicate measure name is not allowed: " + name);
                }
            }

            // Creation happens first and the save call follows; an exception while saving leaves
            // the measure created in the session.
            var result = await app.CreateGenericMeasureAsync(properties);

            var isDesktopMode = await app.Session.Hub.IsDesktopModeAsync();
            if (isDesktopMode)
            {
                // in case of desktop engine we have to save the whole app
                await app.DoSaveAsync();
            }
            else
            {
                await app.SaveObjectsAsync();
            }

            // Null when the engine returned no object or no info.
            return result?.Info?.Id;
        }

        /// <summary>
        /// Looks up a master measure by label through the engine, returning what
        /// GetMeasureWithLabelAsync returns.
        /// </summary>
        private static async Task<GenericMeasure> GetMeasure(IApp app, string label)
        {
            return await app.GetMeasureWithLabelAsync(label);
        }

        /// <summary>
        /// Reads the measure's properties and converts them through a JSON object into
        /// MeasureProperties, so only matching fields carry over.
        /// </summary>
        public async Task<MeasureProperties> GetMeasureProperties(string connectionId, string appId, string id)
        {
            var (obj, _) = await GetMeasureConnectionContext(connectionId, appId, id);
            var properties = await obj.GetPropertiesAsync();
            var json = properties.GetJObject();

            return json.ToObject<MeasureProperties>();
        }

        /// <summary>
        /// Finds a master dimension by exact, case-sensitive title, unlike the case-insensitive
        /// bookmark lookup. Listing the dimensions is bounded to 60 s and the list object is
        /// disposed when the method exits.
        /// </summary>
        private static async Task<GenericDimension> GetDimension(IApp app, string title)
        {
            using var list = await app.GetDimensionListAsync().WaitAsync(TimeSpan.FromSeconds(60));
            var layout = await list.GetLayoutAsync();

            var item = layout.DimensionList.Items.FirstOrDefault(x => x.Data.Title == title);

            if (item != null)
            {
                return await app.GetGenericDimensionAsync(item.Info.Id);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes a master measure and saves. Unlike create and patch it does not force a new
        /// session, so it can reuse the no-data session they cached under the app id.
        /// </summary>
        public async Task DeleteMeasure(string connectionId, string appId, string id)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                var app1 = await OpenApp(appId, connectionId, true, appId);
                app = app1?.App;
                if (app == null)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            try
            {
                await app.DestroyGenericMeasureAsync(id);

                var isDesktopMode = await app.Session.Hub.IsDesktopModeAsync();
                if (isDesktopMode)
                {
                    // in case of desktop engine we have to save the whole app
                    await app.DoSaveAsync();
                }
                else
                {
                    await app.SaveObjectsAsync();
                }
            }
            catch (Exception ex)
            {
                // A missing id is treated as already deleted: the method returns silently and no
                // save is done.
                if (ex.InnerException?.InnerException is NullReferenceException || ex is NullReferenceException)
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Reads the dimension's properties and converts them through a JSON object into
        /// DimensionProperties.
        /// </summary>
        public async Task<DimensionProperties> GetDimensionProperties(string connectionId, string appId, string id)
        {
            var (obj, _) = await GetDimensionConnectionContext(connectionId, appId, id);
            var properties = await obj.GetPropertiesAsync();
            var json = properties.GetJObject();

            return json.ToObject<DimensionProperties>();
        }

        /// <summary>
        /// Picks the reload log source by location type: a QcsService instance for cloud, static
        /// QswService calls for on-premises; any other type yields an empty sequence. A missing
        /// connection throws ArgumentException.
        /// </summary>
        public async Task<IEnumerable<ScriptLogMeta>> GetReloadLogs(string connectionId, string appId)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId) ?? throw new ArgumentException("Unable to get connection: " + connectionId);

            if (location.IsQcsLocation())
            {
                return await new QcsService().GetReloadScriptLogs(location, appId);
            }
            else if (location.IsQswLocation())
            {
                return await QswService.GetReloadScriptLogs(location, appId);
            }
            else
            {
                return Enumerable.Empty<ScriptLogMeta>();
            }
        }

        /// <summary>
        /// Same routing as GetReloadLogs, but an unsupported location returns content carrying an
        /// error instead of throwing.
        /// </summary>
        public async Task<ScriptLogContent> GetReloadLogContent(string connectionId, string appId)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId) ?? throw new ArgumentException("Unable to get connection: " + connectionId);

            if (location.IsQcsLocation())
            {
                return await new QcsService().GetReloadScriptLogContent(location, appId);
            }
            else if (location.IsQswLocation())
            {
                return await QswService.GetReloadScriptLogContent(location, appId);
            }
            else
            {
                // The error names the connection type, e.g. "Unknown location Desktop" for a type
                // named Desktop.
                return new ScriptLogContent { Error = $"Unknown location {location.ServerConnectionConfiguration.ConnectionType}" };
            }

        }

        /// <summary>
        /// Dimension counterpart of GetMeasureConnectionContext: fresh no-data session keyed by the
        /// app id, with a missing dimension or null app reported as ArgumentException.
        /// </summary>
        private async Task<(GenericDimension, IApp)> GetDimensionConnectionContext(string connectionId, string appId, string id)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                var qlikApp = await OpenApp(appId, connectionId, true, appId, true);
                app = qlikApp?.App;
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            try
            {
                var obj = await app.GetGenericDimensionAsync(id);

                return (obj, app);
            }
            catch (Exception ex)
            {
                if (ex.InnerException?.InnerException is NullReferenceException || ex is NullReferenceException)
                {
                    throw new ArgumentException("Unable to find a valid item with id " + id);
                }
                throw;
            }
        }

        /// <summary>
        /// Creates a master dimension and saves, returning its id or null. Unless allowDuplicate is
        /// true, an existing dimension with exactly the same trimmed title makes it throw
        /// ArgumentException.
        /// </summary>
        public async Task<string> CreateDimension(string connectionId, string appId, DimensionProperties properties, bool allowDuplicate = false)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                var app1 = await OpenApp(appId, connectionId, true, appId, true);
                app = app1?.App;
                if (app == null)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            if (!allowDuplicate)
            {
                var name = properties.MetaDef.Get<string>(QixConstants.NxProperties.QNTITLE).Trim();
                // Uses the exact, case-sensitive title comparison in GetDimension, so "region"
                // does not block a new "Region".
                var duplicate = await GetDimension(app, name);
                if (duplicate != null)
                {
                    throw new ArgumentException("Duplicate dimension name is not allowed: " + name);
                }
            }

            var result = await app.CreateGenericDimensionAsync(properties);

            var isDesktopMode = await app.Session.Hub.IsDesktopModeAsync();
            if (isDesktopMode)
            {
                // in case of desktop engine we have to save the whole app
                await app.DoSaveAsync();
            }
            else
            {
                await app.SaveObjectsAsync();
            }

            return result?.Info?.Id;
        }

        /// <summary>
        /// Deletes a master dimension and saves, reusing a cached no-data session for the app id
        /// when one is alive.
        /// </summary>
        public async Task DeleteDimension(string connectionId, string appId, string id)
        {
            var location = await _connectionService.GetConnectionAsync(connectionId);
            if (location == null)
            {
                throw new ArgumentException("Unable to get connection: " + connectionId);
            }

            RpcConnection.Timeout = 180000;

            IApp app;
            try
            {
                var app1 = await OpenApp(appId, connectionId, true, appId);
                app = app1?.App;
                if (app == null)
                {
                    throw new ArgumentException("Unable to build an app connection: " + appId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentException("Unable to build an app connection: " + appId);
            }

            try
            {
                await app.DestroyGenericDimensionAsync(id);

                var isDesktopMode = await app.Session.Hub.IsDesktopModeAsync();
                if (isDesktopMode)
                {
                    // in case of desktop engine we have to save the whole app
                    await app.DoSaveAsync();
                }
                else
                {
                    await app.SaveObjectsAsync();
                }
            }
            catch (Exception ex)
            {
                // A missing dimension id returns without error and without saving.
                if (ex.InnerException?.InnerException is NullReferenceException || ex is NullReferenceException)
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Applies JSON patches to a master dimension on a fresh no-data session and saves through
        /// the dimension's session app, whole app on desktop and objects only elsewhere.
        /// </summary>
        public async Task PatchDimension(string connectionId, string appId, string dimensionId, NxPatch[] patches)
        {
            var (dimension, _) = await GetDimensionConnectionContext(connectionId, appId, dimensionId);

            await dimension.ApplyPatchesAsync(patches);

            var isDesktopMode = await dimension.Session.Hub.IsDesktopModeAsync();
            if (isDesktopMode)
            {
                // in case of desktop engine we have to save the whole app
                await dimension.Session.App.DoSaveAsync();
            }
            else
            {
                await dimension.Session.App.SaveObjectsAsync();
            }
        }
    }

}
