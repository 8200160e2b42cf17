using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Connection;

/// <summary> Details of Qlik Sense server connection</summary>
[Serializable()]
public sealed class ServerConnectionConfiguration : IEquatable<ServerConnectionConfiguration>
{
    /// <summary>
    /// Each new instance gets a fresh id, so two separately built configurations are unequal unless
    /// Id is copied.
    /// </summary>
    public string Id { get; init; } = $"conn_{Guid.NewGuid()}";
    public int Order { get; set; }
    public string Name { get; set; } = "Default";
    [Required]
    public ServerConnectionType ConnectionType { get; set; } = default;
    public string Host { get; set; } = "";
    /// <summary>
    /// 0 means no port is written into the proxy URL.
    /// </summary>
    public int Port { get; set; } = 0;
    public string Proxy { get; set; } = "";
    public bool IsSecure { get; set; } = true;
    private string _engineHost = "";
    public string EngineHost
    {
        // An unset value falls back to Host, so Equals treats an unset host and one set equal to
        // Host alike.
        get => !string.IsNullOrEmpty(_engineHost) ? _engineHost : Host;
        set => _engineHost = value;
    }
    public int EnginePort { get; set; } = 4747;
    private string _qrsHost = "";
    public string QrsHost
    {
        get => !string.IsNullOrEmpty(_qrsHost) ? _qrsHost : Host;
        set => _qrsHost = value;
    }
    public int QrsPort { get; set; } = 4242;
    public string UserId { get; set; } = "";
    private string _password = "";
    public string Password
    {
        // Get and set both run Protect: the field holds protected text, and reads return protected
        // text or empty, not the plain value. The same holds for the other secret properties
        // below.
        get => Protect(_password);
        set => _password = Protect(value);
    }
    public string UserDirectory { get; set; } = "";
    public string CertificatePath { get; set; } = "";
    private string _certificatePassword = "";
    public string CertificatePassword
    {
        get => Protect(_certificatePassword);
        set => _certificatePassword = Protect(value);
    }

    public QcsAuthMethod QcsAuthMethod { get; set; } = default;
    private string _apiKey = "";
    public string ApiKey
    {
        get => Protect(_apiKey);
        set => _apiKey = Protect(value);
    }
    private string _webIntegrationId = "";
    public string WebIntegrationId
    {
        get => Protect(_webIntegrationId);
        set => _webIntegrationId = Protect(value);
    }
    private string _qcsClientId = "";
    public string QcsClientId
    {
        get => Protect(_qcsClientId);
        set => _qcsClientId = Protect(value);
    }
    private string _qcsClientSecret = "";
    public string QcsClientSecret
    {
        get => Protect(_qcsClientSecret);
        set => _qcsClientSecret = Protect(value);
    }
    public bool QcsImpersonateUser { get; set; } = false;

    public string QlikHeaderName { get; set; } = "";
    public string AuthGroups { get; set; } = "";
    public ApplistRule ApplistRule { get; set; } = default;
    /// <summary>
    /// True only for the Engine applist rule.
    /// </summary>
    internal bool ActivateApplistByEngineRule => ApplistRule == ApplistRule.Engine;
    public SecurityRuleContext SecurityRuleContext { get; set; } = default;
    public bool UseForAnalysis { get; set; } = true;
    public bool UseForLogin { get; set; } = false;
    /// <summary>
    /// This setting controls the number of Apps that are fetched from the server
    /// in each RPC call when loading the connection (default 2000).
    /// </summary>
    public int ApplistBatchSize { get; set; } = 2000;
    
    public bool UseQlikLoadBalancing { get; set; } = true;

    /// <summary>
    /// A reference: Clone copies only the reference, so a clone shares this object with its source.
    /// </summary>
    public FilterOptions FilterOptionsSetting { get; set; } = new();

    /// <summary>
    /// Excluded from both JSON serializers, so a loaded configuration starts with QlikLicenseCheck
    /// true.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public FilterOptions.ConnectionFeatures Features { get; } = new();

