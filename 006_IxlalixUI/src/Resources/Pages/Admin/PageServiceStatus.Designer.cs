namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus, written from its callers; the .resx beside it holds the keys.
    public class PageServiceStatus {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageServiceStatus() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus", typeof(PageServiceStatus).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Page_Heading => ResourceManager.GetString(nameof(Page_Heading), Culture);
        public static string ServiceStatus_Label_AuthenticationIntegratedSecurity => ResourceManager.GetString(nameof(ServiceStatus_Label_AuthenticationIntegratedSecurity), Culture);
        public static string ServiceStatus_Label_AuthenticationNone => ResourceManager.GetString(nameof(ServiceStatus_Label_AuthenticationNone), Culture);
        public static string ServiceStatus_Label_AuthenticationQlik => ResourceManager.GetString(nameof(ServiceStatus_Label_AuthenticationQlik), Culture);
        public static string ServiceStatus_Label_CollectionsQueueHeading => ResourceManager.GetString(nameof(ServiceStatus_Label_CollectionsQueueHeading), Culture);
        public static string ServiceStatus_Label_HttpClientTimeout => ResourceManager.GetString(nameof(ServiceStatus_Label_HttpClientTimeout), Culture);
        public static string ServiceStatus_Label_IxlalixAuthenticationMethod => ResourceManager.GetString(nameof(ServiceStatus_Label_IxlalixAuthenticationMethod), Culture);
        public static string ServiceStatus_Label_IxlalixSecurity => ResourceManager.GetString(nameof(ServiceStatus_Label_IxlalixSecurity), Culture);
        public static string ServiceStatus_Label_License => ResourceManager.GetString(nameof(ServiceStatus_Label_License), Culture);
        public static string ServiceStatus_Label_ListeningOn => ResourceManager.GetString(nameof(ServiceStatus_Label_ListeningOn), Culture);
        public static string ServiceStatus_Label_LoadedCollections => ResourceManager.GetString(nameof(ServiceStatus_Label_LoadedCollections), Culture);
        public static string ServiceStatus_Label_MemoryHeading => ResourceManager.GetString(nameof(ServiceStatus_Label_MemoryHeading), Culture);
        public static string ServiceStatus_Label_QueuedCollections => ResourceManager.GetString(nameof(ServiceStatus_Label_QueuedCollections), Culture);
        public static string ServiceStatus_Label_RunningCollections => ResourceManager.GetString(nameof(ServiceStatus_Label_RunningCollections), Culture);
        public static string ServiceStatus_Label_UsingHttpsCertificate => ResourceManager.GetString(nameof(ServiceStatus_Label_UsingHttpsCertificate), Culture);
        public static string ServiceStatus_Label_WebServerHeading => ResourceManager.GetString(nameof(ServiceStatus_Label_WebServerHeading), Culture);
        public static string ServiceStatus_Label_WorkingSet => ResourceManager.GetString(nameof(ServiceStatus_Label_WorkingSet), Culture);
        public static string ServiceStatus_Text_Version => ResourceManager.GetString(nameof(ServiceStatus_Text_Version), Culture);
        public static string Tab_ServiceStatus => ResourceManager.GetString(nameof(Tab_ServiceStatus), Culture);
        public static string Tab_SslCertificates => ResourceManager.GetString(nameof(Tab_SslCertificates), Culture);
        public static string Tab_SupportFiles => ResourceManager.GetString(nameof(Tab_SupportFiles), Culture);
        public static string SslCert_Label_Expiration => ResourceManager.GetString(nameof(SslCert_Label_Expiration), Culture);
        public static string SslCert_Label_FriendlyName => ResourceManager.GetString(nameof(SslCert_Label_FriendlyName), Culture);
        public static string SslCert_Label_Heading => ResourceManager.GetString(nameof(SslCert_Label_Heading), Culture);
        public static string SslCert_Label_Issuer => ResourceManager.GetString(nameof(SslCert_Label_Issuer), Culture);
        public static string SslCert_Label_SerialNumber => ResourceManager.GetString(nameof(SslCert_Label_SerialNumber), Culture);
        public static string SslCert_Label_ServerAuth => ResourceManager.GetString(nameof(SslCert_Label_ServerAuth), Culture);
        public static string SslCert_Label_SslTestResult => ResourceManager.GetString(nameof(SslCert_Label_SslTestResult), Culture);
        public static string SslCert_Label_Subject => ResourceManager.GetString(nameof(SslCert_Label_Subject), Culture);
        public static string SslCert_Label_Thumbprint => ResourceManager.GetString(nameof(SslCert_Label_Thumbprint), Culture);
        public static string SslCert_Label_Valid => ResourceManager.GetString(nameof(SslCert_Label_Valid), Culture);
        public static string SupportPackage_Button_CreatePackage_Label => ResourceManager.GetString(nameof(SupportPackage_Button_CreatePackage_Label), Culture);
    }
}
