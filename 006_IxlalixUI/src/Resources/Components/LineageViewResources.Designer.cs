namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.LineageViewResources, written from its callers; the .resx beside it holds the keys.
    public class LineageViewResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal LineageViewResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.LineageViewResources", typeof(LineageViewResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Text_AccessDenied => ResourceManager.GetString(nameof(Text_AccessDenied), Culture);
    }
}
