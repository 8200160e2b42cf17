/*
 * Keeps in-memory copies of five configuration files and a FeatureGovernor, loads them all once
 * when constructed, and keeps them current by watching the config and license folders. Getters
 * return the cached objects, and the Save methods write through ConfigurationRepository.
 * File-change events are debounced: each event restarts a one-second one-shot timer, and when it
 * fires, the collected paths are re-read one by one and ConfigurationChanged is raised once for
 * the batch. License changes use a separate timer and only rebuild the FeatureGovernor. Both
 * timers and the pending path set are guarded by one shared lock.
 */
using Microsoft.Extensions.Logging;
using Ixlalix.License.Persistence;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Persistence;
using System.Diagnostics;

namespace Ixlalix.Shared.Service;

public class IxlalixConfigurationService : IIxlalixConfigurationService
{
    private readonly ILogger<IxlalixConfigurationService> _logger;

    private IxlalixConfiguration _configuration;
    private List<ProjectConfiguration> _projectConfiguration;
    private IxlalixApiKeyConfiguration _apiConfiguration;
    private FeatureGovernor _featureGovernor;
    private SoterreConfigurations _soterreConfigurations;
    private CustomFlagRuleSet _customFlagRules;
    FileSystemWatcher watcher;
    FileSystemWatcher watcherLicense;

    /// <summary>
    /// Raised only after a watcher-driven batch reload, on the timer's thread pool thread; Reload
    /// and the Save methods do not raise it.
    /// </summary>
    public event EventHandler ConfigurationChanged;

    public FeatureGovernor Features => _featureGovernor;
    public HostProperties HostProperties { get; set; }

    /// <summary>
    /// If no logger is passed, it builds a local factory at Information level.
    /// </summary>
    public IxlalixConfigurationService(ILogger<IxlalixConfigurationService> logger = null)
    {
        if (logger != null)
        {
            _logger = logger;
        }
        else
        {
            using var loggerFactory = LoggerFactory.Create(loggingBuilder =>
            {
                loggingBuilder.SetMinimumLevel(LogLevel.Information);
            });

            _logger = loggerFactory.CreateLogger<IxlalixConfigurationService>();
        }
        HostProperties = new HostProperties();

        // Loading happens before the watchers start, so every cached field is filled before any
        // change event can reach ReloadFile.
        LoadConfig();
        InitWatcher();
    }

    public IxlalixApiKeyConfiguration GetApiKeyConfiguration()
    {
        return _apiConfiguration;
    }

    /// <summary>
    /// Persists the cached object itself, so changes made to the instance returned by
    /// GetApiKeyConfiguration are what get written.
    /// </summary>
    public void SaveApiKeyConfiguration()
    {
        ConfigurationRepository.SaveApiConfiguration(_apiConfiguration);
    }

    public IxlalixConfiguration GetConfiguration()
    {
        return _configuration;
    }

    public void SaveConfiguration()
    {
        ConfigurationRepository.SaveConfiguration(_configuration);
    }

    public ProjectConfiguration GetProjectConfiguration()
    {
        // Returns the first entry whose Name equals the literal in the predicate, or null when no
        // entry matches.
        return _projectConfiguration.FirstOrDefault(x => x.Name == "");
    }

    public void SetProjectConfiguration(ProjectConfiguration config)
    {
        // Remove uses the list's equality check, so an entry already held is moved to the end
        // rather than duplicated; an unknown one is just appended. The whole list is then written
        // back.
        _projectConfiguration.Remove(config);
        _projectConfiguration.Add(config);
        ConfigurationRepository.SaveProjectConfiguration(_projectConfiguration);
    }

    public SoterreConfigurations GetSoterreConfigurations()
    {
        return _soterreConfigurations;
    }

    public void SaveSoterreConfigurations(SoterreConfigurations soterreConfigurations)
    {
        // Writes the given set through the repository but leaves _soterreConfigurations unchanged,
        // so GetSoterreConfigurations returns the old object until a watcher reload or Reload.
        ConfigurationRepository.SaveSoterreConfigurations(soterreConfigurations);
    }

