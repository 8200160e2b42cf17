namespace Ixlalix.UI.Resources.Pages.Admin {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Admin.PageManageUsers, written from its callers; the .resx beside it holds the keys.
    public class PageManageUsers {
        private static global::System.Resources.ResourceManager resourceMan;

        internal PageManageUsers() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageManageUsers", typeof(PageManageUsers).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string PageHeading => ResourceManager.GetString(nameof(PageHeading), Culture);
        public static string Tab_ManageUsers => ResourceManager.GetString(nameof(Tab_ManageUsers), Culture);
        public static string Tab_SecurityOptions => ResourceManager.GetString(nameof(Tab_SecurityOptions), Culture);
    }
}
