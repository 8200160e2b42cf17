/*
 * Stores each collection as files in the configured repository folder: a gzip-compressed JSON
 * model, an indented JSON collector whose CollectionSize records the compressed model's byte
 * length, and an optional flags file, all named from the collector id. Every path goes through
 * PathInFolder, which rejects ids that would leave their folder. SaveToFile and LoadFromFile pick
 * gzip or plain text by the ".gz" extension, so the naming helpers decide the format. Load methods
 * return default instead of throwing when a file is missing or unreadable. Export packs the
 * collector and model files into a zip in the temp folder, and import writes two streams back as
 * files.
 */
using System;
using System.Collections.Generic;
using Ixlalix.Shared.Model.Meta;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.User;
using System.Threading.Tasks;
using NLog;
using System.Runtime.CompilerServices;
using System.IO.Compression;

namespace Ixlalix.Shared.Persistence
{
    /// <summary>
    /// Repository that saves Collections to the file system
    /// </summary>
    public class CollectionFileRepository : ICollectionRepository, IUiRepository
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Read once, when the class is first used, so a RepoFolder changed later in the
        /// configuration is not seen until the process restarts.
        /// </summary>
        private static string repoFolder = ConfigurationRepository.GetConfiguration().RepoFolder;

        /// <summary>
        /// The "-collector.json" suffix is also the search pattern in LoadCollectorIndex; both must
        /// change together.
        /// </summary>
        private static string CollectorPath(string collectorId) => PathInFolder(repoFolder, $"{collectorId}-collector.json");

        private static string ModelPath(string collectorId) => PathInFolder(repoFolder, $"{collectorId}.gz");

        private static string FlagsPath(string collectorId) => PathInFolder(repoFolder, $"{collectorId}-flags.json");

        private static string ExportPath(string collectorId) => PathInFolder(Path.GetTempPath(), $"IXLALIX-Collection-{collectorId}.zip");

        /// <summary>
        /// Both paths are made absolute, and the file's parent folder must equal the base folder
        /// exactly (ordinal, so case-sensitive). For example, id "../x" resolves into the parent
        /// folder and id "a/b" into subfolder "a", and both throw ArgumentException. The trailing
        /// separator is trimmed because GetFullPath keeps one on a folder given with it, while
        /// GetDirectoryName never returns one.
        /// </summary>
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


        public CollectionFileRepository()
        {
            logger.Debug($"CollectionFileRepository using folder: {repoFolder}");
            // A no-op when the folder exists; it ensures later writes and Directory.GetFiles have
            // a folder to use.
            Directory.CreateDirectory(repoFolder);
        }

            public async Task SaveCollection(Collector collector, MetaModel model)
        {
            Trace(message: "Enter method");
            // The model is written first, so its compressed size on disk is known before the
            // collector is saved. HasCollection and LoadCollectorIndex look only at the collector
            // file, so a collection shows up only once both files exist.
            var length = SaveToFile(model, ModelPath(collector.Id));
            collector.CollectionSize = length;
            SaveToFile(collector, CollectorPath(collector.Id));
        }
        public void DeleteCollection(string collectorId) {
            Trace(message: "Enter method");
            // File.Delete does not throw for a missing file. Other errors are logged, not
            // rethrown. The flags file is removed separately by DeleteFlags.
            try {
                File.Delete(CollectorPath(collectorId));
                File.Delete(ModelPath(collectorId));
            } catch (Exception e) {
                logger.Error(e, $"Error deleteing collection for {collectorId}");
            }


        }

