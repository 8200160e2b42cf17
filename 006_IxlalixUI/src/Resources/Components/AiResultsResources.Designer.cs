namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.AiResultsResources, written from its callers; the .resx beside it holds the keys.
    public class AiResultsResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal AiResultsResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.AiResultsResources", typeof(AiResultsResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Tab2_OriginalStatement => ResourceManager.GetString(nameof(Tab2_OriginalStatement), Culture);
    }
}