    public string GetProxyUrl()
    {
        string strPort = ConnectionType == ServerConnectionType.DESKTOP ? ":4848" : Port > 0 ? ":" + Port : string.Empty;
        return (IsSecure && ConnectionType != ServerConnectionType.DESKTOP ? "https://" : "http://") +
               (ConnectionType == ServerConnectionType.DESKTOP ? "127.0.0.1" : Host) +
               strPort +
               (ConnectionType != ServerConnectionType.DESKTOP && Proxy.Length > 0 ? $"/{Proxy}" : "");
    }
    public string GetQrsUrl()
    {
        // NTLM, Windows, header and desktop types reach QRS through the proxy URL; other types use
        // https and QrsHost with no port added. The empty check matters only when Host is also
        // empty, since QrsHost already falls back to Host.
        return UseProxyForQrs ? GetProxyUrl() : "https://" + (string.IsNullOrEmpty(QrsHost) ? Host : QrsHost);
    }
    public string GetQpsUrl()
    {
        // Ignores IsSecure, Port and Proxy.
        return ConnectionType != ServerConnectionType.DESKTOP ? "https://" + Host : "http://127.0.0.1:4848";
    }
    public string GetEngineUrl()
    {
        // Follows the same proxy rule as GetQrsUrl, with EngineHost in place of QrsHost and no
        // port.
        return UseProxyForQrs ? GetProxyUrl() : "https://" + (string.IsNullOrEmpty(EngineHost) ? Host : EngineHost);
    }
    /// <summary>
    /// True for NTLM, Windows, header and desktop types.
    /// </summary>
    internal bool UseProxyForQrs => IsNtlm || IsWindows || IsHeader || IsWindows || IsDesktop;
    /// <summary>
    /// Encrypts all config file passwords that are in plain text.
    /// </summary>
    /// <param name="str">Can be plain text, already encrypted text, or empty.</param>
    /// <returns>Empty, an encrypted password, or the passed value if it is already encrypted.</returns>
    private string Protect(string str)
    {
        // Empty stays empty. Text already protected is kept only if it unprotects to something
        // non-empty, else it becomes empty; any other text gets protected. Running this on its own
        // output returns it unchanged, so the getters can call it too.
        if (str != "")
        {
            if (DataProtection.IsProtected(str))
            {
                return DataProtection.Unprotect(str) != "" ? str : "";
            }
            return DataProtection.Protect(str);
        }
        return str;
    }