        public string ExportCollection(string collectorId)
        {
            var zipFile = ExportPath(collectorId);
            // ZipArchiveMode.Create cannot open a file that already exists, so an earlier export
            // of the same id is removed first.
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }
            // The using declaration disposes the archive when the method returns, which writes the
            // zip's directory before the caller opens the file.
            using var archive = ZipFile.Open(zipFile, ZipArchiveMode.Create);
            archive.CreateEntryFromFile(CollectorPath(collectorId), Path.GetFileName(CollectorPath(collectorId)));
            // The model file is already gzip, so it is stored without recompressing. Entry names
            // are the bare file names used in the repository folder.
            archive.CreateEntryFromFile(ModelPath(collectorId), Path.GetFileName(ModelPath(collectorId)), CompressionLevel.NoCompression);
            return zipFile;
        }

        public async Task ImportCollection(string collectorId, Stream collector, Stream model)
        {
            await StreamToFile(model, ModelPath(collectorId));
            await StreamToFile(collector, CollectorPath(collectorId));
        }

        public Collector LoadCollector(string collectorId)
        {
            Trace(message: "Enter method");
            return LoadFromFile<Collector>(CollectorPath(collectorId));
        }


        public bool HasCollection(string collectorId)
        {
            return File.Exists(CollectorPath(collectorId));
        }

        public IEnumerable<Collector> LoadCollectorIndex()
        {
            Trace(message: "Enter method");
            List<Collector> collectors = new List<Collector>();
            // Each match is deserialized; an unreadable file adds a null entry instead of stopping
            // the loop.
            var files = Directory.GetFiles(repoFolder, "*-collector.json");
            foreach (var file in files)
            {
                collectors.Add(LoadFromFile<Collector>(file));
            }

            return collectors;
        }

        public MetaModel LoadModel(string collectorId)
        {
            Trace(message: "Enter method");
            return LoadFromFile<MetaModel>(ModelPath(collectorId)).PatchAfterLoad();
        }

        public void SaveFlags(string collectorId, IEnumerable<AnalysisFlagState> flags)
        {
            Trace(message: "Enter method");
            SaveToFile(flags, FlagsPath(collectorId));
        }

        public List<AnalysisFlagState> LoadFlags(string collectorId)
        {
            // A missing flags file is normal here, so it is not logged, and the result is null.
            return LoadFromFile<List<AnalysisFlagState>>(FlagsPath(collectorId), false);
        }

        public void DeleteFlags(string collectorId)
        {
            Trace(message: "Enter method");
            try
            {
                var file = FlagsPath(collectorId);
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"Error deleteing flags for {collectorId}");
            }
        }

        async Task StreamToFile(Stream stream, string filepath)
        {
            using Stream outfile = new FileStream(filepath, FileMode.Create);
            await stream.CopyToAsync(outfile);
        }

        /// <summary>
        /// Returns the file's size on disk. WhenWritingDefault leaves out properties holding null,
        /// zero or false.
        /// </summary>
        long SaveToFile(object obj, string filepath, bool? compressOption = null)
        {
            var options = new JsonSerializerOptions
            {
                WriteIndented = true,
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
            };

            if (Path.GetExtension(filepath).ToLower() == ".gz")
            {
                // The using declarations end with this if block. The gzip stream is disposed
                // first, writing its trailer and then closing the file (leaveOpen is false), so
                // the length read below is the final size.
                using var updateStream = new FileStream(filepath, FileMode.Create);
                using var compressionStream = new GZipStream(updateStream, CompressionMode.Compress, leaveOpen: false);
                JsonSerializer.Serialize(compressionStream, obj, options);
                updateStream.Flush();
            }
            else
            {
                File.WriteAllText(filepath, JsonSerializer.Serialize(obj, options));
            }

            return new FileInfo(filepath).Length;
        }

        /// <summary>
        /// Missing files return default and are logged only when fileNotFoundIsError is true. Any
        /// other error, including a missing folder, is always logged and also returns default.
        /// </summary>
        static T LoadFromFile<T>(string filepath, bool fileNotFoundIsError = true)
        {
            try
            {
                string json;
                if (Path.GetExtension(filepath).ToLower() == ".gz")
                {
                    using (var updateStream = new FileStream(filepath, FileMode.Open))
                    {
                        using (var uncompressionStream = new GZipStream(updateStream, CompressionMode.Decompress))
                        {
                            using (var reader = new StreamReader(uncompressionStream))
                                json = reader.ReadToEnd();
                        }
                    }
                } else {
                    json = File.ReadAllText(filepath);
                }
                // Existing members (a meta entry's MetaId, which links back to it) are filled, not replaced, as the database repository's reader does.
                return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate });
            }
            catch (FileNotFoundException e)
            {
                if (fileNotFoundIsError) logger.Error(e.Message);
                return default;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return default;
            }
        }


        /// <summary>
        /// The member name and line number are filled in at each call site by the caller-info
        /// attributes. Callers pass only the message.
        /// </summary>
        public static void Trace(string message, [CallerMemberName] string memberName = "",
                                                [CallerLineNumber] int sourceLineNumber = 0)
        {
            logger.Trace($"<<Trace From>> {memberName}, line {sourceLineNumber}: {message}");
        }

        public async Task UpdateCollector(Collector collector)
        {
            Trace(message: "Enter method");
            // Only the collector file is rewritten. CollectionSize keeps whatever value the
            // caller's object holds.
            SaveToFile(collector, CollectorPath(collector.Id));
        }

        public void SaveUser(IxlalixUserBase user)
        {
            throw new NotImplementedException();
        }

        public List<IxlalixUserBase>  GetUsers()
        {
            throw new NotImplementedException();
        }

        public void DeleteUser(string Id)
        {
            throw new NotImplementedException();
        }
    }
}
