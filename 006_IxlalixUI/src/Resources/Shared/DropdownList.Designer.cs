namespace Ixlalix.UI.Resources.Shared {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Shared.DropdownList, written from its callers; the .resx beside it holds the keys.
    public class DropdownList {
        private static global::System.Resources.ResourceManager resourceMan;

        internal DropdownList() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Shared.DropdownList", typeof(DropdownList).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string All => ResourceManager.GetString(nameof(All), Culture);
    }
}
