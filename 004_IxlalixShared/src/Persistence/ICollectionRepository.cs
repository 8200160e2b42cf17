/*
 * Persists collectors and their meta models per collector id. A collector and its model are saved
 * together, while UpdateCollector writes the collector alone. Import reads the collector and model
 * from two separate streams. Loading covers a single collector, the collector index or a model,
 * and there are export, delete and existence checks.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Persistence;

public interface ICollectionRepository
{
    Task SaveCollection(Collector collector, MetaModel model);
    Task UpdateCollector(Collector collector);
    Task ImportCollection(string collectorId, Stream collector, Stream model);
    void DeleteCollection(string collectorId);
    Collector LoadCollector(string collectorId);
    IEnumerable<Collector> LoadCollectorIndex();
    MetaModel LoadModel(string collectorId);
    /// <summary>
    /// ExportCollection returns a string, unlike the Task-based save, update and import methods.
    /// </summary>
    string ExportCollection(string collectorId);
    bool HasCollection(string collectorId);
}
