namespace Ixlalix.Shared.Resources {
    // Strongly-typed resource class for Ixlalix.UI.Resources.IxlalixResources, written from its callers; the .resx beside it holds the keys.
    public class IxlalixResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal IxlalixResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.IxlalixResources", typeof(IxlalixResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Error => ResourceManager.GetString(nameof(Error), Culture);
        public static string Success => ResourceManager.GetString(nameof(Success), Culture);
    }
}