    public CustomFlagRuleSet GetCustomFlagRules()
    {
        return _customFlagRules;
    }

    public void SaveCustomFlagRules(CustomFlagRuleSet ruleSet)
    {
        // The cache is replaced before persisting, so GetCustomFlagRules returns the new set even
        // if the write throws.
        _customFlagRules = ruleSet;
        ConfigurationRepository.SaveCustomFlagRules(ruleSet);
    }

    public bool HasCustomCategoryFlagsDefined()
    {
        // True only if at least one rule is both in the Custom category and enabled; disabled
        // custom rules do not count.
        return _customFlagRules.Rules.Any(r => r.Category == AnalysisFlagCategory.Custom && r.Enabled);
    }

    /// <summary>
    /// Re-reads all files and builds a new FeatureGovernor synchronously, without raising
    /// ConfigurationChanged.
    /// </summary>
    public void Reload()
    {
        LoadConfig();
    }

    private readonly object _reloadLock = new();
    private Timer? _reloadTimer;
    private Timer? _licenseReloadTimer;
    /// <summary>
    /// Case-insensitive, so repeated events for one file within a debounce window collapse into one
    /// entry.
    /// </summary>
    private readonly HashSet<string> _pendingChanges = new(StringComparer.OrdinalIgnoreCase);
    private const int DebounceMs = 1000;

    public Dictionary<string, AnalysisFlagLevel> GetFlagLevelLookup()
    {
        var result = new Dictionary<string, AnalysisFlagLevel>();

        // Project flags are added first and custom rules second, and the indexer overwrites. So if
        // flag key X has level A and a custom rule named "X" has level B, result["X"] is B. A null
        // custom rule set is skipped.
        GetProjectConfiguration().FlagProperties.ForEach(x => result[x.Key.ToString()] = x.Level);

        // Custom rules — keyed by CustomFlagRule.Name
        GetCustomFlagRules()?.Rules.ForEach(x => result[x.Name] = x.Level);

        return result;
    }

    private void LoadConfig()
    {
        _configuration = ConfigurationRepository.GetConfiguration();
        _projectConfiguration = ConfigurationRepository.GetProjectConfiguration();
        _apiConfiguration = ConfigurationRepository.GetApiConfiguration();
        _featureGovernor = new();
        _soterreConfigurations = ConfigurationRepository.GetSoterreConfigurations();
        _customFlagRules = ConfigurationRepository.GetCustomFlagRules();
    }

    private void InitWatcher()
    {
        try
        {
            // FileSystemWatcher throws for a missing directory, so the folder is created first.
            Directory.CreateDirectory(ConfigurationRepository.ConfigFolder);

            watcher = new FileSystemWatcher(ConfigurationRepository.ConfigFolder);
            // Only last-write changes are reported, and the filters limit events to the five known
            // file names.
            watcher.NotifyFilter = NotifyFilters.LastWrite;
            watcher.Filters.Add(Path.GetFileName(ConfigurationRepository.ConfigFilePath));
            watcher.Filters.Add(Path.GetFileName(ConfigurationRepository.ProjectConfigFilePath));
            watcher.Filters.Add(Path.GetFileName(ConfigurationRepository.ApiKeyFilePath));
            watcher.Filters.Add(Path.GetFileName(ConfigurationRepository.SoterreConfigFilePath));
            watcher.Filters.Add(Path.GetFileName(ConfigurationRepository.CustomFlagsFilePath));
            watcher.Changed += OnChanged;
            watcher.EnableRaisingEvents = true;

            Directory.CreateDirectory(LicenseRepository.LicenseFolder);

            watcherLicense = new FileSystemWatcher(LicenseRepository.LicenseFolder);
            watcherLicense.NotifyFilter = NotifyFilters.LastWrite;
            watcherLicense.Filters.Add(Path.GetFileName(LicenseRepository.LicensePath));
            watcherLicense.Changed += OnLicenseChanged;
            watcherLicense.EnableRaisingEvents = true;
        }
        catch (Exception ex)
        {
            // A failure leaves the service working on its loaded values, with no automatic reload;
            // if only the license part fails, the config watcher stays active.
            _logger.LogError(ex, "Error initializing watcher");
        }

    }


