using LazyCache;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Hubs;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlalix.Service.Services;

/// <summary>
/// The Collector Service.
/// </summary>
/// <seealso cref="ICollectorService" />
public class CollectorService : ICollectorService
{
    private readonly ILogger<CollectorService> _logger;
    private readonly IConnectionService _connectionService;
    private readonly IHubContext<NotificationsHub, INotificationsClient> _hub;
    private readonly ICollectionRepository _collectionRepository;
    private readonly ICollectorList _collectorList;
    private readonly QswService _qswService;
    private readonly QcsService _qcsService;
    private readonly ICollectionThrottleService _collectionThrottleService;
    private readonly IApplicationService _applicationService;
    private readonly ICollectorWebHookSenderService _collectorWebHookSender;
    private readonly IIxlalixConfigurationService _ixlalixConfigurationService;
    private readonly IRequestStateService _requestStateService;
    private readonly IAppCache _cache;

    /// <summary>
    /// Initializes a new instance of the <see cref="CollectorService"/> class.
    /// </summary>
    /// <param name="logger">The <see cref="ILogger{CollectorService}"/> instance.</param>
    /// <param name="connectionService">The <see cref="IConnectionService"/> instance.</param>
    /// <param name="hub">The <see cref="IHubContext{NotificationsHub, INotificationsClient}"/> instance.</param>
    /// <param name="collectionRepository">The <see cref="ICollectionRepository"/> instance.</param>
    /// <param name="collectorList">The <see cref="ICollectorList"/> instance.</param>
    /// <param name="collectionThrottleService">The <see cref="ICollectionThrottleService"/> instance.</param>
    /// <param name="qswService">The <see cref="QswService"/> instance.</param>
    /// <param name="qcsService">The <see cref="QcsService"/> instance.</param>
    /// <param name="applicationService">The <see cref="IApplicationService"/> instance.</param>
    /// <param name="collectorWebHookSender">The <see cref="ICollectorWebHookSenderService"/> instance.</param>
    /// <param name="ixlalixConfigurationService">The <see cref="IIxlalixConfigurationService"/> instance.</param>
    /// <param name="requestStateService">The <see cref="IRequestStateService"/> instance.</param>
    /// <param name="cache">The <see cref="IAppCache"/> instance.</param>
    /// <exception cref="System.ArgumentException">Missing mandatory dependency injection</exception>
    public CollectorService(ILogger<CollectorService> logger,
        IConnectionService connectionService,
        IHubContext<NotificationsHub, INotificationsClient> hub,
        ICollectionRepository collectionRepository,
        ICollectorList collectorList,
        ICollectionThrottleService collectionThrottleService,
        QswService qswService,
        QcsService qcsService,
        IApplicationService applicationService,
        ICollectorWebHookSenderService collectorWebHookSender, 
        IIxlalixConfigurationService ixlalixConfigurationService,
        IRequestStateService requestStateService, IAppCache cache)
    {
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _connectionService = connectionService ?? throw new ArgumentException(nameof(connectionService));
        _hub = hub ?? throw new ArgumentException(nameof(hub));
        _collectionRepository = collectionRepository ?? throw new ArgumentException(nameof(collectionRepository));
        _collectorList = collectorList ?? throw new ArgumentException(nameof(collectorList));
        _qswService = qswService ?? throw new ArgumentException(nameof(qswService));
        _qcsService = qcsService ?? throw new ArgumentException(nameof(qcsService));
        _collectionThrottleService = collectionThrottleService ?? throw new ArgumentException(nameof(collectionThrottleService));
        _applicationService = applicationService ?? throw new ArgumentException(nameof(applicationService));
        _collectorWebHookSender = collectorWebHookSender ?? throw new ArgumentException(nameof(collectorWebHookSender));
        _ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException(nameof(ixlalixConfigurationService));
        _requestStateService = requestStateService ?? throw new ArgumentException(nameof(requestStateService));
        _cache = cache ?? throw new ArgumentException(nameof(cache));
    }

