/*
 * Runs one metadata collection for a Qlik app and then analyzes the result. It checks licensing
 * and object limits, opens the app through a thread-safe provider, and applies an optional
 * bookmark. A fixed sequence of per-area collectors then fills one shared MetaModel, which is
 * saved before the analyzer runs. Shared state lives in the Collector record (status, progress,
 * timings, step timers, cancellation source) and in MetaModelCollected, and lazily loaded lookups
 * are resolved on first use. Collect is the main entry point because it creates the cancellation
 * source and the lazy loaders that later steps read.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using NLog;
using Qlik.Engine;
using Qlik.Sense.Client.Visualizations;
using Ixlalix.Service.Helpers;
using Ixlalix.Service.MetaAnalyzers;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.QlikAppMetada;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;
using System.Diagnostics;
namespace Ixlalix.Service.MetaCollectors;

/// <summary>
/// One instance serves one Collector record; when the record already carries a MetaModel, the
/// sheet, sheet object and viz object steps are skipped for any of those lists that are already
/// set.
/// </summary>
public class MetaCollector {
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    private readonly Collector _collector;
    private readonly LocationFacade? _locationFacade;
    private readonly ICollectionRepository _collectionRepository;
    private readonly IApplicationService _applicationService;
    private readonly string _connectionId;
    /// <summary>
    /// Assigned only in Connect, so PrepareCollection and the personal-sheet check depend on
    /// Connect having run first.
    /// </summary>
    private FeatureGovernor _featureGovernor;
    private readonly ThreadSafeAppProvider _appProvider;
    private readonly AppWrapper _appWrapper;
    /// <summary>
    /// These lazy fields are rebuilt by InitializeLazyLoads on each Collect, and stay null until
    /// then, so reading their wrapper properties before Collect throws.
    /// </summary>
    private Lazy<List<string>> _sheetObjectIds;
    private Lazy<List<SheetObjectMeta>> _masterObjects;
    private Lazy<List<string>> _collectedSheetObjectIds;
    private Lazy<List<string>> _extensions;
    private Lazy<AppReloadMetadata> _reloadMetadata;
    private Lazy<List<QlikSaasIdentity>> _users;
    private Lazy<List<DerivedFields>> _derivedFields;
    /// <summary>
    /// Holds the outcome message from ApplyBookmark, such as an applied, not-found or timeout text;
    /// it is passed on to the calc time collector.
    /// </summary>
    private string _bookmarkResult = string.Empty;
    /// <summary>
    /// Set only when the bookmark was actually applied and otherwise left empty; sheet, viz
    /// expression and calc time collectors receive it.
    /// </summary>
    private string _appliedBookmarkId = string.Empty;

    // ReSharper disable once ConvertToPrimaryConstructor
    public MetaCollector(

         LocationFacade locationFacade,
        Collector collector, ICollectionRepository collectionRepository, IApplicationService applicationService, string connectionId) 
    {
        _collector = collector;


        // Only the repository is checked for null here; the other dependencies are stored as
        // given.
        _collectionRepository = collectionRepository ?? throw new ArgumentException(nameof(collectionRepository));
        _applicationService = applicationService;
        _locationFacade = locationFacade;
        _connectionId = connectionId;
        logger.Info("Collecting meta for " + collector.AppId);

        // A new model starts a fresh run with status NotStarted; an existing model is reused so
        // already filled lists survive and their steps are skipped.
        if (_collector.MetaModel == null) {
            _collector.CreatedDateTime = DateTime.Now;
            MetaModelCollected = new() { CollectorVersion = ProductInfo.Version };
            _collector.MetaModel = MetaModelCollected;
            _collector.Status = CollectorStatus.NotStarted;
        } else {
            MetaModelCollected = _collector.MetaModel;
        }

        // Both fields are overwritten for new and reused models alike; without a location facade
        // the platform falls back to QSEWindows.
        MetaModelCollected.CollectorId = collector.Id;
        MetaModelCollected.QlikPlatform = _locationFacade?.QlikPlatform ?? QlikPlatform.QSEWindows;
        // The provider receives the opener, the timeout in seconds and the three-argument
        // AddError, so app-provider failures mark the whole collector as failed; the app is not
        // opened here but on the first GetAppAsync call.
        _appProvider = new ThreadSafeAppProvider(OpenAppInAnalysisMode, CollectorOptions.QlikEngineTimeout, AddError);
        _appWrapper = new AppWrapper(_appProvider.GetAppAsync);
    }

    /// <summary>
    /// Fifteen selectors whose non-null count drives collection progress. Keys, Script,
    /// ExpressionBNF and States are not listed, so filling them does not move the progress value.
    /// </summary>
    private static readonly Func<MetaModel, object>[] MetaModelProps = [
        model => model.AppInfo,
        model => model.Bookmarks,
        model => model.Fields,
        model => model.Lineage,
        model => model.MasterDimensions,
        model => model.MasterMeasures,
        model => model.SheetObjects,
        model => model.Sheets,
        model => model.TableFields,
        model => model.Tables,
        model => model.Variables,
        model => model.VizObjectDimensions,
        model => model.VizObjectExpressions,
        model => model.VizObjects,
        model => model.CalcTimes
    ];

    private CollectorOptions CollectorOptions => _collector?.CollectorOptions;

    /// <summary>
    /// The option is read as seconds, so a value of 30 gives a timeout of 00:00:30 for every
    /// collector that takes one.
    /// </summary>
    private TimeSpan DefaultCollectorTimeout => TimeSpan.FromSeconds(CollectorOptions.QlikEngineTimeout);

    /// <summary>
    /// whether the connection goes to Qlik Cloud
    /// </summary>
    /// <returns></returns>
    private bool IsServerVirtualProxy() {
        // Evaluates to false when there is no location facade.
        return _locationFacade?.ServerConnectionConfiguration.ConnectionType == ServerConnectionType.QlikSaaS;
    }

    public string AppId {
        get { return _collector.AppId; }
    }

    /// <summary>
    /// Each wrapper property forces its lazy loader on first read, so the first caller pays for the
    /// load, which may include a blocking engine or service call.
    /// </summary>
    private List<string> SheetObjectIds => _sheetObjectIds.Value;

    private List<SheetObjectMeta> MasterObjects => _masterObjects.Value;

    /// <summary>
    /// Forces the master object load and returns only the ids, in the order they were discovered.
    /// </summary>
    private List<string> MasterObjectIds() {
        return _masterObjects.Value.Select(x => x.ObjectId).ToList();
    }

    private List<string> CollectedSheetObjectIds => _collectedSheetObjectIds.Value;

    private List<string> Extensions => _extensions.Value;

    private AppReloadMetadata ReloadMetadata => _reloadMetadata.Value;

    private List<QlikSaasIdentity> Users => _users.Value;

    private List<DerivedFields> DerivedFieldNames => _derivedFields.Value;

    public MetaModel MetaModelCollected { get; set; }

    /// <summary>
    /// Arguments are the collector id, progress from 0 to 1, the current status and the current
    /// error message.
    /// </summary>
    public event Action<string, decimal, CollectorStatus, string?>? ProgressChanged;

    /// <summary>
    /// Changes only the status and raises no progress event.
    /// </summary>
    public void SetQueued() {
        _collector.Status = CollectorStatus.Queued;
    }

    /// <summary>
    /// Determines actions done when connection is to be established.
    /// </summary>
    /// <returns>Async </returns>
    public async Task Collect() {
        // Order matters: the cancellation source and lazies must exist before Connect, because
        // Connect may read SheetObjectIds and later steps pass the token to every collector.
        Trace("Start");

        _collector.CancellationTokenSource = new CancellationTokenSource();
        InitializeLazyLoads();

        try {
            // A false result leaves whatever status Connect set (Error for license and
            // object-limit cases) and reports progress 1 so listeners stop waiting.
            var canContinue = await Connect();

            if (!canContinue) {
                UpdateProgress(1M);
                return;
            }

            // Cancellation is checked between phases; the resulting OperationCanceledException is
            // handled by the catch block below.
            CheckCancellation();
            await PrepareCollection();
            CheckCancellation();
            await CollectStepByStep();
           
            // The status is set to Collected and the error cleared before saving, so the stored
            // record reflects a finished collection.
            _collector.Status = CollectorStatus.Collected;
            _collector.ErrorMessage = string.Empty;
            _collector.CollectionEnd = DateTime.Now;

            // Saving before analysis keeps the collected data even if Analyze later throws.
            await _collectionRepository.SaveCollection(_collector, MetaModelCollected);
            CheckCancellation();
            await Analyze();
            // Close clears the event subscribers, so progress events raised after this point reach
            // no listener.
            Close();
        } catch (Exception ex) {
            // Cancellation only logs and keeps the current status; any other exception marks the
            // collector Error with the exception message.
            if (ex is OperationCanceledException oce) {
                logger.Info("Collection cancelled: " + _collector?.Id + " . App name: " + _collector.AppName);
            } else {
                logger.Error(ex, "Error during collection: " + ex.Message);
                _collector.Status = CollectorStatus.Error;
                _collector.ErrorMessage = ex.Message;
            }
            // With status Error the default arm yields 0; after a cancellation during collecting
            // the value is half the filled-property ratio.
            UpdateProgress(CalculateProgress(0, 1));
        }  finally {
            // The source is disposed and nulled here as well as in Close; the null-conditional
            // call makes the second dispose a no-op.
            _collector.CancellationTokenSource?.Dispose();
            _collector.CancellationTokenSource = null;
        }
        Trace("End");
    }

    /// <summary>
    /// Records version, timing and connection details, then moves the status to Collecting so
    /// CalculateProgress switches to the collection formula.
    /// </summary>
    private async Task PrepareCollection() {
        _collector.CollectorVersion = ProductInfo.Version;
        _collector.CollectionStart = DateTime.Now;
        _collector.QlikEngineVersion = _locationFacade?.GetEngineVersion();
        _collector.ServerConnectionType = _locationFacade?.ServerConnectionConfiguration.ConnectionType.ToString();
        _collector.HubUrl = _locationFacade?.ServerConnectionConfiguration.GetProxyUrl();
        _collector.ConnectionUserId = _locationFacade?.AuthenticatedUser();
        _collector.CollectorIsLicensed = _featureGovernor.IsLicensed;
        _collector.Status = CollectorStatus.Collecting;
        _collector.CollectorTaskLimit = DefaultCollectorTaskLimit(CollectorOptions);
        // The bookmark is applied before current selections are read, so the recorded selections
        // include the bookmark's effect.
        _bookmarkResult = await ApplyBookmark();
        _collector.CurrentSelections = QlikAppUtility.GetCurrentSelections(await _appWrapper.GetAppAsync());
        // Fixed starting value of 0.01 for the preparation phase, independent of the status
        // formula.
        UpdateProgress(.01M);
        logger.Info($"Collection started: {_collector?.Id}. Version: {ProductInfo.Version}. Task limit: {_collector.CollectorTaskLimit}");
    }

    private int DefaultCollectorTaskLimit(CollectorOptions collectorOptions) {
        // The configured limit is raised to at least 1, doubled for Qlik Cloud, then capped at 10.
        // Examples: 0 gives 1; 4 on Qlik Cloud gives 8; 6 on Qlik Cloud gives 12, capped to 10.
        var collectorTaskLimit = Math.Max(1, collectorOptions.CollectorTaskLimit);
        if (IsServerVirtualProxy()) {
            collectorTaskLimit *= 2;
        }
        return Math.Min(10, collectorTaskLimit);
    }

    private void InitializeLazyLoads() {
        // Several loaders wrap async work with .Result, blocking the first reader until the load
        // completes.
        _extensions = new(() => LoadExtensions().Result);
        _reloadMetadata = new(LoadAppReloadMetadata);
        _sheetObjectIds = new(() => LoadSheetObjectIds().Result);
        _masterObjects = new(() => LoadMasterObjects().Result);
        // Reads SheetObjectIds through GetSheetObjectIds, so both lists come from the same single
        // sheet object collection.
        _collectedSheetObjectIds = new(GetSheetObjectIds);
        _users = new(LoadUserIdentities);
        _derivedFields = new(LoadDerivedFields);
    }

    private async Task<bool> Connect() {
        // Checks run in order: product license, Qlik entitlement, app open, then object limit; the
        // first failing check ends the connection attempt.
        _featureGovernor = new FeatureGovernor();
        if (!_featureGovernor.AllowAnalysis(_collector.AppId)) {
            _collector.Status = CollectorStatus.Error;
            _collector.ErrorMessage = CollectorErrors.LicenseProblem;
            return false;
        }


        if (_locationFacade.ServerConnectionConfiguration.UsesQlikLicense && _locationFacade.HasQlikLicense() == false) {
            _collector.Status = CollectorStatus.Error;
            _collector.ErrorMessage = CollectorErrorMessages.NoEntitlement;
            return false;
        }

        var app = await _appWrapper.GetAppAsync();
        // A null app returns false without setting a status or message here.
        if (app == null)
            return false;

        // A limit of 0 or less disables the check. Reading SheetObjectIds here collects sheet
        // objects and master objects early, filling MetaModelCollected.SheetObjects. Example:
        // limit 500 with 620 objects fails with that count in the message.
        if (_featureGovernor.SheetObjectLimit > 0 && SheetObjectIds.Count > _featureGovernor.SheetObjectLimit) {
            _collector.Status = CollectorStatus.Error;
            _collector.ErrorMessage = $"Too many objects. Object count: {SheetObjectIds.Count}. Limit of: {_featureGovernor.SheetObjectLimit}";

            return false;
        }

        return true;
    }

    public async Task Analyze() {
        Trace("Start");
        // Runs only when collection did not fail; a reused model can be analyzed by calling this
        // method directly.
        if (_collector.Status == CollectorStatus.Error)
            return;
        // Creates a source when Analyze runs without a preceding Collect.
        _collector.CancellationTokenSource ??= new();
        _collector.AnalysisVersion = ProductInfo.Version;
        _collector.AnalysisStart = DateTime.Now;

        _collector.Status = CollectorStatus.Analyzing;
        UpdateProgress();

        // The analyzer receives the delegate list of ProgressChanged as it is at this moment, so
        // later subscriptions do not reach it.
        var analyzer = new MetaAnalyzer(MetaModelCollected, _collector, ProgressChanged, _collector.CancellationTokenSource);
        await analyzer.Analyze();
        _collector.FlagCount = MetaModelCollected.AnalysisFlags.Count;
        // Flags are grouped by their type; flags [A, A, B] produce counts A=2 and B=1.
        _collector.FlagTypeCounts = [.. MetaModelCollected.AnalysisFlags.GroupBy(x => x.Flag).Select(c => new Collector.FlagTypeCount { Type = c.Key, Count = c.Count() })];



        

        // Table and row counts skip synthetic tables, the field count skips system fields, and
        // calc time is the sum over all measured objects.
        _collector.CollectorAppMeta = new CollectorAppMeta {
            StaticByteSize = MetaModelCollected.StaticByteSize,
            TableCount = MetaModelCollected.Tables.Count(x => !x.IsSynthetic),
            RowCount = MetaModelCollected.Tables.Where(x => !x.IsSynthetic).Sum(x => x.NoOfRows),
            FieldCount = MetaModelCollected.Fields.Count(x => !x.IsSystem),
            CalcTime = MetaModelCollected.CalcTimes.Sum(x => x.CalcTime),
            Published = MetaModelCollected.AppInfo.Published,
            PublishedSheetCount = MetaModelCollected.Sheets.Count(x => x.Published),
            UnPublishedSheetCount = MetaModelCollected.Sheets.Count(x => !x.Published),
        };
        
        // A viz object counts as published or unpublished by its sheet id; one whose sheet id
        // matches no sheet, such as a master object, counts in neither total.
        var sheetIdIsPublished = MetaModelCollected.Sheets.Where(x => x.Published).Select(x => x.Id);
        _collector.CollectorAppMeta.PublishedVizCount = MetaModelCollected.VizObjects.Count(x => sheetIdIsPublished.Contains(x.SheetId));
        var sheetIdIsUnPublished = MetaModelCollected.Sheets.Where(x => !x.Published).Select(x => x.Id);
        _collector.CollectorAppMeta.UnPublishedVizCount = MetaModelCollected.VizObjects.Count(x => sheetIdIsUnPublished.Contains(x.SheetId));
        _collector.KpiView = MetaModelCollected.KpiView;
        // For records collected before version "2.0.19" the peak reload memory is copied from the
        // app meta, falling back to -1 when no value is present.
        if(Util.IsVersionBefore(_collector.CollectorVersion, "2.0.19")) {
            _collector.KpiView.ReloadPeakMemoryBytes = _collector.CollectorAppMeta?.ReloadPeakMemoryBytes ?? -1;
        }

        // The record is persisted while still marked Collected, before the in-memory status
        // becomes Success.
        WriteLastResult();
        _collector.Status = CollectorStatus.Success;
        UpdateProgress();
        // The Success progress event is raised before the end times are set, so listeners see them
        // unset at that moment.
        _collector.AnalysisEnd = DateTime.Now;
        _collector.CompletedDateTime = DateTime.Now;

        Trace("End");
    }

    private void WriteLastResult() {
        // The status is swapped to Collected only for the save and then restored, so the stored
        // record shows Collected while the instance continues with its own status.
        var currentState = _collector.Status;
        _collector.Status = CollectorStatus.Collected;
        _collectionRepository.UpdateCollector(_collector);
        _collector.Status = currentState;
    }

    private async Task<IApp?> OpenApp() {
        // Differs from OpenAppInAnalysisMode only in the last argument; this session is opened
        // separately from the provider's app and used just for the script step.
        var result = await _applicationService.OpenApp(AppId, _connectionId, false, Guid.NewGuid().ToString(), true);

        return result.App;

    }

    private async Task CollectStepByStep() {
        // Each step follows the same pattern: start the step timer, run the collector with the
        // token, store results, append its errors, stop the timer with a count, then
        // UpdateProgress, which also checks cancellation. App info comes first because its
        // section-access and published flags feed later steps.
        var concurrentTasks = _collector.CollectorTaskLimit;
        CollectorStep("Collecting app info");
        // Passing ReloadMetadata and Extensions forces both lazy loads here if nothing read them
        // earlier.
        var(appInfo, states, collectorErrors) = await AppInfoCollector.CollectAsync(await _appWrapper.GetAppAsync(), AppId,_collector?.QlikEngineVersion,
            ReloadMetadata, Extensions, _appProvider.OpenData, GetAppIdentifier(AppId), _collector.CancellationTokenSource.Token);
        MetaModelCollected.AppInfo = appInfo;
        // Existing states are replaced only when the collector returned at least one.
        if(states != null && states.Any()) MetaModelCollected.States = states.ToList();
        MetaModelCollected.CollectorErrors.AddRange(collectorErrors);
        _collector.AppName = MetaModelCollected.AppInfo?.Title;
        _collector.SpaceOrStream =  MetaModelCollected.AppInfo?.SpaceOrStream;
        CollectorStep("Collecting app info", 1);
        UpdateProgress();


        CollectorStep("Collecting expressions");
        var app = await _appWrapper.GetAppAsync();
        var (expressions, bneErrors) = await BNFCollector.CollectAsync(_locationFacade, app, _collector?.QlikEngineVersion, _collector.CancellationTokenSource.Token);
        MetaModelCollected.ExpressionBNF = expressions;
        MetaModelCollected.CollectorErrors.AddRange(bneErrors);
        CollectorStep("Collecting expressions", MetaModelCollected.ExpressionBNF?.Definitions?.Count ?? 0);
        UpdateProgress();


        CollectorStep("Collecting bookmarks");

        // Reading Users loads identities, which is done only for Qlik Cloud connections; elsewhere
        // the resolver gets an empty list.
        var ownerResolver = new OwnerResolver(IsServerVirtualProxy(), Users); 
        var (bookmarks, miscExpressions, bookmarkErrors) = await BookmarksCollector.CollectAsync(_appWrapper,ownerResolver, CollectorOptions, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Bookmarks = bookmarks.ToList();
        MetaModelCollected.MiscExpressions.AddRange(miscExpressions);
        MetaModelCollected.CollectorErrors.AddRange(bookmarkErrors);
        CollectorStep("Collecting bookmarks", MetaModelCollected.Bookmarks.Count);
        UpdateProgress();

        // Reading DerivedFieldNames forces the derived field lookup, which blocks on the app.
        MetaModelCollected.DerivedFields = DerivedFieldNames;

        CollectorStep("Collecting fields");
        // Section access is treated as false when app info is missing.
        var(fields, fieldErrors) = await FieldsCollector.CollectAsync(_appWrapper, DefaultCollectorTimeout, concurrentTasks,
            ReloadMetadata, MetaModelCollected.AppInfo?.HasSectionAccess ?? false, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Fields = fields.ToList();
        MetaModelCollected.CollectorErrors.AddRange(fieldErrors);
        CollectorStep("Collecting fields", MetaModelCollected.Fields.Count);
        UpdateProgress();


        CollectorStep("Collecting lineages");
        var(lineage, lineageErrors) = await LineageCollector.CollectAsync(_appWrapper, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Lineage = lineage;
        MetaModelCollected.CollectorErrors.AddRange(lineageErrors);
        CollectorStep("Collecting lineages", MetaModelCollected.Lineage.LineageMetas.Count);
        UpdateProgress();


        CollectorStep("Collecting dimensions");
        var(masterDimensions, dimensionExpressions, dimensionsExpressionErrors) = await MasterDimensionsCollector.CollectAsync(_appWrapper,
            DefaultCollectorTimeout, concurrentTasks, _collector.CancellationTokenSource.Token);
        MetaModelCollected.MasterDimensions = masterDimensions.ToList();
        MetaModelCollected.MiscExpressions.AddRange(dimensionExpressions);
        MetaModelCollected.CollectorErrors.AddRange(dimensionsExpressionErrors);
        CollectorStep("Collecting dimensions", MetaModelCollected.MasterDimensions.Count);
        UpdateProgress();


        CollectorStep("Collecting measures");
        var(masterMeasures, masterMeasureErrors) = await MasterMeasuresCollector.CollectAsync(_appWrapper,
            DefaultCollectorTimeout, concurrentTasks, _collector.CancellationTokenSource.Token);
        MetaModelCollected.MasterMeasures = masterMeasures.ToList();
        MetaModelCollected.CollectorErrors.AddRange(masterMeasureErrors);
        CollectorStep("Collecting measures", MetaModelCollected.MasterMeasures.Count);
        UpdateProgress();
        

        CollectorStep("Collecting sheet objects");
        // When Connect already triggered sheet object collection, this returns the existing list
        // instead of collecting again.
        await CollectSheetObjects();
        CollectorStep("Collecting sheet objects", MetaModelCollected.SheetObjects.Count);
        UpdateProgress();

        if (MetaModelCollected.Sheets == null) {
            CollectorStep("Collecting sheets");

            // The sheet id list includes "*" entries for master objects and repeats ids that hold
            // several objects.
            var(sheets, sheetExpressions, sheetActions, sheetsExpressionErrors) = await SheetsCollector.CollectAsync(await _appWrapper.GetAppAsync(), DefaultCollectorTimeout,
                concurrentTasks, new OwnerResolver(IsServerVirtualProxy(), Users), _collector.CancellationTokenSource.Token, CollectorOptions, _appliedBookmarkId, await GetSheetObjectSheetIds());
            MetaModelCollected.Sheets = sheets.ToList();
            MetaModelCollected.SheetExpressions.AddRange(sheetExpressions);
            MetaModelCollected.Actions.AddRange(sheetActions);
            MetaModelCollected.CollectorErrors.AddRange(sheetsExpressionErrors);
            // With the personal-sheets feature off and a published app, unpublished sheets are
            // dropped; RemoveAll returns how many went, and that number is stored.
            if (_featureGovernor.PersonalSheets == false && MetaModelCollected.AppInfo.Published) {
                _collector.UnProcessedPersonalSheets = MetaModelCollected.Sheets.RemoveAll(x => !x.Published);
            }
            CollectorStep("Collecting sheets", MetaModelCollected.Sheets.Count);
            UpdateProgress();
        }

        CollectorStep("Collecting fields in tables");
        app = await _appWrapper.GetAppAsync();
        var (tableFields, tableFieldErrors) = await TableFieldsCollector.CollectAsync(app, DefaultCollectorTimeout, _collector.CancellationTokenSource.Token);
        MetaModelCollected.TableFields = tableFields.ToList();
        MetaModelCollected.CollectorErrors.AddRange(tableFieldErrors);
        CollectorStep("Collecting fields in tables", MetaModelCollected.TableFields.Count);
        UpdateProgress();


        CollectorStep("Collecting tables");
        app = await _appWrapper.GetAppAsync();

        var (tables, tableErrors) = await TablesCollector.CollectAsync(app, DefaultCollectorTimeout,
            ReloadMetadata, MetaModelCollected.AppInfo?.HasSectionAccess ?? false, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Tables = tables.ToList();
        MetaModelCollected.CollectorErrors.AddRange(tableErrors);
        CollectorStep("Collecting tables", MetaModelCollected.Tables.Count);
        UpdateProgress();


        CollectorStep("Collecting keys");
        app = await _appWrapper.GetAppAsync();
        var (keys, keyErrorState) = await KeysCollector.CollectAsync(app, DefaultCollectorTimeout, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Keys = keys.ToList();
        MetaModelCollected.CollectorErrors.AddRange(keyErrorState);
        CollectorStep("Collecting keys", MetaModelCollected.Keys.Count);
        UpdateProgress();


        CollectorStep("Collecting variables");
        var(variables, variableErrors) = await VariablesCollector.CollectAsync(_appWrapper, DefaultCollectorTimeout, concurrentTasks, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Variables = variables.ToList();
        MetaModelCollected.CollectorErrors.AddRange(variableErrors);
        CollectorStep("Collecting variables", MetaModelCollected.Variables.Count);
        UpdateProgress();


        if (MetaModelCollected.VizObjects == null) {
            CollectorStep("Collecting viz objects");
            // CollectedSheetObjectIds already contains master object ids, because master objects
            // are appended to the sheet object list; master ids are also passed separately.
            var (vizObjects, vizActions, vizErrors) = await VizObjectsCollector.CollectAsync(_appWrapper, CollectedSheetObjectIds, MasterObjectIds(), Extensions, concurrentTasks, _collector.CancellationTokenSource.Token);

            MetaModelCollected.VizObjects = vizObjects.ToList();
            MetaModelCollected.Actions.AddRange(vizActions);
            MetaModelCollected.CollectorErrors.AddRange(vizErrors);
            CollectorStep("Collecting viz objects", MetaModelCollected.VizObjects.Count);
            UpdateProgress();
        }

        CollectorStep("Collecting viz object dimensions");
        var (vizDimensions , vizDimErrors) = await VizObjectDimensionsCollector.CollectAsync(_appWrapper, CollectedSheetObjectIds,
            DefaultCollectorTimeout, concurrentTasks, CollectorOptions.IncludeDisabledProperties, _collector.CancellationTokenSource.Token);

        MetaModelCollected.VizObjectDimensions = vizDimensions.ToList();
        MetaModelCollected.CollectorErrors.AddRange(vizDimErrors);
        CollectorStep("Collecting viz object dimensions", MetaModelCollected.VizObjectDimensions.Count);
        UpdateProgress();


        CollectorStep("Collecting viz object expressions");
        // GetCalcTimeActions depends on Sheets, so this step must follow sheet collection.
        var (vizExpressions, vizExpressionErrors) = await VizObjectExpressionsCollector.CollectAsync(_appWrapper, CollectedSheetObjectIds, GetCalcTimeActions(),
            _appliedBookmarkId, MetaModelCollected.SheetObjects, CollectorOptions.IncludeDisabledProperties, concurrentTasks, _collector.CancellationTokenSource.Token);

        MetaModelCollected.VizObjectExpressions = vizExpressions.ToList();
        MetaModelCollected.CollectorErrors.AddRange(vizExpressionErrors);
        CollectorStep("Collecting viz object expressions", MetaModelCollected.VizObjectExpressions.Count);
        UpdateProgress();


        CollectorStep("Collecting script");
        // The script is read through a freshly opened session; the "as" cast leaves Script null
        // when the result is not a ScriptMeta.
        var (reloadScript, scriptErrors) = await ScriptCollector.CollectAsync(await OpenApp(), DefaultCollectorTimeout, _collector.CancellationTokenSource.Token);
        MetaModelCollected.Script = reloadScript as ScriptMeta;
        MetaModelCollected.CollectorErrors.AddRange(scriptErrors);
        // Reload log collection follows the script step and records failures instead of throwing.
        CollectAppPerformance();
        CollectorStep("Collecting script", 1);
        UpdateProgress();

        // Optional benchmarking; the BenchMarking status switches progress to the 0.5 to 0.9 range
        // driven by OnCalcTimeProgressChanged.
        if (CollectorOptions.CollectCalcTime) {
            CollectorStep("Collecting calc time");
            _collector.CalcTimeStart = DateTime.Now;
            _collector.Status = CollectorStatus.BenchMarking;

            var (calcTimes, calcTimeErrors) = await CalcTimeCollector.CollectAsync(_appWrapper, DefaultCollectorTimeout,
                GetCalcTimeViz(), GetCalcTimeActions(), _appliedBookmarkId, _bookmarkResult, OnCalcTimeProgressChanged, _collector.CancellationTokenSource.Token);
            MetaModelCollected.CalcTimes = calcTimes.ToList();
            MetaModelCollected.CollectorErrors.AddRange(calcTimeErrors);
            CollectorStep("Collecting calc time", MetaModelCollected.CalcTimes.Count);
            UpdateProgress();

            _collector.CalcTimeEnd = DateTime.Now;
        }

    }

    private void CollectAppPerformance() {
        try {
            // Blocks on the service call; failures go through the four-argument AddError, so the
            // collector status stays unchanged.
            MetaModelCollected.ScriptLogContent = _applicationService.GetReloadLogContent(_connectionId, AppId).GetAwaiter().GetResult();
        } catch (Exception e) {
            AddError(CollectorErrors.GetAppReloadLogContentError,e.Message, e, nameof(CollectAppPerformance));
        }

    }

    private async Task<IEnumerable<SheetObjectMeta>> CollectSheetObjects() {
        // Collects only when the list is still null, so Connect, the sheet step and
        // GetSheetObjectSheetIds share one result.
        if (MetaModelCollected.SheetObjects == null) {
            var app = await _appWrapper.GetAppAsync();
            var(sheetObjects, errors) = await SheetObjectsCollector.CollectAsync(app, DefaultCollectorTimeout, _collector.CollectorTaskLimit, CollectorOptions, _collector.CancellationTokenSource.Token);
            MetaModelCollected.SheetObjects = sheetObjects.Cast<SheetObjectMeta>().ToList();
            MetaModelCollected.CollectorErrors.AddRange(errors);
            // Appends master objects, with SheetId "*", after the regular sheet objects.
            MetaModelCollected.SheetObjects.AddRange(MasterObjects);
        }
        return MetaModelCollected.SheetObjects;
    }


    public void Close() {
        Trace("Start");
        // Clearing subscribers first keeps the dispose calls below from triggering progress
        // events.
        ProgressChanged = null;
        _appProvider.Dispose();
        _collector.CancellationTokenSource?.Dispose();
        _collector.CancellationTokenSource = null;
    }

    private void CollectorStep(string stepName) {
        // Starts the named step timer; the overload with a count stops the same step and records
        // how many items it produced.
        _collector.CollectorSteps.Start(stepName);
    }

    private void CollectorStep(string stepName, int count) {
        _collector.CollectorSteps.Stop(stepName, count);
    }

    private async Task<List<string>> LoadSheetObjectIds() {
        // On failure the error is recorded and an empty list is returned, so the object-limit
        // check in Connect then sees 0 objects.
        try {
            var sheetObjects = await CollectSheetObjects();
            return sheetObjects.Select(x => x.ObjectId).ToList();
        } catch (Exception ex) {
            AddError(nameof(LoadSheetObjectIds), ex.Message, ex, nameof(LoadSheetObjectIds));
            return new List<string>();
        }
    }

    private async Task<List<SheetObjectMeta>> LoadMasterObjects() { 
        var result = new List<SheetObjectMeta>();
        try {
            // Errors are recorded and whatever was gathered before the failure is returned.
            var app = await _appWrapper.GetAppAsync();
            var masterObjectList = await Qlik.Sense.Client.AppExtensions.GetMasterObjectListAsync(app);
            // Only top-level items are listed here; ProcessMasterObject walks their children.
            foreach (var item in masterObjectList.Layout.AppObjectList.Items) {
                ProcessMasterObject(item.Info.Id, null, result, app);
            }
        } catch (Exception ex) {
            AddError(nameof(LoadMasterObjects), ex.Message, ex, nameof(LoadMasterObjects));
        }
        return result;
    }

    private void ProcessMasterObject(string id, string? parent, List<SheetObjectMeta> accumulator, IApp specifiedApp) {
        // Depth-first walk: an object that cannot be fetched is skipped along with its children.
        // Example: master A with child B gives [A with no parent, B with parent A].
        var uIObject = specifiedApp.GetGenericObject(id);
        if (uIObject != null) {
            accumulator.Add(new SheetObjectMeta() {
                ObjectId = id,
                SheetId = "*",
                ParentObjectId = parent
            });

            // A child-info failure is recorded with the object id appended, and the walk continues
            // with the remaining siblings.
            try {
                foreach (var nxInfo in uIObject.GetChildInfos().Where(x => x != null)) {
                    ProcessMasterObject(nxInfo.Id, id, accumulator, specifiedApp);
                }
            } catch (Exception e) {
                AddError(CollectorErrors.GetChildInfoError + id, e.Message, e, nameof(LoadMasterObjects));
            }
        }
    }

    private List<string> GetSheetObjectIds() {
        try {
            // Guards against exceptions from the lazy value, recording them and returning an empty
            // list.
            return SheetObjectIds;
        } catch (Exception ex) {
            AddError(CollectorErrors.GetSheetObjectIdsError, ex.Message, ex, nameof(GetSheetObjectIds));
            return new List<string>();
        }
    }

    /// <summary>
    /// Determines all extensions already added to app.
    /// </summary>
    /// <returns></returns>
    private async Task<List<string>> LoadExtensions() {
        // The source is chosen by connection type: desktop reads locally, Qlik Cloud uses the
        // cloud service, and all other types use the Windows server service; the service calls
        // block with .Result.
        var app = await _appWrapper.GetAppAsync();

        switch (_locationFacade.ServerConnectionConfiguration.ConnectionType) {
            case ServerConnectionType.QlikSenseDesktop:
                return QlikAppUtility.GetExtensionList(app, _locationFacade)
                        ;
            case ServerConnectionType.QlikSaaS:
                var qcsService = new QcsService();
                return qcsService.GetExtensionList(_locationFacade).Result;
            default:
                var qswSerivce = new QswService();
                return qswSerivce.GetExtensionList(_locationFacade).Result.ToList();
        }
    }

    private List<QlikSaasIdentity> LoadUserIdentities() {
        // Identities are loaded only for cloud connections; other connections get an empty list.
        if (_locationFacade.ServerConnectionConfiguration.IsQcs) {
            return new QcsService().GetUsers(_locationFacade).Result;
        }
        return new List<QlikSaasIdentity>();
    }

    private AppIdentifierEntry GetAppIdentifier(string appId) {
        // Returns the first matching identifier, or null when the service lists none for this app
        // id.
        if (_locationFacade.ServerConnectionConfiguration.ConnectionType == ServerConnectionType.QlikSenseDesktop)
            return QlikAppUtility.GetAppIdentifier(_locationFacade, appId);
        else if(_locationFacade.ServerConnectionConfiguration.ConnectionType == ServerConnectionType.QlikSaaS) {
            var qcsService = new QcsService();
            var appList = qcsService.GetApplist(_locationFacade, appId, null, null).Result;
            return appList.AppIdentifiers.FirstOrDefault();
        } else {
            var qswService = new QswService();
            var apps = qswService.GetApplist(_locationFacade, appId, null, null).Result;
            return apps.AppIdentifiers.FirstOrDefault();
        }
    }

    private async Task<string> ApplyBookmark() {
        // With no bookmark configured, an empty string is returned and nothing is recorded.
        var bookmark = CollectorOptions?.Bookmark ?? string.Empty;
        if (string.IsNullOrEmpty(bookmark)) {
            return string.Empty;
        }

        try {
            // The bookmark is looked up by title; a null id means no match and is recorded as an
            // error without failing the collector.
            var bookmarkId = await QlikAppUtility.GetBookmarkIdByTitle(await _appWrapper.GetAppAsync(), bookmark, DefaultCollectorTimeout);
            if (bookmarkId == null) {
                var notFoundMessage = "Bookmark '" + bookmark + "' could not be applied";
                AddError(bookmark, notFoundMessage, null, nameof(ApplyBookmark));
                return notFoundMessage;
            }

            var app = await _appWrapper.GetAppAsync();
            // The applied id is kept only when the engine reports success.
            if (await app.ApplyGenericBookmarkAsync(bookmarkId)) {
                _appliedBookmarkId = bookmarkId;
                return "Bookmark '" + bookmark + "' applied";
            }

            var failedMessage = "Bookmark '" + bookmark + "' could not be applied";
            AddError(bookmark, failedMessage, null, nameof(ApplyBookmark));
            return failedMessage;
        } catch (Exception e) {
            // A timeout yields a message with the configured timeout; other exceptions return the
            // exception type and message. Neither changes the collector status.
            if (e is TimeoutException) {
                var timeoutMessage = $"Applying the bookmark timed out after {DefaultCollectorTimeout}";
                AddError(bookmark, timeoutMessage, null, nameof(ApplyBookmark));
                return timeoutMessage;
            }
            AddError(bookmark, "Error while applying bookmark", e, nameof(ApplyBookmark));
            return e.GetType().Name + ": " + e.Message;
        }
    }

    private AppReloadMetadata LoadAppReloadMetadata() {
        // Blocks on the service call on first lazy access.
        return _applicationService.GetAppReloadMetadata(_collector.AppId, _locationFacade).Result;
        
    }

    private List<DerivedFields> LoadDerivedFields() {
        // Blocks on the app and on the derived field query.
        return QlikAppUtility.GetDerivedFieldNames(_appWrapper.GetAppAsync().Result).ToList();
    }

    private async Task<QlikApp> OpenAppInAnalysisMode() {
        // Passed to the app provider as its opener; each call generates a new GUID string for the
        // open request.
        return await _applicationService.OpenApp(AppId, _connectionId, false, Guid.NewGuid().ToString(), false);
    }

    private void CheckCancellation() {
        // A null source, as before Collect or after Close, makes this a no-op.
        _collector.CancellationTokenSource?.Token.ThrowIfCancellationRequested();
    }

    private void AddError(string step, string description, Exception? e, string sender) {
        // Records the error without touching the collector status.
        MetaModelCollected.CollectorErrors.Add(ErrorCollector.CollectError(step, description, e, sender));
    }

    public static void Trace(string message, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0) {
        // Caller member name and line number are filled in by the compiler, so each trace line
        // names where it came from.
        logger.Trace($"{memberName}:{sourceLineNumber} {message}");
    }

    private bool CollectMetaModelPropery(Func<MetaModel, object> prop) {
        // A property counts as collected once its selector returns non-null.
        return prop.Invoke(MetaModelCollected) != null;
    }

    private IEnumerable<VizObjectMeta> GetCalcTimeViz() {
        // Returns all viz objects when the app is unpublished or all objects are requested;
        // otherwise it unions the enabled categories.
        if (!CollectorOptions.CollectCalcTime)
            return Enumerable.Empty<VizObjectMeta>();

        if (MetaModelCollected.AppInfo.Published == false || CollectorOptions.CollectCalcTimeAll) {
            return MetaModelCollected.VizObjects;
        }

        var vizObjects = Enumerable.Empty<VizObjectMeta>();
        // Maps each object id to the status of its sheet; objects without a sheet id are excluded,
        // and a sheet id that matches no sheet maps to Unknown, which no option selects.
        var vizObjectToSheetStatusLookup = MetaModelCollected.SheetObjects
            .Where(so => !string.IsNullOrEmpty(so.SheetId))
            .ToLookup(so => so.ObjectId,
                      so => MetaModelCollected.Sheets.FirstOrDefault(s => s.Id == so.SheetId)?.Status ?? MetaItemVisibility.Unknown);

        if (CollectorOptions.CollectCalcTimeSheetBase) {
            // An id missing from the lookup yields an empty sequence, so that object is skipped;
            // Union drops duplicates, so a viz matching two enabled categories appears once.
            vizObjects = vizObjects.Union(MetaModelCollected.VizObjects.Where(x => vizObjectToSheetStatusLookup[x.Id].Contains(MetaItemVisibility.Base)));
        }

        if (CollectorOptions.CollectCalcTimeSheetCommunity) {
            vizObjects = vizObjects.Union(MetaModelCollected.VizObjects.Where(x => vizObjectToSheetStatusLookup[x.Id].Contains(MetaItemVisibility.Community)));
        }

        if (CollectorOptions.CollectCalcTimeSheetPrivate) {
            vizObjects = vizObjects.Union(MetaModelCollected.VizObjects.Where(x => vizObjectToSheetStatusLookup[x.Id].Contains(MetaItemVisibility.Private)));
        }

        if (CollectorOptions.CollectCalcTimeMasterLibrary) {
            // Master library viz objects are matched by id against the master object list rather
            // than by sheet status.
            vizObjects = vizObjects.Union(MetaModelCollected.VizObjects.IntersectBy(MasterObjectIds(), x => x.Id));
        }

        return vizObjects;
    }

    private IEnumerable<ActionMeta> GetCalcTimeActions() {
        // With sheet actions disabled, no actions are replayed during calc time or expression
        // collection.
        if (CollectorOptions.ApplySheetActions == false) {
            return [];
        }

        var sheetIds = new HashSet<string>(MetaModelCollected.Sheets.Select(s => s.Id));
        // Keeps only actions attached to a collected sheet; requires Sheets to be filled.
        return MetaModelCollected.Actions.Where(a => sheetIds.Contains( a.ObjectId));
    }

    private async Task<IReadOnlyCollection<string>> GetSheetObjectSheetIds() {
        // Forces sheet object collection if it has not run yet.
        var sheetObjects = await CollectSheetObjects();
        return sheetObjects.Select(x => x.SheetId).ToList().AsReadOnly();
    }

    public void OnCalcTimeProgressChanged(int totalVizObjects = 0, int vizObjectsCalculated = 0) {
        Trace("Start");
        // Called from inside the calc time collector, so a cancellation request raises an
        // exception there and stops benchmarking.
        CheckCancellation();
        UpdateProgress(CalculateProgress(totalVizObjects, vizObjectsCalculated));
    }

    private void UpdateProgress() {
        Trace("Start");
        // Checks cancellation first, so a cancelled run stops at the next progress report.
        CheckCancellation();
        UpdateProgress(CalculateProgress(0, 1));
    }

    private void UpdateProgress(decimal progress) {
        Trace("Start");
        // Does not check cancellation, which lets Collect report final progress from its catch
        // block.
        ProgressChanged?.Invoke(_collector.Id, progress, _collector.Status, _collector.ErrorMessage);
    }

    private decimal CalculateProgress(int totalVizObjects, int vizObjectsCalculated) {
        Trace("Start");
        // Example: benchmarking 30 of 120 gives 0.5 + 0.25 × 0.4 = 0.6; with no total it reports
        // 0.89; Collecting gives half the filled-property ratio; NotStarted, Queued, Collected and
        // Error give 0. The result is also stored on the collector.
        var result = _collector.Status switch {
            CollectorStatus.Success => 1M,
            CollectorStatus.Analyzing => .9M,
            CollectorStatus.BenchMarking => totalVizObjects > 0 && vizObjectsCalculated >= 0 ?
                            Math.Round(.5M + ((decimal)vizObjectsCalculated / totalVizObjects) * .4M, 2)
                            : .89M,
            CollectorStatus.Collecting => CalculateCollectionProgress() / 2,
            _ => 0M
        };

        _collector.Progress = result;
        return result;
    }

    /// <summary>
    /// Determines progress of collection step.
    /// </summary>
    /// <returns></returns>
    private decimal CalculateCollectionProgress() {
        // Example: 6 of 15 properties filled gives 0.4, which Collecting halves to 0.2; 1 of 15
        // gives 0.0667, rounded to 0.07.
        var collectionSteps = MetaModelProps.Count(CollectMetaModelPropery);
        return Math.Round((decimal) collectionSteps / MetaModelProps.Length, 2);
    }

    /// <summary>
    /// Marks the collector as failed and records the error.
    /// </summary>
    /// <param name="step"></param>
    /// <param name="message"></param>
    /// <param name="ex"></param>
    private void  AddError(string step, string message, Exception ex) {
        // Used as the app provider's error callback, so app-access failures end up both in the
        // collector status and in the model's error list.
        _collector.Status = CollectorStatus.Error;
        _collector.ErrorMessage = message;
        AddError(step, message, ex, nameof(ThreadSafeAppProvider));
    }
}
