/*
 * Application-wide settings with change tracking. Each setter ignores a value equal to the current
 * one; otherwise it stores the value and raises the inherited OnPropertyChanged. Settings such as
 * the ports, base path, HTTPS, certificate, log folder, HTTP timeout and proxy also set
 * ServiceRestartRequired. The proxy password and the AI key are held as plain text in memory and
 * are protected or unprotected only while the inherited _isSerializing or _isDeserializing flag is
 * set, whereas the admin password is stored protected at all times. The constructor supplies the
 * data protector and feature governor these members rely on.
 */
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Microsoft.AspNetCore.DataProtection;
using Newtonsoft.Json;
using NLog;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;

namespace Ixlalix.Shared.Configuration;

[Serializable]
[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
public class IxlalixConfiguration : ConfigurationBase
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Default folders are built under ConfigurationRepository.DefaultFolder; the setters accept
    /// any string and do not check that the folder exists.
    /// </summary>
    private string _logFolder = Path.Combine(ConfigurationRepository.DefaultFolder, "BelnoVia/IXLALIX/log");
    private string _connectionFolder = Path.Combine(ConfigurationRepository.DefaultFolder, "BelnoVia/IXLALIX/connections");
    private string _logLevel = "Information";
    private string _licenseFolder = Path.Combine(ConfigurationRepository.DefaultFolder, "BelnoVia/IXLALIX/license");
    private string _repoFolder = Path.Combine(ConfigurationRepository.DefaultFolder, "BelnoVia/IXLALIX/repo");
    private string _repoType = "database";
    private int _apiPort = 5000;
    private int _uiPort = 5003;
    private string _basePath = "";
    private int _idlePruneHours = 0;
    private int _httpClientTimeout = 100;
    private bool _useHttps = false;
    private string _certificateThumbprint = "";
    private bool _useAuthenticationWindows = false;
    private bool _useAuthenticationQlik = false;
    private bool _dynamicUsers = false;
    private bool _showImportedCollections = true;
    private bool _showOfflineCollections = false;
    private bool _useProxy = false;
    private string _proxyHost = "";
    private int _proxyPort = 0;
    private string _proxyCredentialUserid = "";
    private string _proxyCredentialPassword = "";
    private string _proxyCredentialDomain = "";
    private string _adminGroups = "";
    private string _userGroups = "";
    private string _projectManagerGroups ="";

    /// <summary>
    /// Collection throttling defaults; the coefficient is read as a percentage of the processor
    /// count by GetParallelismTarget.
    /// </summary>
    private int _maxConcurrentCollections = 2;
    private int _maxQueuedCollections = 10;
    private int _multiProcesingCoefficient = 80;
    private int _tasksPerCollector = 4;
    private bool _apiAuth = true;
    private string _adminPassword = "";
    private bool _enableAI = false;
    private string _openAIApiKey = "";
    private string _language = "";
    private bool _primeUIView = true;
    private bool _serviceRestartRequired;

    /// <summary>
    /// Created once per instance in the constructor and used to protect and unprotect the secret
    /// properties.
    /// </summary>
    private IDataProtector _dataProtector;
    private FeatureGovernor _featureGovernor;

    /// <summary>
    /// Ignored by both Newtonsoft and System.Text.Json, so it is never written out with the rest of
    /// the settings.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public bool SaveRequested { get; set; }

    public string LogFolder
    {
        get => _logFolder;
        set
        {
            // Equality guard: assigning the current value raises no notification and requests no
            // restart; every setter below follows the same pattern.
            if (_logFolder != value)
            {
                _logFolder = value;
                // Changing the log folder flags a service restart, unlike the connection, license
                // and repo folders below.
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(LogFolder));
            }
        }
    }

    public string ConnectionFolder
    {
        get => _connectionFolder;
        set
        {
            if (_connectionFolder != value)
            {
                _connectionFolder = value;
                OnPropertyChanged(nameof(ConnectionFolder));
            }
        }
    }

    public string LogLevel
    {
        get => _logLevel;
        set
        {
            if (_logLevel != value)
            {
                _logLevel = value;
                OnPropertyChanged(nameof(LogLevel));
            }
        }
    }

    public string LicenseFolder
    {
        get => _licenseFolder;
        set
        {
            if (_licenseFolder != value)
            {
                _licenseFolder = value;
                OnPropertyChanged(nameof(LicenseFolder));
            }
        }
    }

    public string RepoFolder
    {
        get => _repoFolder;
        set
        {
            if (_repoFolder != value)
            {
                _repoFolder = value;
                OnPropertyChanged(nameof(RepoFolder));
            }
        }
    }

    public string RepoType
    {
        get => _repoType;
        set
        {
            if (_repoType != value)
            {
                _repoType = value;
                OnPropertyChanged(nameof(RepoType));
            }
        }
    }

    public int ApiPort
    {
        get => _apiPort;
        set
        {
            if (_apiPort != value)
            {
                _apiPort = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ApiPort));
            }
        }
    }

    public int UiPort
    {
        get => _uiPort;
        set
        {
            if (_uiPort != value)
            {
                _uiPort = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(UiPort));
            }
        }
    }

    public string BasePath
    {
        get => _basePath;
        set
        {
            // Normalizing before the comparison makes spellings such as 'ui/' and '/ui' count as
            // the same value, so they raise no change and request no restart.
            value = NormalizeBasePath(value);
            if (_basePath != value)
            {
                _basePath = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(BasePath));
            }
        }
    }

    public static string NormalizeBasePath(string? basePath)
    {
        if (string.IsNullOrWhiteSpace(basePath))
            return "";

        var normalized = basePath.Trim().Replace('\\', '/').Trim('/');
        return normalized.Length == 0 ? "" : "/" + normalized;
    }

    public int IdlePruneHours
    {
        get => _idlePruneHours;
        set
        {
            if (_idlePruneHours != value)
            {
                _idlePruneHours = value;
                OnPropertyChanged(nameof(IdlePruneHours));
            }
        }
    }

    public int HttpClientTimeout
    {
        get => _httpClientTimeout;
        set
        {
            if (_httpClientTimeout != value)
            {
                _httpClientTimeout = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(HttpClientTimeout));
            }
        }
    }

    public bool UseHttps
    {
        get => _useHttps;
        set
        {
            if (_useHttps != value)
            {
                _useHttps = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(UseHttps));
            }
        }
    }

    public string CertificateThumbprint
    {
        get => _certificateThumbprint;
        set
        {
            if (_certificateThumbprint != value)
            {
                _certificateThumbprint = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(CertificateThumbprint));
            }
        }
    }

    public bool UseAuthenticationWindows
    {
        get => _useAuthenticationWindows;
        set
        {
            if (_useAuthenticationWindows != value)
            {
                // Checking UseAuthenticationNone both before and after the change flags a restart
                // whenever the configuration moves between no authentication and some. Example:
                // with both flags false, setting Windows true fires the first check; with Windows
                // true and UseAuthenticationQlik false, clearing Windows fires the second check;
                // with Windows true, setting UseAuthenticationQlik true fires neither check, so no
                // restart is requested.
                if (UseAuthenticationNone)
                    ServiceRestartRequired = true;
                _useAuthenticationWindows = value;
                if (UseAuthenticationNone)
                    ServiceRestartRequired = true;
                OnPropertyChanged(nameof(UseAuthenticationWindows));
            }
        }
    }

    public bool UseAuthenticationQlik
    {
        get => _useAuthenticationQlik;
        set
        {
            if (_useAuthenticationQlik != value)
            {
                // Uses the same before-and-after check as UseAuthenticationWindows.
                if (UseAuthenticationNone)
                    ServiceRestartRequired = true;
                _useAuthenticationQlik = value;
                if (UseAuthenticationNone)
                    ServiceRestartRequired = true;
                OnPropertyChanged(nameof(UseAuthenticationQlik));
            }
        }
    }

    /// <summary>
    /// True only when neither authentication flag is set; the two authentication setters use it to
    /// detect entering or leaving that mode.
    /// </summary>
    public bool UseAuthenticationNone => !UseAuthenticationQlik && !UseAuthenticationWindows;

    public bool DynamicUsers
    {
        get => _dynamicUsers;
        set
        {
            if (_dynamicUsers != value)
            {
                _dynamicUsers = value;
                OnPropertyChanged(nameof(DynamicUsers));
            }
        }
    }

    public bool ShowImportedCollections
    {
        get => _showImportedCollections;
        set
        {
            if (_showImportedCollections != value)
            {
                _showImportedCollections = value;
                OnPropertyChanged(nameof(ShowImportedCollections));
            }
        }
    }

    public bool ShowOfflineCollections
    {
        get => _showOfflineCollections;
        set
        {
            if (_showOfflineCollections != value)
            {
                _showOfflineCollections = value;
                OnPropertyChanged(nameof(ShowOfflineCollections));
            }
        }
    }

    public string AdminGroups
    {
        get => _adminGroups;
        set
        {
            // Trimmed before the comparison so that surrounding whitespace alone is not a change;
            // a null value stays null and is stored as null.
            value = value?.Trim();
            if (_adminGroups != value)
            {
                _adminGroups = value;
                OnPropertyChanged(nameof(AdminGroups));
            }
        }
    }

    public string UserGroups
    {
        get => _userGroups;
        set
        {
            value = value?.Trim();
            if (_userGroups != value)
            {
                _userGroups = value;
                OnPropertyChanged(nameof(UserGroups));
            }
        }
    }

    public string ProjectManagerGroups
    {
        get => _projectManagerGroups;
        set
        {
            value = value?.Trim();
            if (_projectManagerGroups != value)
            {
                _projectManagerGroups = value;
                OnPropertyChanged(nameof(ProjectManagerGroups));
            }
        }
    }

    public int MaxConcurrentCollections
    {
        get => _maxConcurrentCollections;
        set
        {
            if (_maxConcurrentCollections != value)
            {
                _maxConcurrentCollections = value;
                OnPropertyChanged(nameof(MaxConcurrentCollections));
            }
        }
    }

    public int MaxQueuedCollections
    {
        get => _maxQueuedCollections;
        set
        {
            if (_maxQueuedCollections != value)
            {
                _maxQueuedCollections = value;
                OnPropertyChanged(nameof(MaxQueuedCollections));
            }
        }
    }

    public int MultiProcesingCoefficient
    {
        get => _multiProcesingCoefficient;
        set
        {
            if (_multiProcesingCoefficient != value)
            {
                _multiProcesingCoefficient = value;
                OnPropertyChanged(nameof(MultiProcesingCoefficient));
            }
        }
    }

    public int GetParallelismTarget()
    {
        // Takes a percentage of the logical processors, rounds up and returns at least 1. Example:
        // a coefficient of 80 on 8 processors gives 0.8 * 8 = 6.4, which rounds up to 7; a
        // coefficient of 0 gives 0, which is raised to 1. It reads the field directly, so no
        // notification is involved.
        return Math.Max(1, (int)Math.Ceiling(_multiProcesingCoefficient / (float)100 * Environment.ProcessorCount));
    }

    public int TasksPerCollector
    {
        get => _tasksPerCollector;
        set
        {
            if (_tasksPerCollector != value)
            {
                _tasksPerCollector = value;
                OnPropertyChanged(nameof(TasksPerCollector));
            }
        }
    }

    public bool ApiAuth
    {
        get => _apiAuth;
        set
        {
            if (_apiAuth != value)
            {
                _apiAuth = value;
                OnPropertyChanged(nameof(ApiAuth));
            }
        }
    }

    /// <summary>
    /// Derived from UseHttps and excluded from JSON; UiUrl uses it, while ApiBaseAddress and ApiUrl
    /// are plain http regardless.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public string Scheme => _useHttps ? "https" : "http";

    public bool UseProxy
    {
        get => _useProxy;
        set
        {
            if (_useProxy != value)
            {
                _useProxy = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(UseProxy));
            }
        }
    }

    public string ProxyHost
    {
        get => _proxyHost;
        set
        {
            if (_proxyHost != value)
            {
                _proxyHost = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ProxyHost));
            }
        }
    }

    public int ProxyPort
    {
        get => _proxyPort;
        set
        {
            if (_proxyPort != value)
            {
                _proxyPort = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ProxyPort));
            }
        }
    }

    public string ProxyCredentialUserid
    {
        get => _proxyCredentialUserid;
        set
        {
            if (_proxyCredentialUserid != value)
            {
                _proxyCredentialUserid = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ProxyCredentialUserid));
            }
        }
    }

    public string? ProxyCredentialPassword
    {
        get
        {
            // While the base class reports that serialization is in progress, the getter hands out
            // the protected form; at all other times callers get the plain text. A null protector
            // yields null.
            if (_isSerializing)
                // We don't want to serialize the unencrypted value
                return _dataProtector?.Protect(_proxyCredentialPassword);
            else
                return _proxyCredentialPassword;
        }
        set
        {
            // During deserialization the incoming value is the stored protected form and goes
            // through UnprotectOrNull before the comparison; outside deserialization the value is
            // taken as plain text.
            value = _isDeserializing ? UnprotectOrNull(_dataProtector, value) : value;
            if (_proxyCredentialPassword != value)
            {
                _proxyCredentialPassword = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ProxyCredentialPassword));
            }
        }
    }

    public string ProxyCredentialDomain
    {
        get => _proxyCredentialDomain;
        set
        {
            if (_proxyCredentialDomain != value)
            {
                _proxyCredentialDomain = value;
                ServiceRestartRequired = true;
                OnPropertyChanged(nameof(ProxyCredentialDomain));
            }
        }
    }

    public string AdminPassword
    {
        get => _adminPassword;
        set
        {
            // Unlike the other secrets, the field always holds protected text. A value set outside
            // deserialization is protected here, while a deserialized value is already protected
            // and kept as it is, so the getter returns protected text. Protecting the same input
            // can give different output on each call, so setting the same password again may still
            // raise a change.
            value = _isDeserializing ? value : _dataProtector.Protect(value);
            if (_adminPassword != value)
            {
                _adminPassword = value;
                OnPropertyChanged(nameof(AdminPassword));
            }
        }
    }

    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public bool HasAdminPassword
    {
        get
        {
            try
            {
                // Counts as set only when the stored text is non-empty and unprotects to a
                // non-empty string; if unprotecting throws, the getter still reports true, so an
                // unreadable stored value counts as a password being present.
                return !string.IsNullOrEmpty(_adminPassword) &&
                       (_dataProtector?.Unprotect(_adminPassword)?.Length > 0);
            }
            catch (System.Exception _)
            {
                return true;
            }
        }
    }

    public bool CheckAdminPassword(string plainText)
    {
        try
        {
            // Unprotects the stored value and compares it ordinally and case-sensitively with the
            // plain text; any exception while unprotecting returns false.
            return _dataProtector?.Unprotect(_adminPassword) == plainText;
        }
        catch (System.Exception _)
        {
            return false;
        }
    }

    public bool EnableAI
    {
        get => _enableAI;
        set
        {
            if (_enableAI != value)
            {
                _enableAI = value;
                OnPropertyChanged(nameof(EnableAI));
            }
        }
    }

    /// <summary>
    /// Set to true by the restart-relevant setters and never reset within this class. Its setter
    /// raises no change notification, and the property carries no JsonIgnore attributes.
    /// </summary>
    public bool ServiceRestartRequired
    {
        get => _serviceRestartRequired;
        set
        {
            if (_serviceRestartRequired != value)
            {
                _serviceRestartRequired = value;
            }
        }
    }

    public string? OpenAIApiKey
    {
        get
        {
            // Follows the same protect-on-serialize pattern as ProxyCredentialPassword: plain text
            // in memory, protected form in the serialized output, unprotected again on read.
            if (_isSerializing)
                // We don't want to serialize the unencrypted value
                return _dataProtector?.Protect(_openAIApiKey);
            else
                return _openAIApiKey;
        }
        set
        {
            value = _isDeserializing ? UnprotectOrNull(_dataProtector, value) : value;
            if (_openAIApiKey != value)
            {
                _openAIApiKey = value;
                OnPropertyChanged(nameof(OpenAIApiKey));
            }
        }
    }

    public string Language
    {
        get => _language;
        set
        {
            if (_language != value)
            {
                _language = value;
                OnPropertyChanged(nameof(Language));
            }
        }
    }

    public bool PrimeUIView
    {
        get => _primeUIView;
        set
        {
            if (_primeUIView != value)
            {
                _primeUIView = value;
                OnPropertyChanged(nameof(PrimeUIView));
            }
        }
    }
    /// <summary>
    /// An auto-property, so setting it raises no change notification and requests no restart.
    /// </summary>
    public bool ShowDeveloperFeatures { get; set; } = false;

    /// <summary>
    /// Get-only and not marked ignored, so JSON output carries the running product version, and any
    /// stored value is not read back.
    /// </summary>
    public string SavedInVersion => ProductInfo.Version;

    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public string ApiBaseAddress => $"http://localhost:{ApiPort}";

    /// <summary>
    /// Always plain http on localhost at the API port, whatever UseHttps says, pointing at the
    /// collectors ping route.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public string ApiUrl => $"http://localhost:{ApiPort}/api/v1/collectors/ping";

    /// <summary>
    /// Joins the scheme, localhost, UiPort and BasePath. Example: UseHttps true, UiPort 5003 and
    /// BasePath '/app' give an https address on localhost port 5003 ending in /app; an empty
    /// BasePath adds nothing after the port.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public string UiUrl => $"{Scheme}://localhost:{UiPort}{BasePath}";

    /// <summary>
    /// Exposes the governor created in the constructor; both serializers ignore it, so it is
    /// rebuilt with each instance rather than stored.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] [System.Text.Json.Serialization.JsonIgnore]
    public FeatureGovernor Features => _featureGovernor;

    /// <summary>
    /// Requires the feature governor to allow UI security and at least one authentication flag to
    /// be set.
    /// </summary>
    public bool AuthenticationActive => Features.UiSecurityAllowed && !UseAuthenticationNone;

    public IxlalixConfiguration()
    {
        // The protector must exist before any setter runs, because AdminPassword calls Protect on
        // it outside deserialization without a null check.
        _dataProtector = DataProtection.GetDataProtector();
        _featureGovernor = new FeatureGovernor();
    }
}