    private void OnChanged(object sender, FileSystemEventArgs e)
    {
        if (e.ChangeType != WatcherChangeTypes.Changed)
            return;

        lock (_reloadLock)
        {
            // For writes at 0, 400 and 900 ms, each event pushes the timer back to a full second,
            // so one reload runs at about 1900 ms covering every path collected.
            _pendingChanges.Add(e.FullPath);

            if (_reloadTimer == null)
                _reloadTimer = new Timer(_ => ReloadDebounced(), null, DebounceMs, Timeout.Infinite);
            else
                _reloadTimer.Change(DebounceMs, Timeout.Infinite);
        }
    }

    private void ReloadDebounced()
    {
        List<string> paths;
        lock (_reloadLock)
        {
            // Snapshot and clear before reloading — new changes during reload will
            // accumulate in _pendingChanges and trigger a second debounce cycle.
            paths = [.. _pendingChanges];
            _pendingChanges.Clear();
        }

        try
        {
            // An exception from one file stops the remaining files and skips the event. The paths
            // were already cleared, so they are not retried until they change again.
            foreach (var path in paths)
                ReloadFile(path);

            ConfigurationChanged?.Invoke(this, EventArgs.Empty);
            _logger.LogInformation($"Configuration reloaded in {Process.GetCurrentProcess().ProcessName}");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error reloading configuration");
        }
    }

    private void ReloadFile(string changedPath)
    {
        // Each match replaces just that one cached object; paths matching none of the five are
        // ignored.
        if (PathEquals(changedPath, ConfigurationRepository.ConfigFilePath))
            _configuration = ConfigurationRepository.GetConfiguration();
        else if (PathEquals(changedPath, ConfigurationRepository.ProjectConfigFilePath))
            _projectConfiguration = ConfigurationRepository.GetProjectConfiguration();
        else if (PathEquals(changedPath, ConfigurationRepository.ApiKeyFilePath))
            _apiConfiguration = ConfigurationRepository.GetApiConfiguration();
        else if (PathEquals(changedPath, ConfigurationRepository.SoterreConfigFilePath))
            _soterreConfigurations = ConfigurationRepository.GetSoterreConfigurations();
        else if (PathEquals(changedPath, ConfigurationRepository.CustomFlagsFilePath))
            _customFlagRules = ConfigurationRepository.GetCustomFlagRules();
    }

    /// <summary>
    /// Both sides are made absolute against the current directory and compared case-insensitively,
    /// so relative and absolute forms of one file match.
    /// </summary>
    private static bool PathEquals(string a, string b) =>
        string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);

    private void OnLicenseChanged(object sender, FileSystemEventArgs e)
    {
        if (e.ChangeType != WatcherChangeTypes.Changed)
            return;

        lock (_reloadLock)
        {
            // Same one-second debounce as OnChanged but with its own timer, and no path set
            // because only one file is watched.
            if (_licenseReloadTimer == null)
                _licenseReloadTimer = new Timer(_ => LicenseReloadDebounced(), null, DebounceMs, Timeout.Infinite);
            else
                _licenseReloadTimer.Change(DebounceMs, Timeout.Infinite);
        }
    }

    private void LicenseReloadDebounced()
    {
        try
        {
            // Creating a new governor is the whole reload; Features returns the new instance
            // afterwards, and ConfigurationChanged is not raised.
            _featureGovernor = new();
            _logger.LogInformation($"License reloaded in {Process.GetCurrentProcess().ProcessName}");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error reloading license");
        }
    }
}