    /// <summary>
    /// Gets the applications on the Qlik Sense Environment using the given connection id
    /// </summary>
    /// <param name="connectionId">The non-null connection identifier</param>
    /// <param name="nextPage">The next page</param>
    /// <param name="stream">The QCS Stream</param>
    /// <returns>
    /// List of applications
    /// </returns>
    public async Task<AppIdentifiersPage> GetApplist(string connectionId, string nextPage = null, string stream = null)
    {
        var locationFacade = await _connectionService.GetConnectionAsync(connectionId);
        AppIdentifiersPage result;

        switch (locationFacade.ServerConnectionConfiguration.ConnectionType)
        {
            // Local apps are listed in one go, so nextPage and stream do not apply here.
            case ServerConnectionType.local:
                result = new AppIdentifiersPage
                {
                    AppIdentifiers = QlikAppUtility.GetAppIdentifiers(locationFacade).ToList()
                };
                break;
            case ServerConnectionType.qcs:
                // QCS takes the paging token before the stream, while the QSW call below takes
                // them in the opposite order.
                var qcsResult = await _qcsService.GetApplist(locationFacade, null, nextPage, stream);
                result = qcsResult;
                break;
            default:
                // Current Version QW
                AppIdentifiersPage appIdentifiers = await _qswService.GetApplist(locationFacade, null, stream, nextPage ?? "1"); // pages count from 1
                result = appIdentifiers;
                break;
        }

        return result;
    }
    
    /// <summary>
    /// Gets the bookmarks on the given application identifer using the given connection id
    /// </summary>
    /// <param name="appId">The application identifier.</param>
    /// <param name="connectionId">The non-null connection identifier</param>
    /// <returns>
    /// List of bookmarks
    /// </returns>
    public async Task<AppBookmarks> GetBookmarks(string appId, string connectionId = "")
    {
        var bookmarks = await _applicationService.GetAppBookmarks(connectionId, appId);
        return bookmarks;
    }
    
    /// <summary>
    /// Creates an in memory collector
    /// </summary>
    /// <param name="appId">The application identifier.</param>
    /// <param name="options">The non-null analysis options</param>
    /// <param name="connectionId">The connection identifier.</param>
    /// <param name="replyEndpoint">The reply endpoint.</param>
    /// <param name="requestSource">The name tag of the calling service</param>
    /// <returns>
    /// The completed collector
    /// </returns>
    public async Task<Collector> CreateCollector(string appId, CollectorOptions options, string connectionId = "", string replyEndpoint = "", string requestSource = "")
    {
        var locationFacade = await _connectionService.GetConnectionAsync(connectionId);

        // Set Defaults
        if (options.QlikEngineTimeout == 0)
        {
            options.QlikEngineTimeout =
                _ixlalixConfigurationService.GetProjectConfiguration()?.CollectorOptionsProperties?.QlikEngineTimeout ?? 90;
        }
            
        var collector =
            new Collector(Guid.NewGuid().ToString(), appId, options)
            {
                Id = Guid.NewGuid().ToString(),
                AppId = appId,
                CollectorOptions = options,
                CollectionServer = locationFacade.ServerConnectionConfiguration.Host,
                RequestSource = requestSource,
                UserName = _requestStateService.RequestState?.IxlalixUserName,
                QlikPlatform = locationFacade.QlikPlatform
            };

        // Initialize Analysis
        var collection = new MetaCollector(locationFacade, collector, _collectionRepository, _applicationService, connectionId);
        // Subscribe before the collection is scheduled, so early progress reports still reach the
        // hub.
        collection.ProgressChanged += OnProgressChanged;
        AddWebHookCollector(collector, replyEndpoint);
        // The collector is registered before the background work starts. Status and view queries
        // can then find it while it is still queued.
        _collectorList.Add(collector.Id, collector);
        
        // Both timestamps start now. LastAnalysisReference is the idle clock that Prune compares
        // against.
        collector.LastStartDateTime = DateTime.Now;
        collector.LastAnalysisReference = DateTime.Now;

        // Send to backround Collection
        _ = Task.Run(async () => await _collectionThrottleService.Collect(collection));
        // Every new collection also triggers an idle prune in the background.
        _ = Task.Run(() => Prune());
        return collector;
    }
    
    /// <summary>
    /// Loads an existing collector from storage based the given collectionId
    /// </summary>
    /// <param name="collectorId">The collector identifier.</param>
    /// <param name="replyEndpoint">The optional reply endpoint for updates</param>
    /// <returns>
    /// The loaded <see cref="Collector"/> from the backing store
    /// </returns>
    public Collector LoadCollector(string collectorId, string replyEndpoint = "")
    {
        var collector = _collectionRepository.LoadCollector(collectorId);
        // The meta model is loaded eagerly, so GetMetaModel finds it in memory afterwards instead
        // of reloading it.
        collector.MetaModel = _collectionRepository.LoadModel(collectorId);
        
        // Initialize Analysis
        var collection = new MetaCollector(null, collector, _collectionRepository, _applicationService, null);
        collection.ProgressChanged += OnProgressChanged;
        // Remove then add replaces any in-memory entry with the same id, for example the
        // model-less entry left behind by an eviction.
        _collectorList.Remove(collector.Id);
        AddWebHookCollector(collector, replyEndpoint);
        _collectorList.Add(collector.Id, collector);
        
        collector.LastStartDateTime = DateTime.Now;
        collector.LastAnalysisReference = DateTime.Now;

        // Send to backround Collection
        using var cancellationSource = new CancellationTokenSource();
        _ = Task.Run(() => collection.Analyze());
        // Unlike CreateCollector, the prune runs synchronously here.
        Prune();
        
        return collector;
    }
    
