namespace Ixlalix.UI.Resources.Pages {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Pages.Login, written from its callers; the .resx beside it holds the keys.
    public class Login {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Login() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Login", typeof(Login).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string PathLogin => ResourceManager.GetString(nameof(PathLogin), Culture);
        public static string PathLoginReturnUrlParameter => ResourceManager.GetString(nameof(PathLoginReturnUrlParameter), Culture);
    }
}
