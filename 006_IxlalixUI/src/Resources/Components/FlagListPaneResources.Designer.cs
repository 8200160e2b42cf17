namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.FlagListPaneResources, written from its callers; the .resx beside it holds the keys.
    public class FlagListPaneResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal FlagListPaneResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.FlagListPaneResources", typeof(FlagListPaneResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Label_ApplyRecommendationAvailable => ResourceManager.GetString(nameof(Label_ApplyRecommendationAvailable), Culture);
    }
}