    private void AddWebHookCollector(Collector collector, string replyEndpoint)
    {
        // An empty or null reply endpoint registers no caller-specific web hook.
        if (!string.IsNullOrEmpty(replyEndpoint))
        {
            _collectorWebHookSender.AddCollector(collector.Id, replyEndpoint);
        }
        
        // When PrimeUIView is enabled, every collector also gets the UI collector URL as a
        // web-hook target, in addition to any reply endpoint.
        if (_ixlalixConfigurationService.GetConfiguration().PrimeUIView)
        {
            _collectorWebHookSender.AddCollector(collector.Id,
                _ixlalixConfigurationService.GetConfiguration().UiUrl + "/?#collector/");
        }
    }

    /// <summary>
    /// Exports the collection identified by the given id.
    /// </summary>
    /// <param name="collectorId">The unique collector identifier.</param>
    /// <returns>The command response holding the export file name</returns>
    public CommandResponse ExportCollection(string collectorId)
    {
        try
        {
            var exportFileName = _collectionRepository.ExportCollection(collectorId);
            return new CommandResponse("Success", exportFileName);
        }
        catch (Exception e)
        {
            // Export failures are logged and returned as a response instead of thrown.
            var message = $"Unable to export collector '{collectorId}': {e.GetType().Name} {e.Message}";
            _logger.LogError(message);
            return new CommandResponse("Export Error", message);
        }
    }

    /// <summary>
    /// Imports the collection.
    /// </summary>
    /// <param name="archive">The zip archive to import</param>
    /// <returns>The name of the collector from the zip archive</returns>
    public CommandResponse ImportCollection(ZipArchive archive)
    {
        var collectorId = string.Empty;
        MemoryStream modelStream = null;

        // Entry names are matched case-insensitively against this pattern. One entry that fails to
        // match rejects the whole import before anything is registered.
        // The names are those ExportCollection gives: "<id>-collector.json" and "<id>.gz".
        var regEx = new Regex(@"^(?<id>.*)(?<1>-collector\.json|\.gz)$", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(10));
        var entries = archive.Entries;
        
        // The archive must hold exactly two entries: the collector JSON and the gzip model of the
        // stored collection.
        if (entries.Count != 2)
        {
            return new CommandResponse($"The archive must contain exactly 2 entries, however {entries.Count} were found", string.Empty);
        }
        
        Stream archiveStream = null;
        
        foreach (var file in entries)
        {
            var match = regEx.Match(file.Name);
            if (!match.Success)
            {
                return new CommandResponse($"Invalid archive entry {file.Name}", string.Empty);
            }
            switch (match.Groups["1"].Value.ToLower())
            {
                case "-collector.json":
                    collectorId = match.Groups["id"].Value;
                    // Get a stream so we can disect the model structure to create a collector
                    modelStream = new MemoryStream();
                    // The model is copied into memory so it can be read twice. It is read once
                    // here to build the collector and once more by the repository import.
                    file.Open().CopyTo(modelStream);
                    modelStream.Position = 0;
                    break;
                case ".gz":
                    // stream to QIX fs
                    archiveStream = file.Open();
                    break;
            }
        }

        if (collectorId.Length > 0 && modelStream != null && archiveStream != null)
        {
            try
            {
                // A duplicate id is refused before the collector list or storage is touched. The
                // caller has to evict or delete the existing collection first.
                if (_collectorList.HasId(collectorId))
                {
                    return new CommandResponse($"Collection Model ID {collectorId} already exists, please evict or delete existing model to import.", collectorId);
                }
                
                // load the collector structure and place it in the collectorList
                var collector = JsonSerializer.Deserialize<Collector>(new StreamReader(modelStream).ReadToEnd(), GetJsonSerializerOptions());
                collector.IsImported = true;
                // Rewind after deserializing, because the repository reads the model stream from
                // the start.
                modelStream.Position = 0;
                _collectorList.Add(collectorId, collector);
                
                _logger.LogInformation($"Import stream CanSeek: {modelStream.CanSeek}");
                
                // Load into the cold storage for use
                _collectionRepository.ImportCollection(collectorId, modelStream, archiveStream).GetAwaiter().GetResult();
                _collectionRepository.UpdateCollector(collector).GetAwaiter().GetResult();
                
                var message = $"Success: Import Collection {collectorId} of app {Collector(collectorId).AppName} was successful";
                _logger.LogInformation(message);
                return new CommandResponse(message, collectorId);
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Unable to export collector {collectorId}");
                return new CommandResponse($"Model import failed. Message: {e.Message}", collectorId);
            }
        }

        return new CommandResponse("Model entry or zip archive entry not found, import aborted", collectorId);
    }

