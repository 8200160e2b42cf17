namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageProjectConfig, written from its callers; the .resx beside it holds the keys.
    public class PageProjectConfig {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageProjectConfig() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageProjectConfig", typeof(PageProjectConfig).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string ConfirmDiscardChanges => ResourceManager.GetString(nameof(ConfirmDiscardChanges), Culture);
        public static string FlagLevels_SaveSuccess => ResourceManager.GetString(nameof(FlagLevels_SaveSuccess), Culture);
        public static string Text_BadInput => ResourceManager.GetString(nameof(Text_BadInput), Culture);
        public static string Text_Cancelled => ResourceManager.GetString(nameof(Text_Cancelled), Culture);
        public static string Text_ConfirmDiscardChanges => ResourceManager.GetString(nameof(Text_ConfirmDiscardChanges), Culture);
        public static string Text_WeightError => ResourceManager.GetString(nameof(Text_WeightError), Culture);
    }
}
