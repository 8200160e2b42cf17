namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.RulesResources, written from its callers; the .resx beside it holds the keys.
    public class RulesResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal RulesResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.RulesResources", typeof(RulesResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string CheckInput_ErrorInputString => ResourceManager.GetString(nameof(CheckInput_ErrorInputString), Culture);
        public static string Error_InvalidInput => ResourceManager.GetString(nameof(Error_InvalidInput), Culture);
    }
}
