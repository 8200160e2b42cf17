namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageLicense, written from its callers; the .resx beside it holds the keys.
    public class PageLicense {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageLicense() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageLicense", typeof(PageLicense).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Button_AddLicense => ResourceManager.GetString(nameof(Button_AddLicense), Culture);
        public static string Button_AddNewLicense => ResourceManager.GetString(nameof(Button_AddNewLicense), Culture);
        public static string Button_Manage => ResourceManager.GetString(nameof(Button_Manage), Culture);
        public static string Button_RefreshLicense => ResourceManager.GetString(nameof(Button_RefreshLicense), Culture);
        public static string Button_RemoveLicense => ResourceManager.GetString(nameof(Button_RemoveLicense), Culture);
        public static string Label_AnalyzedApps => ResourceManager.GetString(nameof(Label_AnalyzedApps), Culture);
        public static string Label_AppLimit => ResourceManager.GetString(nameof(Label_AppLimit), Culture);
        public static string Label_DevJeannieIncluded => ResourceManager.GetString(nameof(Label_DevJeannieIncluded), Culture);
        public static string Label_Expires => ResourceManager.GetString(nameof(Label_Expires), Culture);
        public static string Label_LastValidated => ResourceManager.GetString(nameof(Label_LastValidated), Culture);
        public static string Label_LicenseStatus => ResourceManager.GetString(nameof(Label_LicenseStatus), Culture);
        public static string Label_LicenseType => ResourceManager.GetString(nameof(Label_LicenseType), Culture);
        public static string Label_LicensedTo => ResourceManager.GetString(nameof(Label_LicensedTo), Culture);
        public static string Label_Status => ResourceManager.GetString(nameof(Label_Status), Culture);
        public static string PageHeading => ResourceManager.GetString(nameof(PageHeading), Culture);
        public static string Text_AppLimitUsed => ResourceManager.GetString(nameof(Text_AppLimitUsed), Culture);
        public static string Text_BuyLicense => ResourceManager.GetString(nameof(Text_BuyLicense), Culture);
        public static string Text_IxlalixIsUnlicensed => ResourceManager.GetString(nameof(Text_IxlalixIsUnlicensed), Culture);
    }
}
