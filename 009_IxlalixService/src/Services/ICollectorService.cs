using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Ixlalix.Service.ViewModels;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.QlikAppMetada;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Service.ViewModels.Export;
namespace Ixlalix.Service.Services
{
    public interface ICollectorService
    {

        /// <summary>
        /// Gets a dictionary of Qlik Apps available in Qlik Sense
        /// </summary>
        /// <param name="connectionId">The id of the configuration, e.g. 'local'</param>
        Task<AppIdentifiersPage> GetApplist(string connectionId, string? nextPage = null, string? stream = null);

        /// <summary>
        /// Lists the streams or spaces that are available for the connection.
        /// </summary>
        Task<IEnumerable<SpaceOrStream>> GetStreams(string connectionId);

        /// <summary>
        /// Gets a list of bookmark titles from a specific Qlik app
        /// </summary>
        /// <param name="appId">the id of the Qlik app</param>
        Task<AppBookmarks> GetBookmarks(string appId, string connectionId);
      

        /// <summary>
        /// Lists all known collectors as view models.
        /// </summary>
        IEnumerable<CollectorViewModel> Collectors();

        /// <summary>
        /// Returns null when no collector has this id.
        /// </summary>
        CollectorViewModel? Collector(string collectorId);

        /// <summary>
        /// Asynchronously creates a metamodel by collecting meta data from a specified Qlik application.
        /// </summary>
        /// <remarks>This analysis relies on the Engine API. Make sure it has been properlty configured.</remarks>
        /// <param name="appId">The unique identifier of the Qlik application to collect metadata from. Cannot be null or empty.</param>
        /// <param name="options">Optional parameters that control the collection process, such as logging preferences. Cannot be null.</param>
        /// <param name="connectionId">Connection info (need session id to make application aware of user session)</param>
        /// <param name="replyEndpoint">Needed for App</param>
        /// <param name="requestSource">Needed for AppGroup</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the created  <see
        /// cref="Collector"/> instance populated with the collected metadata.</returns>
        Task<Collector> CreateCollector(string appId, CollectorOptions options, string connectionId, string replyEndpoint, string requestSource = "");

        /// <summary>
        /// Loads  collector  by its unique identifier.
        /// </summary>
        /// <param name="collectorId">The unique identifier of the collector to retrieve. Must not be null or empty</param>
        /// <param name="replyEndpoint">App specific. Endpoint for incremental meta data retrieval.</param>
        /// <returns>The collector associated  with the specified identifier, or <see langword="null"/> if no collector is found.</returns>
        Collector? LoadCollector(string collectorId, string? replyEndpoint = "");



        /// <summary>
        /// Resolves and returns the meta data IDs corresponding to the specified meta data IDs (for UI use)
        /// </summary>
        /// <remarks>This method analyzes the requested IDs and determines the appropriate metamodel ids based on the underlying meta data.</remarks>
        /// <param name="collectorId">The identifier of the collector used to resolve and expand the meta data ID list.</param>
        /// <param name="metaIds">A collection of meta data IDs to be resolved and possibly expanded.</param>
        /// <param name="siblings">The meta IDs that are duplicates in the metamodel</param>
        /// <returns>An enumerable collection of meta data (MetaId) resulting from the expanded selection.</returns>
        IEnumerable<MetaId?> ExpandSelection(string collectorId, IEnumerable<int> metaIds, bool siblings);

        /// <summary>
        /// Removes a collector and any export file.
        /// </summary>
        CommandResponse DeleteCollector(string collectorId);

        /// <summary>
        /// Free up memory occupied by a collector. Does not remove from collectors but just the in memory meta model itself.
        /// </summary>
        CommandResponse EvictCollector(string collectorId);




        /// <summary>
        /// Create archive with collector meta models
        /// </summary>
        CommandResponse ExportCollection(string collectorId);

        /// <summary>
        /// Import collector meta models from an archive
        /// </summary>
        CommandResponse ImportCollection(ZipArchive archive);

        /// <summary>
        /// Checks whether a collector exists with this id.
        /// </summary>
        bool HasId(string collectorId);

        /// <summary>
        /// Loads a metamodel for a collector.
        /// </summary>
        MetaModel? GetMetaModel(string collectorId);

       

        /// <summary>
        /// Reports the status of all collections.
        /// </summary>
        CollectionsStatusData GetCollectionsStatus();

        /// <summary>
        /// Marks the collector as recently used.
        /// </summary>
        void SetLastReference(string collectorId);

        /// <summary>
        /// Removes collectors.
        /// </summary>
        void Prune();
         

    }
}
