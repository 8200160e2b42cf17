/*
 * Stores collections in a SQLite database through Entity Framework Core. CollectionRepoContext
 * maps two tables keyed by collector id: one holds the collector as JSON text, and the other holds
 * the model as gzip-compressed JSON bytes. CollectionRepository opens a new context for each
 * operation and disposes it when the method ends. The model uses Newtonsoft and the collector uses
 * System.Text.Json, so each must be read back by its matching Deserialize method. LoadCollector,
 * LoadCollectorIndex, LoadModel, DeleteCollection and UpdateCollector catch errors, log them, and
 * return null or nothing.
 */
using Microsoft.EntityFrameworkCore;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using NLog;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Text;
using Ixlalix.Shared.Helpers;

namespace Ixlalix.Shared.Persistence
{
    /// <summary>
    /// DbContext for the SERVICE Sqlite Blob Repository
    /// (Not to be confused with the datamodel Sqlite DB)
    /// </summary>
    public class CollectionRepoContext : DbContext
    {
        /// <summary>
        /// The database file sits in repoFolder.
        /// </summary>
        private string repoPath = Path.GetFullPath(Path.Combine(repoFolder, "ixlalix-service-repo.db"));
        /// <summary>
        /// Static, so it is read once per process. The instance field above uses it when each
        /// context is created.
        /// </summary>
        static string repoFolder = ConfigurationRepository.GetConfiguration().RepoFolder;
        /// <summary>
        /// By Entity Framework Core convention, a property named after its class plus "Id" is the
        /// primary key. So each table is keyed by collector id, and Find looks rows up by it.
        /// </summary>
        public DbSet<SerializedMetaModel> SerializedMetaModels { get; set; }
        public DbSet<SerializedCollector> SerializedCollectors { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            // SQLite creates the file but not its folder.
            Directory.CreateDirectory(repoFolder);
            // The folder is created just above because SQLite creates the database file itself but
            // not its folder.
            options.UseSqlite($"Data Source={repoPath}");
        }
    }

    /// <summary>
    /// Stores the raw model in compressed form for fast read and writes
    /// </summary>
    public class SerializedMetaModel
    {
        /// <summary>
        /// The same collector id keys the matching row in SerializedCollectors.
        /// </summary>
        public string SerializedMetaModelId { get; set; }
        public byte[] SerializedData { get; set; }
    }

    /// <summary>
    /// Stores the Collector as text, so it can be e.g. loaded without decompressing the model
    /// </summary>
    public class SerializedCollector
    {
        public string SerializedCollectorId { get; set; }
        public string SerializedData { get; set; }
    }


    /// <summary>
    /// A repository that saves Collections to an embedded Sqlite DB.
    /// </summary>
    public class CollectionRepository : ICollectionRepository
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Uses the same temp zip name as the file repository, so both stores produce the same
        /// export layout.
        /// </summary>
        static string ExportPath(string collectorId) => PathInFolder(Path.GetTempPath(), $"IXLALIX-Collection-{collectorId}.zip");