    /// <summary>
    /// This is not the same as <see cref="UseForLogin"/>, since it depends on the
    /// connection type (eg. QS Login usage always REQUIRES its use for login)
    /// whereas, the UseForLogin setting may be true.
    /// </summary>
    public bool CanUseForLogin => IsQlikLogin || IsHeader || IsCertificate || (IsQcs && QcsAuthMethod == QcsAuthMethod.oauth);
    /// <summary>
    /// Only QLIKLOGIN and certificate types can use load balancing.
    /// </summary>
    public bool CanUseLoadBalancing => (IsQlikLogin || IsCertificate);
    /// <summary>
    /// Certificate connections use the login extension only when UseForLogin is set.
    /// </summary>
    internal bool UsesLoginExtension => IsQlikLogin || (IsCertificate && UseForLogin);
    internal bool IsDesktop => ConnectionType == ServerConnectionType.DESKTOP;
    internal bool IsCertificate => ConnectionType == ServerConnectionType.CERTIFICATE;
    internal bool IsNtlm => ConnectionType == ServerConnectionType.NTLM;
    internal bool IsQcs => ConnectionType == ServerConnectionType.QCS;
    internal bool IsWindows => ConnectionType == ServerConnectionType.WINDOWS;
    internal bool IsQlikLogin => ConnectionType == ServerConnectionType.QLIKLOGIN;
    internal bool IsHeader => ConnectionType == ServerConnectionType.HEADER;
    /// <summary>
    /// Cloud OAuth counts as interactive only while impersonating the user.
    /// </summary>
    public bool IsUserInteractiveLogin => IsQlikLogin || (IsQcs && QcsAuthMethod == QcsAuthMethod.oauth && QcsImpersonateUser);
    /// <summary>
    /// True for NTLM, Windows, cloud with API key, or cloud OAuth without impersonation, and only
    /// while Features.QlikLicenseCheck is on.
    /// </summary>
    internal bool UsesQlikLicense => (IsNtlm || IsWindows ||
                                      (IsQcs && QcsAuthMethod == QcsAuthMethod.apikey) ||
                                      (IsQcs && QcsAuthMethod == QcsAuthMethod.oauth && !QcsImpersonateUser)) &&
                                     Features.QlikLicenseCheck;
    /// <summary>
    /// Covers certificate, QLIKLOGIN, NTLM and Windows types; desktop, header and cloud are left
    /// out. LocationFacade reads this to choose its platform.
    /// </summary>
    internal bool IsQsw => IsCertificate || IsQlikLogin || IsNtlm || IsWindows;
    /// <summary>
    /// Example: on machine SRV01, Host "srv01" or "srv01.corp" matches ignoring case, but "srv01x"
    /// does not.
    /// </summary>
    internal bool IsLocalHost => !string.IsNullOrEmpty(Host) && (Host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase) || Host.StartsWith($"{Environment.MachineName}.", StringComparison.OrdinalIgnoreCase));
    /// <summary>
    /// Shallow copy: strings and value settings are copied, but FilterOptionsSetting and Features
    /// are shared with the original.
    /// </summary>
    public ServerConnectionConfiguration Clone() => (ServerConnectionConfiguration)this.MemberwiseClone();
    public override bool Equals(object obj) => Equals(obj as ServerConnectionConfiguration);
    public bool Equals(ServerConnectionConfiguration other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Secrets are compared as returned by their getters, in protected form; Order and
        // UseQlikLoadBalancing take no part.
        return
            Id == other.Id &&
            Name == other.Name &&
            ConnectionType == other.ConnectionType &&
            Host == other.Host &&
            Port == other.Port &&
            Proxy == other.Proxy &&
            IsSecure == other.IsSecure &&
            EngineHost == other.EngineHost &&
            EnginePort == other.EnginePort &&
            QrsHost == other.QrsHost &&
            QrsPort == other.QrsPort &&
            UserId == other.UserId &&
            UserDirectory == other.UserDirectory &&
            Password == other.Password &&
            CertificatePath == other.CertificatePath &&
            CertificatePassword == other.CertificatePassword &&
            QcsAuthMethod == other.QcsAuthMethod &&
            QcsImpersonateUser == other.QcsImpersonateUser &&
            QlikHeaderName == other.QlikHeaderName &&
            AuthGroups == other.AuthGroups &&
            ApplistRule == other.ApplistRule &&
            SecurityRuleContext == other.SecurityRuleContext &&
            UseForAnalysis == other.UseForAnalysis &&
            UseForLogin == other.UseForLogin &&
            ApiKey == other.ApiKey &&
            WebIntegrationId == other.WebIntegrationId &&
            QcsClientId == other.QcsClientId &&
            QcsClientSecret == other.QcsClientSecret &&
            ApplistBatchSize == other.ApplistBatchSize &&
            FilterOptionsSetting == other.FilterOptionsSetting &&
            Features == other.Features;
    }
    public override int GetHashCode()
    {
        // Hashes a subset of what Equals compares (ApiKey is not added), so equal objects still
        // get equal hashes.
        HashCode hash = new();
        hash.Add(Id);
        hash.Add(Name);
        hash.Add(ConnectionType);
        hash.Add(Host);
        hash.Add(Port);
        hash.Add(Proxy);
        hash.Add(IsSecure);
        hash.Add(EngineHost);
        hash.Add(EnginePort);
        hash.Add(QrsHost);
        hash.Add(QrsPort);
        hash.Add(UserId);
        hash.Add(UserDirectory);
        hash.Add(Password);
        hash.Add(CertificatePath);
        hash.Add(CertificatePassword);
        hash.Add(QcsAuthMethod);
        hash.Add(QcsImpersonateUser);
        hash.Add(QlikHeaderName);
        hash.Add(AuthGroups);
        hash.Add(ApplistRule);
        hash.Add(SecurityRuleContext);
        hash.Add(UseForAnalysis);
        hash.Add(UseForLogin);
        hash.Add(QcsClientId);
        hash.Add(QcsClientSecret);
        hash.Add(QcsAuthMethod);
        hash.Add(QcsImpersonateUser);
        hash.Add(WebIntegrationId);
        hash.Add(FilterOptionsSetting);
        hash.Add(Features);
        hash.Add(ApplistBatchSize);
        return hash.ToHashCode();
    }
    /// <summary>
    /// EqualityComparer.Default makes two null sides equal and one null side unequal without
    /// calling Equals on null.
    /// </summary>
    public static bool operator ==(ServerConnectionConfiguration left, ServerConnectionConfiguration right) =>
        EqualityComparer<ServerConnectionConfiguration>.Default.Equals(left, right);
    public static bool operator !=(ServerConnectionConfiguration left, ServerConnectionConfiguration right) => !(left == right);
    /// <summary>
    /// Stream filter settings, compared by their Streams text only.
    /// </summary>
    public sealed class FilterOptions : IEquatable<FilterOptions>
    {
        public string Streams { get; set; } = "";
        public override bool Equals(object obj) => Equals(obj as FilterOptions);
        public override int GetHashCode()
        {
            HashCode hash = new();
            hash.Add(Streams);
            return hash.ToHashCode();
        }
        public bool Equals(FilterOptions other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;

            return Streams == other.Streams;
        }
        public static bool operator ==(FilterOptions left, FilterOptions right) =>
            EqualityComparer<FilterOptions>.Default.Equals(left, right);
        public static bool operator !=(FilterOptions left, FilterOptions right) => !(left == right);
        /// <summary>
        /// Feature switches for a connection; QlikLicenseCheck, default true, is required by
        /// UsesQlikLicense.
        /// </summary>
        public sealed class ConnectionFeatures : IEquatable<ConnectionFeatures>
        {
            public bool QlikLicenseCheck { get; set; } = true;
            public override bool Equals(object obj) => Equals(obj as ConnectionFeatures);
            public override int GetHashCode()
            {
                HashCode hash = new();
                hash.Add(QlikLicenseCheck);
                return hash.ToHashCode();
            }
            public bool Equals(ConnectionFeatures other)
            {
                if (other is null) return false;
                if (ReferenceEquals(this, other)) return true;

                return QlikLicenseCheck == other.QlikLicenseCheck;
            }
            public static bool operator ==(ConnectionFeatures left, ConnectionFeatures right) =>
                EqualityComparer<ConnectionFeatures>.Default.Equals(left, right);
            public static bool operator !=(ConnectionFeatures left, ConnectionFeatures right) => !(left == right);
        }
    }
}
