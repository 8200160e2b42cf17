namespace Ixlalix.Shared.Resources {
    // Strongly-typed resource class for Ixlalix.UI.Resources.AdminListResources, written from its callers; the .resx beside it holds the keys.
    public class AdminListResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal AdminListResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.AdminListResources", typeof(AdminListResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string CollectorDetailsHeader => ResourceManager.GetString(nameof(CollectorDetailsHeader), Culture);
    }
}