    private static JsonSerializerOptions GetJsonSerializerOptions()
    {
        return new JsonSerializerOptions()
        {
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
    }
    
    /// <summary>
    /// Dispatches a progress report to all connected hubs.
    /// </summary>
    /// <param name="collectorId">The progress event properties.</param>
    /// <param name="progress">The completed percentage (0 to 1).</param>
    /// <param name="status">Current collector state.</param>
    /// <param name="message">Concise description of the operation currently executed.</param>
    private void OnProgressChanged(string collectorId, decimal progress, CollectorStatus status, string message)
    {
        // The report is broadcast to every connected client, not only the requester, and the send
        // is not awaited.
        _hub.Clients.All.ReceiveProgress(collectorId, progress, status, message);
    }

    /// <summary>
    /// Deletes the collection for the given collRefId from the cold store.
    /// </summary>
    /// <param name="collectorId">The collector ref id.</param>
    /// <returns>success or failure</returns>
    public CommandResponse DeleteCollector(string collectorId)
    {
        if (!_collectorList.HasId(collectorId))
        {
            return new CommandResponse("Invalid Collection Id", collectorId);
        }
        
        // Any running collection is cancelled before the entry is removed, so background work
        // stops for a collection that is being deleted.
        _collectorList.Collector(collectorId)?.CancellationTokenSource?.Cancel();
        _collectorList.Remove(collectorId);
        // After removal from the list, the stored collection is deleted as well, so the id cannot
        // come back through eviction or loading.
        _collectionRepository.DeleteCollection(collectorId);
        _hub.Clients.All.ReceiveMessage($"Deleted {collectorId}");
        return new CommandResponse("Success", collectorId);
    }
    
    /// <summary>
    /// Evicts the collection for the given collRefId from the hot store if it was a cold collection.
    /// Import.json will need to be run to access it again
    /// </summary>
    /// <param name="collectorId">The collector ref id.</param>
    /// <returns>success or failure</returns>
    public CommandResponse EvictCollector(string collectorId)
    {
        if (!_collectorList.HasId(collectorId))
        {
            return new CommandResponse("Invalid Collection Id", collectorId);
        }

        _collectorList.Collector(collectorId)?.CancellationTokenSource?.Cancel();
        _collectorList.Remove(collectorId);
        // Eviction drops the in-memory entry, including its meta model. It re-adds only the stored
        // collector, without a model, so GetMetaModel reloads the model on demand. A collection
        // that is not in storage disappears from the list entirely.
        if (_collectionRepository.HasCollection(collectorId))
        {
            _collectorList.Add(collectorId, _collectionRepository.LoadCollector(collectorId));
        }
        
        _hub.Clients.All.ReceiveMessage($"Evicted {collectorId}");
        return new CommandResponse("Success", collectorId);
    }

    /// <summary>
    /// Determines whether the collector by the specified identifier exists.
    /// </summary>
    /// <param name="id">The identifier of the collector</param>
    /// <returns>
    /// true if the collector exists, false otherwise
    /// </returns>
    public bool HasId(string id) => _collectorList.HasId(id);
    
    /// <summary>
    /// Returns a read only <see cref="IEnumerable{CollectorViewModel}"/> containing a reference to all active analysis
    /// </summary>
    /// <returns>
    /// All Analysis.
    /// </returns>
    public IEnumerable<CollectorViewModel> Collectors()
    {
        return _collectorList.Collectors().OrderBy(x => x.CreatedDateTime).Select(x => x.ToView());
    }
        

    /// <summary>
    /// Returns a view model of the collector object based on the collectorId.
    /// </summary>
    /// <param name="collectorId">The unique identifier.</param>
    /// <returns>
    /// An option analysis corresponding to the given unique identifier
    /// </returns>
    public CollectorViewModel Collector(string collectorId)
    {
        return _collectorList.Collector(collectorId)?.ToView();
    }
    
    /// <summary>
    /// Gets and loads the collector metamodel from storage if not cached.
    /// </summary>
    /// <param name="collectorId">The collector syncId</param>
    /// <returns>Retrieves the meta model of an active or loaded Model</returns>
    public MetaModel GetMetaModel(string collectorId)
    {
        var collector = _collectorList.Collector(collectorId);
        if (collector == null)
        {
            return null;
        }
          
        // A null model means the collector was evicted or never loaded.
        if (collector.MetaModel == null)
        {
            // Load into memory
            if (collector.Status == CollectorStatus.Completed || collector.Status == CollectorStatus.Stored)
            {
                // LoadCollector replaces the list entry and starts an analysis pass, so the
                // returned instance is not the one read above.
                collector = LoadCollector(collectorId);
                collector.MetaModel.CollectorId = collectorId;
            }
        }
          
        return collector.MetaModel;
    }
    
    /// <summary>
    /// Examines the current collection and indentifies the siblings to the the given meta ids
    /// </summary>
    /// <param name="collectorId">The unique ID of the collection</param>
    /// <param name="metaIds">The meta ids identifying the objects to expand to siblings</param>
    /// <param name="siblings">Whether siblings are included in the expansion</param>
    /// <returns>The inferred meta ids</returns>
    public IEnumerable<MetaId> ExpandSelection(string collectorId, IEnumerable<int> metaIds, bool siblings = false)
    {
        var collection = GetMetaModel(collectorId);
        if (collection != null)
        {
            // A lookup tolerates duplicate ids; the first match is used below.
            var model = collection.MetaIds.ToLookup(x => x.Id, x => x);
            
            var selected = new List<MetaId>();

            // Find the Meta Ids specified
            foreach (var metaId in metaIds)
            {
                // An id that is not in the model adds a null entry rather than being skipped.
                selected.Add(model[metaId].FirstOrDefault());
            }

            return SelectionUtil.Infer(collection, selected, siblings);
        }

        // An unknown collector, or one whose model cannot be loaded, yields an empty selection.
        return Enumerable.Empty<MetaId>();
    }
    
    /// <summary>
    /// Gets the current status of the collections 
    /// </summary>
    /// <returns>The current collection status data.</returns>
    public CollectionsStatusData GetCollectionsStatus()
    {
        return new CollectionsStatusData()
        {
            CurrentQueuedCollections = _collectorList.Collectors().Count(x => x.Status == CollectorStatus.Queued),
            CurrentRunningCollections = _collectorList.Collectors().Count(x => x.IsCollecting),
            MaxConcurrentCollections = _collectionThrottleService.MaxConcurrentCollections,
            MaxQueuedCollections = _collectionThrottleService.MaxQueuedCollections,
            LoadedCollections = _collectorList.Collectors().Count(x => x.MetaModel != null)
        };
    }

    /// <summary>
    /// Sets the last reference so the collector does not expire
    /// </summary>
    /// <param name="collectorId">The collector identifier.</param>
    public void SetLastReference(string collectorId)
    {
        // The id must be present in the collector list. Otherwise there is no collector to update.
        _collectorList.Collector(collectorId).LastAnalysisReference = DateTime.Now;
    }
    
    /// <summary>
    /// Prunes the collection list evicting inactive collectors
    /// </summary>
    public void Prune()
    {
        // A missing configuration or a value of zero or less disables pruning.
        var idleHourConfig = _ixlalixConfigurationService.GetConfiguration()?.IdlePruneHours ?? 0;
        
        if (idleHourConfig > 0)
        {
            // Only loaded, completed collectors idle past the limit qualify. For example, with
            // IdlePruneHours = 24, a collector last referenced 25 hours ago is evicted and one
            // referenced 23 hours ago is kept.
            var stale = _collectorList
                .Collectors()
                .Where(x => x.IsLoaded && x.IsCompleted && DateTime.Now - x.LastAnalysisReference > TimeSpan.FromHours(idleHourConfig));
        
            foreach (var s in stale)
            {
                _logger.LogInformation($"Pruning idle analysis {s.AppName} {s.Id}: Expired at {s.LastAnalysisReference}");
                this.EvictCollector(s.Id);
            }
        }
    }

    public async Task<IEnumerable<SpaceOrStream>> GetStreams(string connectionId)
    {
        var locationFacade = await _connectionService.GetConnectionAsync(connectionId);
        // QSW is checked before QCS. Any other connection type, such as a local server, has no
        // streams or spaces and throws.
        if (locationFacade.ServerConnectionConfiguration.IsQsw)
        {
            var streams = await _qswService.GetStreams(locationFacade);
            return streams;
        }
        if (locationFacade.ServerConnectionConfiguration.IsQcs)
        {
            var spaces = await _qcsService.GetSpacesAsync(locationFacade);
            return spaces;
        }

        throw new ArgumentException("Invalid config type for getting spaces");
    }
}