        private static string PathInFolder(string folder, string fileName)
        {
            var basePath = Path.GetFullPath(folder);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!string.Equals(Path.GetDirectoryName(fullPath), Path.TrimEndingDirectorySeparator(basePath), StringComparison.Ordinal))
            {
                throw new ArgumentException($"Invalid collector file name: {fileName}");
            }
            return fullPath;
        }
        /// <summary>
        /// These give only the zip entry names. They match the file names the file repository
        /// stores, so exports from either store look the same.
        /// </summary>
        static string CollectorPath(string collectorId) => $"{collectorId}-collector.json";
        static string ModelPath(string collectorId) => $"{collectorId}.gz";


        /// <summary>
        /// The model is serialized first, so its compressed byte count is inside the collector
        /// JSON. Both rows are inserted in one SaveChangesAsync, which EF Core wraps in a
        /// transaction, so either both are stored or neither is. An id that already exists fails on
        /// the primary key; UpdateCollector is the way to change a collector.
        /// </summary>
        public async Task SaveCollection(Collector collector, MetaModel model)
        {
            Trace(message: "Enter method");
            using var context = new CollectionRepoContext();
            byte[] data = SerializeModel(model);
            collector.CollectionSize = data.Length;
            context.Add(new SerializedCollector { SerializedCollectorId = collector.Id, SerializedData = SerializeCollector(collector)});
            context.Add(new SerializedMetaModel { SerializedMetaModelId = collector.Id, SerializedData = data });
            await context.SaveChangesAsync();
        }

        public async Task ImportCollection(string collectorId, Stream collector, Stream model)
        {
            Trace(message: "Enter method");
            using var context = new CollectionRepoContext();
            // The collector text is stored as read, without parsing. The model bytes must be gzip
            // JSON that DeserializeModel can read, such as the model entry from an export.
            context.Add(new SerializedCollector {SerializedCollectorId = collectorId, SerializedData = await new StreamReader(collector).ReadToEndAsync()});
            using var memStream = new MemoryStream();
            await model.CopyToAsync(memStream);
            context.Add(new SerializedMetaModel { SerializedMetaModelId = collectorId, SerializedData = memStream.ToArray() });
            await context.SaveChangesAsync();
        }

        public void DeleteCollection(string collectorId) {
            Trace(message: "Enter method");
            try {
                using var context = new CollectionRepoContext();
                // A missing row makes Find return null and Remove throw before SaveChanges. In
                // that case neither row is deleted and the error is only logged.
                context.SerializedCollectors.Remove(context.SerializedCollectors.Find(collectorId));
                context.SerializedMetaModels.Remove(context.SerializedMetaModels.Find(collectorId));
                context.SaveChanges();
            } catch (Exception e) {
                logger.Error(e, $"Error deleting collection for {collectorId}: {Util.GetExceptionMessages(e)}");
            }
        }

        public Collector LoadCollector(string collectorId)
        {
            Trace(message: "Enter method");
            try {
                using var context = new CollectionRepoContext();
                Collector Collector = DeserializeCollector(context.SerializedCollectors.Find(collectorId).SerializedData);
                // A CollectionSize of 0 is treated as never stored, and the stored model's byte
                // length is used instead. A missing collector row causes a NullReferenceException
                // here, which the catch turns into null.
                if (Collector.CollectionSize == 0) { //For backward comparability
                    var model = context.SerializedMetaModels.Find(collectorId);
                    Collector.CollectionSize = model.SerializedData.Length;
                }
                return Collector;
            } catch (Exception e) {
                logger.Error(e, $"Error loading Collector for {collectorId}: {Util.GetExceptionMessages(e)}");
                return null;
            }
        }

        public bool HasCollection(string collectorId) {
            using var context = new CollectionRepoContext();
            // Find checks entities already tracked by this context, then queries the database by
            // key.
            return context.SerializedCollectors.Find(collectorId) != null;
        }


        public IEnumerable<Collector> LoadCollectorIndex()
        {
            Trace(message: "Enter method");
            try {
                using var context = new CollectionRepoContext();
                List<Collector> collectors = new List<Collector>();
                // Enumerating the DbSet queries all rows. The list is filled before the context is
                // disposed when the method returns.
                foreach (var Collector in context.SerializedCollectors)
                {
                    collectors.Add(DeserializeCollector(Collector.SerializedData));
                }
                return collectors;
            } catch (Exception e) {
                logger.Error(e, $"Error loading Collector Index: {Util.GetExceptionMessages(e)}");
                return null;
            }
        }

        public MetaModel LoadModel(string collectorId)
        {
            Trace(message: "Enter method");
            try {
                using var context = new CollectionRepoContext();
                var model = context.SerializedMetaModels.Find(collectorId);
                // A missing row leaves model null. The resulting exception is caught below, so the
                // caller gets null.
                return DeserializeModel(model.SerializedData).PatchAfterLoad();

            } catch (Exception e) {
                logger.Error(e, $"Error loading Model for {collectorId}: {Util.GetExceptionMessages(e)}");
                return null;
            }
        }

        public string ExportCollection(string collectorId)
        {
            var zipFile = ExportPath(collectorId);
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }
            using var context = new CollectionRepoContext();
            using var archive = ZipFile.Open(zipFile, ZipArchiveMode.Create);
            // The collector text compresses quickly. The model entry below uses NoCompression
            // because its bytes are already gzip.
            var collectorEntry = archive.CreateEntry(CollectorPath(collectorId), CompressionLevel.Fastest);
            var collector = context.SerializedCollectors.Find(collectorId);
            // The stored text is written as UTF-8 bytes, matching the "-collector.json" file
            // format.
            using (var memStream = new MemoryStream(Encoding.UTF8.GetBytes(collector.SerializedData)))
            using (Stream fileStreamInZip = collectorEntry.Open())
            {
                memStream.CopyTo(fileStreamInZip);
            }
            var modelEntry = archive.CreateEntry(ModelPath(collectorId), CompressionLevel.NoCompression);
            // Unlike the load methods, this is not wrapped in a try. A missing row throws to the
            // caller after the zip has been created.
            var model = context.SerializedMetaModels.Find(collectorId);
            using (var memStream = new MemoryStream(model.SerializedData))
            using (Stream fileStreamInZip = modelEntry.Open())
            {
                memStream.CopyTo(fileStreamInZip);
            }
            return zipFile;
        }

        public static void Trace(string message, [CallerMemberName] string memberName = "",
                                                [CallerLineNumber] int sourceLineNumber = 0)
        {
            logger.Trace($"<<Trace From>> {memberName}, line {sourceLineNumber}: {message}");
        }

        public async Task UpdateCollector(Collector collector)
        {
            Trace(message: "Enter method");
            try {
                using var context = new CollectionRepoContext();
            var newData = context.SerializedCollectors.Find(collector.Id);
            // Thrown so the update is not written as a new row. It is caught and logged below, so
            // the caller sees no error.
            if (newData == null) throw new ArgumentException($"Collector {collector.Id} does not exist in repository");
            newData.SerializedData = SerializeCollector(collector);
            await context.SaveChangesAsync();
                
            } catch (Exception e) {
                logger.Error(e, $"Error updating {collector.Id}: {Util.GetExceptionMessages(e)}");
            }
        }


        /// <summary>
        /// Writes the model as camelCase JSON with no indentation, encoded as UTF-16 text inside
        /// gzip. The gzip stream leaves the memory stream open, and the inner using block ends
        /// before ToArray. That disposal flushes writer, text writer and gzip in turn, so the
        /// returned bytes include the gzip trailer.
        /// </summary>
        byte[] SerializeModel(MetaModel model)
        {
            var jsonSettings = new JsonSerializerSettings
            {
                Converters = new List<Newtonsoft.Json.JsonConverter> { new Newtonsoft.Json.Converters.StringEnumConverter() },
                Formatting = Newtonsoft.Json.Formatting.Indented,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };

            using var updateStream = new MemoryStream();
            using (var compressionStream = new GZipStream(updateStream, CompressionMode.Compress, leaveOpen: true))
            using (var textWriter = new StreamWriter(compressionStream, System.Text.Encoding.Unicode))
            using (var writer = new JsonTextWriter(textWriter))
            {
                var serializier = new Newtonsoft.Json.JsonSerializer { ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(), Formatting = Newtonsoft.Json.Formatting.None };
                serializier.Serialize(writer, model);
            }
            return updateStream.ToArray();
        }

        /// <summary>
        /// StreamReader detects the byte order mark that the UTF-16 writer put first, so the text
        /// decodes correctly. Newtonsoft matches property names case-insensitively by default, so
        /// the camelCase names map back onto the model's properties.
        /// </summary>
        MetaModel DeserializeModel(byte[] compressedJson)
        {
            using var updateStream = new MemoryStream(compressedJson);
            using var compressionStream = new GZipStream(updateStream, CompressionMode.Decompress, leaveOpen: true);
            using var textWriter = new StreamReader(compressionStream);
            using var reader = new JsonTextReader(textWriter);
            var serializier = new Newtonsoft.Json.JsonSerializer();
            return serializier.Deserialize<MetaModel>(reader);
        }

        /// <summary>
        /// Property names keep their declared casing. AllowNamedFloatingPointLiterals lets NaN and
        /// Infinity be written as strings, and DeserializeCollector accepts them too, so such
        /// values round-trip.
        /// </summary>
        private static string SerializeCollector(Collector collector)
        {
            var options = new JsonSerializerOptions
            {
                WriteIndented = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
            };
            return System.Text.Json.JsonSerializer.Serialize(collector, options);
        }

        private static Collector DeserializeCollector(string data)
        {
            // A row with no data gives a null collector; LoadCollectorIndex adds that null to its
            // list.
            if (data == null) return null;
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
            };
            var collector = System.Text.Json.JsonSerializer.Deserialize<Collector>(data, options);
            return collector;

        }
    }
}
