/*
 * Static access to the JSON configuration files, kept in a per-user or machine-wide application
 * data folder chosen on each access by IsProcessMode. Each Get method reads its file through
 * LoadFromFile, which returns null for a missing or unreadable file, and then substitutes
 * defaults. Some Get methods write those defaults back, but only when the file is absent. Saves go
 * through SaveToFile, which creates the folder and writes indented JSON with enums as names,
 * matching the converter that LoadFromFile reads with. Project configuration also merges flag
 * properties from an embedded template into the stored list.
 */
using NLog;
using Ixlalix.Shared.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Ixlalix.Shared.Helpers;

namespace Ixlalix.Shared.Persistence
{
    public static class ConfigurationRepository
    {
        static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// True when started with --processmode or when ProcessUtil reports a mode other than Service.
        /// It is evaluated on every access, as are all paths built from it.
        /// </summary>
        static bool IsProcessMode => Environment.GetCommandLineArgs().Contains("--processmode") ||
            ((ProcessUtil.GetExecutionMode()) != Enums.ExecutionMode.Service);

        /// <summary>
        /// A process run uses the per-user LocalApplicationData folder, and a service run uses the
        /// machine-wide CommonApplicationData folder. The two modes therefore read and write
        /// different configuration files.
        /// </summary>
        public static string DefaultFolder =>
            Environment.GetFolderPath(IsProcessMode ? Environment.SpecialFolder.LocalApplicationData : Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// All file paths below share this subfolder of DefaultFolder. The forward slashes in the
        /// combined part are accepted as separators by the .NET path APIs.
        /// </summary>
        public static string ConfigFolder => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX");
        public static string ConfigFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-config.json");
        public static string ApiKeyFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-apikeys.json");
        /// <summary>
        /// Read only as the fallback in GetApiConfiguration; nothing here writes it.
        /// </summary>
        public static string LegacyApiKeyFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-apikey.json");
        public static string ProjectConfigFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-project-config.json");
        public static string SoterreConfigFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-soterre-config.json");
        public static string CustomFlagsFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-custom-flags.json");
        public static string AppGroupsFilePath => Path.Combine(DefaultFolder, $"BelnoVia/IXLALIX/ixlalix-app-groups.json");
        public static string DefaultTemplateFolder => Path.Combine(DefaultFolder, "BelnoVia/IXLALIX/Templates");

        /// <summary>
        /// A missing or unreadable file gives defaults; only a missing file is written back, so an
        /// unreadable file is left as it is.
        /// </summary>
        public static IxlalixConfiguration GetConfiguration()
        {
            // The file is re-read on every call. The file-backed and SQLite repositories read
            // RepoFolder from this result in their static fields.
            var config = LoadFromFile<IxlalixConfiguration>(ConfigFilePath);
            if (config == null)
            {
                logger.Info("Creating new config file");
                config = new IxlalixConfiguration();
                if (!File.Exists(ConfigFilePath)) SaveConfiguration(config);

            }
            return config;
        }

        public static void SaveConfiguration(IxlalixConfiguration config)
        {
            SaveToFile(config, ConfigFilePath);
            logger.Debug($"Configuration saved to {Path.GetFullPath(ConfigFilePath)}");
        }

        /// <summary>
        /// Falls back to the legacy single-key file and then to an empty set. When the new file is
        /// missing, the result is saved under the new name, so the legacy file is read only once.
        /// </summary>
        public static IxlalixApiKeyConfiguration GetApiConfiguration()
        {
            // Passing false keeps a missing file out of the error log, since a fresh install has
            // neither the new nor the legacy key file.
            var apiConfig = LoadFromFile<IxlalixApiKeyConfiguration>(ApiKeyFilePath, false);
            if (apiConfig == null)
            {
                apiConfig = LoadFromFile<IxlalixApiKeyConfiguration>(LegacyApiKeyFilePath, false) ??
                    new IxlalixApiKeyConfiguration();
                // This runs only on the fallback path, so the saved file always has a key list. A
                // new-format file that loads without ApiKeys keeps its null.
                apiConfig.ApiKeys ??= new List<IxlalixApiKey>();
                if (!File.Exists(ApiKeyFilePath)) SaveApiConfiguration(apiConfig);
            }
            return apiConfig;
        }

        public static void SaveApiConfiguration(IxlalixApiKeyConfiguration key)
        {
            SaveToFile(key, ApiKeyFilePath);
            logger.Debug($"ApiKey saved to {Path.GetFullPath(ApiKeyFilePath)}");
        }

        public static ProjectConfiguration GetDefaultProjectConfiguration()
        {
            var configs = GetProjectConfiguration();
            // Null when the stored list is empty.
            return configs.FirstOrDefault();
        }

        public static List<ProjectConfiguration> GetProjectConfiguration()
        {
            // The template is loaded on every call, even when the file exists, because it supplies
            // flags for the merge below.
            var defaultConfig = LoadTemplateProjectConfiguration();
            var projectConfig = LoadFromFile<List<ProjectConfiguration>>(ProjectConfigFilePath);
            if (projectConfig == null)
            {
                projectConfig = defaultConfig;
                // An unreadable file yields the template defaults for this call but is not
                // overwritten.
                if (!File.Exists(ProjectConfigFilePath)) SaveProjectConfiguration(projectConfig);
            }
            else
            {
                //Add new flags from default config
                foreach (var config in projectConfig)
                {
                    //Determine what flags are new in the default set, and add them to config
                    config.FlagProperties.AddRange(
                        defaultConfig.First().FlagProperties.Except(config.FlagProperties)
                        );
                }
            }
            // Flags that were merged in are not saved here. Every call adds them again in memory
            // until SaveProjectConfiguration writes the list. Except compares by the flag type's
            // own equality and drops duplicates among the added flags.
            return projectConfig;
        }

        public static SoterreConfigurations GetSoterreConfigurations()
        {
            // A missing file is expected and not logged; both branches give a wrapper around a
            // non-null list.
            var configs = LoadFromFile<List<SoterreConfiguration>>(SoterreConfigFilePath, false);
            if (configs == null)
            {
                return new SoterreConfigurations(new List<SoterreConfiguration>());
            }
            else
            {
                return new SoterreConfigurations(configs);
            }
        }

        public static void SaveSoterreConfigurations(SoterreConfigurations config)
        {
            SaveToFile(config.Configurations, SoterreConfigFilePath);
            logger.Debug($"SoterreConfigurations saved to {Path.GetFullPath(SoterreConfigFilePath)}");
        }

        /// <summary>
        /// Reads the embedded template whose name ends in "template-ixlalix-project-config.json". Any
        /// failure, including zero or several matches, falls back to ProjectConfiguration.Create().
        /// </summary>
        static List<ProjectConfiguration> LoadTemplateProjectConfiguration()
        {
            try
            {
                var asm = Assembly.GetExecutingAssembly();
                var resourceName = asm.GetManifestResourceNames().
                    Single(str => str.EndsWith("template-ixlalix-project-config.json"));
                // Read with default Newtonsoft settings. Those still read enum names, so the
                // template may use the same string form that SaveToFile writes.
                return JsonConvert.DeserializeObject<List<ProjectConfiguration>>((
                    new StreamReader(asm.GetManifestResourceStream(resourceName)).ReadToEnd()));
            }
            catch (Exception)
            {
                // The same fallback is used when the template is missing or its JSON does not
                // parse.
                return ProjectConfiguration.Create();
            }
        }

        public static void SaveProjectConfiguration(List<ProjectConfiguration> config)
        {
            SaveToFile(config, ProjectConfigFilePath);
            logger.Debug($"FlagConfig saved to {Path.GetFullPath(ProjectConfigFilePath)}");
        }

        public static CustomFlagRuleSet GetCustomFlagRules()
        {
            return LoadFromFile<CustomFlagRuleSet>(CustomFlagsFilePath, false) ?? new CustomFlagRuleSet();
        }

        public static void SaveCustomFlagRules(CustomFlagRuleSet ruleSet)
        {
            SaveToFile(ruleSet, CustomFlagsFilePath);
            logger.Debug($"CustomFlagRules saved to {Path.GetFullPath(CustomFlagsFilePath)}");
        }

        static void SaveToFile(object config, string path)
        {
            // Creates the whole folder chain, so the first save on a new machine succeeds.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // DefaultValueHandling.Include writes every property, even those holding defaults, so
            // each saved file lists all of its settings. StringEnumConverter writes enum names
            // rather than numbers.
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                DefaultValueHandling = DefaultValueHandling.Include,
                Converters = new List<JsonConverter>() { new Newtonsoft.Json.Converters.StringEnumConverter() }

            };
            File.WriteAllText(path, JsonConvert.SerializeObject(config, settings));
        }

        /// <summary>
        /// Every call logs the full path at Info level, including each Get method above. A missing
        /// folder raises DirectoryNotFoundException, which is not a FileNotFoundException, so it
        /// reaches the second catch and is logged as an error even when fileNotFoundIsError is
        /// false.
        /// </summary>
        static T LoadFromFile<T>(string filepath, bool fileNotFoundIsError = true)
        {
            logger.Info($"Loading Configuration from {Path.GetFullPath(filepath)}");
            var settings = new JsonSerializerSettings()
            {
                Converters = new List<JsonConverter>() { new Newtonsoft.Json.Converters.StringEnumConverter() }
            };
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(filepath), settings);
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
    }
}
