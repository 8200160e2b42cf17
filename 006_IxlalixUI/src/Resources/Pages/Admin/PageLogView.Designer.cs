namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageLogView, written from its callers; the .resx beside it holds the keys.
    public class PageLogView {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageLogView() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageLogView", typeof(PageLogView).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string PageHeading => ResourceManager.GetString(nameof(PageHeading), Culture);
        public static string Tab_ApiLog => ResourceManager.GetString(nameof(Tab_ApiLog), Culture);
        public static string Tab_UILog => ResourceManager.GetString(nameof(Tab_UILog), Culture);
    }
}
