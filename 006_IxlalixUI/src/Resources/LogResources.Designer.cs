namespace Ixlalix.Shared.Resources {
    // Strongly-typed resource class for Ixlalix.UI.Resources.LogResources, written from its callers; the .resx beside it holds the keys.
    public class LogResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal LogResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.LogResources", typeof(LogResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string CollectorNotificationDeleted => ResourceManager.GetString(nameof(CollectorNotificationDeleted), Culture);
        public static string CollectorNotificationEvicted => ResourceManager.GetString(nameof(CollectorNotificationEvicted), Culture);
        public static string CollectorNotificationProcessed => ResourceManager.GetString(nameof(CollectorNotificationProcessed), Culture);
    }
}
