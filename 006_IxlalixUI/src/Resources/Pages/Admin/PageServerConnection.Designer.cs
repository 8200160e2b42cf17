namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageServerConnection, written from its callers; the .resx beside it holds the keys.
    public class PageServerConnection {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageServerConnection() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageServerConnection", typeof(PageServerConnection).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string AddConnection => ResourceManager.GetString(nameof(AddConnection), Culture);
        public static string ApiKey => ResourceManager.GetString(nameof(ApiKey), Culture);
        public static string ApplistBatchSize => ResourceManager.GetString(nameof(ApplistBatchSize), Culture);
        public static string ApplistRule => ResourceManager.GetString(nameof(ApplistRule), Culture);
        public static string AuthGroup => ResourceManager.GetString(nameof(AuthGroup), Culture);
        public static string CertificatePassword => ResourceManager.GetString(nameof(CertificatePassword), Culture);
        public static string CertificatePath => ResourceManager.GetString(nameof(CertificatePath), Culture);
        public static string ConnectionFilters => ResourceManager.GetString(nameof(ConnectionFilters), Culture);
        public static string ConnectionType => ResourceManager.GetString(nameof(ConnectionType), Culture);
        public static string ConnectionUse => ResourceManager.GetString(nameof(ConnectionUse), Culture);
        public static string DefinedConnections => ResourceManager.GetString(nameof(DefinedConnections), Culture);
        public static string DeleteConnection => ResourceManager.GetString(nameof(DeleteConnection), Culture);
        public static string EngineHost => ResourceManager.GetString(nameof(EngineHost), Culture);
        public static string EnginePort => ResourceManager.GetString(nameof(EnginePort), Culture);
        public static string HideAdvanced => ResourceManager.GetString(nameof(HideAdvanced), Culture);
        public static string Host => ResourceManager.GetString(nameof(Host), Culture);
        public static string InstallLoginExtension => ResourceManager.GetString(nameof(InstallLoginExtension), Culture);
        public static string IsSecure => ResourceManager.GetString(nameof(IsSecure), Culture);
        public static string ManageConnections => ResourceManager.GetString(nameof(ManageConnections), Culture);
        public static string Name => ResourceManager.GetString(nameof(Name), Culture);
        public static string Password => ResourceManager.GetString(nameof(Password), Culture);
        public static string Port => ResourceManager.GetString(nameof(Port), Culture);
        public static string Proxy => ResourceManager.GetString(nameof(Proxy), Culture);
        public static string QcsAuthMethod => ResourceManager.GetString(nameof(QcsAuthMethod), Culture);
        public static string QcsClientId => ResourceManager.GetString(nameof(QcsClientId), Culture);
        public static string QcsClientSecret => ResourceManager.GetString(nameof(QcsClientSecret), Culture);
        public static string QcsImpersonateUser => ResourceManager.GetString(nameof(QcsImpersonateUser), Culture);
        public static string QlikHeaderName => ResourceManager.GetString(nameof(QlikHeaderName), Culture);
        public static string QrsHost => ResourceManager.GetString(nameof(QrsHost), Culture);
        public static string QrsPort => ResourceManager.GetString(nameof(QrsPort), Culture);
        public static string Save => ResourceManager.GetString(nameof(Save), Culture);
        public static string SecurityRuleContext => ResourceManager.GetString(nameof(SecurityRuleContext), Culture);
        public static string ShowAdvanced => ResourceManager.GetString(nameof(ShowAdvanced), Culture);
        public static string SpaceNames => ResourceManager.GetString(nameof(SpaceNames), Culture);
        public static string StreamNames => ResourceManager.GetString(nameof(StreamNames), Culture);
        public static string TestConnection => ResourceManager.GetString(nameof(TestConnection), Culture);
        public static string UseForAnalysis => ResourceManager.GetString(nameof(UseForAnalysis), Culture);
        public static string UseForLogin => ResourceManager.GetString(nameof(UseForLogin), Culture);
        public static string UseQlikLoadBalancing => ResourceManager.GetString(nameof(UseQlikLoadBalancing), Culture);
        public static string UserDirectory => ResourceManager.GetString(nameof(UserDirectory), Culture);
        public static string UserId => ResourceManager.GetString(nameof(UserId), Culture);
        public static string WebIntegrationId => ResourceManager.GetString(nameof(WebIntegrationId), Culture);
    }
}
