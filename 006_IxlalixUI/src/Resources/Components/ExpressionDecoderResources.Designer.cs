namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.ExpressionDecoderResources, written from its callers; the .resx beside it holds the keys.
    public class ExpressionDecoderResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal ExpressionDecoderResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.ExpressionDecoderResources", typeof(ExpressionDecoderResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Label_ComplexityScore => ResourceManager.GetString(nameof(Label_ComplexityScore), Culture);
        public static string Label_ExpressionLength => ResourceManager.GetString(nameof(Label_ExpressionLength), Culture);
        public static string Label_TreeView => ResourceManager.GetString(nameof(Label_TreeView), Culture);
    }
}
