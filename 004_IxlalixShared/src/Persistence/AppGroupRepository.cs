/*
 * Stores app groups as one indented JSON document on disk. Every call reads the whole file, and
 * every change rewrites it whole. A single static lock spans all instances, so reads and
 * read-modify-write updates never interleave within the process, even when instances point at
 * different files. Reads go through Load, which turns any load failure into an empty set. Save and
 * Delete use LoadForUpdate, so a corrupt file makes them throw rather than overwrite it with an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.Persistence
{
    public class AppGroupRepository : IAppGroupRepository
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly object _lock = new object();

        private readonly string _filePath;

        /// <summary>
        /// A null path falls back to the configured app groups file path.
        /// </summary>
        public AppGroupRepository(string filePath = null)
            => _filePath = filePath ?? ConfigurationRepository.AppGroupsFilePath;

        public IEnumerable<AppGroup> GetAll()
        {
            lock (_lock)
            {
                return Load().AppGroups;
            }
        }

        public AppGroup Get(string id)
        {
            lock (_lock)
            {
                // Returns null when no group has the id; ids compare case-insensitively.
                return Load().AppGroups.FirstOrDefault(x => string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
            }
        }

        public AppGroup Save(AppGroup group)
        {
            lock (_lock)
            {
                var set = LoadForUpdate();
                var existing = set.AppGroups.FirstOrDefault(x => string.Equals(x.Id, group.Id, StringComparison.OrdinalIgnoreCase));

                // A group whose id is not in the file is added as new, and a null or empty id gets
                // a fresh GUID first. A match is replaced at its existing index, keeping list
                // order.
                if (existing == null)
                {
                    if (string.IsNullOrEmpty(group.Id)) group.Id = Guid.NewGuid().ToString();
                    group.CreatedDateTime = DateTime.Now;
                    group.ModifiedDateTime = group.CreatedDateTime;
                    set.AppGroups.Add(group);
                }
                else
                {
                    // Preserve provenance from the original record
                    group.CreatedDateTime = existing.CreatedDateTime;
                    group.CreatedBy = existing.CreatedBy;
                    // ModifiedBy is taken from the incoming group as it is; only the timestamps
                    // and CreatedBy are reset here.
                    group.ModifiedDateTime = DateTime.Now;
                    set.AppGroups[set.AppGroups.IndexOf(existing)] = group;
                }

                Persist(set);
                return group;
            }
        }

        public bool Delete(string id)
        {
            lock (_lock)
            {
                var set = LoadForUpdate();
                // Removes every group with a matching id, so duplicates go too. The file is
                // rewritten only when something was removed.
                var removed = set.AppGroups.RemoveAll(x => string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
                if (removed > 0) Persist(set);
                return removed > 0;
            }
        }

        public bool ExistsByName(string name, string excludeId = null)
        {
            lock (_lock)
            {
                // True when a group has the same name, ignoring case. Passing a group's own id as
                // excludeId lets it keep its current name; with excludeId null, every match
                // counts.
                return Load().AppGroups.Any(x =>
                    string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(x.Id, excludeId, StringComparison.OrdinalIgnoreCase));
            }
        }

        private AppGroupSet Load()
        {
            try
            {
                // A missing, unreadable or invalid file yields an empty set for reads.
                return LoadForUpdate();
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"Error loading app groups from {_filePath}: {ex.Message}");
                return new AppGroupSet();
            }
        }

        private AppGroupSet LoadForUpdate()
        {
            if (!File.Exists(_filePath)) return new AppGroupSet();
            var json = File.ReadAllText(_filePath);
            return JsonConvert.DeserializeObject<AppGroupSet>(json, SerializerSettings) ?? new AppGroupSet();
        }

        private void Persist(AppGroupSet set)
        {
            // Creates the folder on first save; Path.GetDirectoryName returns an empty string for
            // a bare file name, which needs no folder.
            var directory = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(set, SerializerSettings));
            logger.Debug($"App groups saved to {Path.GetFullPath(_filePath)}");
        }

        /// <summary>
        /// A new settings object is built per use, and enums are written as names rather than
        /// numbers.
        /// </summary>
        private static JsonSerializerSettings SerializerSettings => new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() }
        };
    }
}
