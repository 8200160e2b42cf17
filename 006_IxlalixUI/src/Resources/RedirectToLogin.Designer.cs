namespace Ixlalix.UI.Resources {
    // Strongly-typed resource class for Ixlalix.UI.Resources.RedirectToLogin, written from its callers; the .resx beside it holds the keys.
    public class RedirectToLogin {
        private static global::System.Resources.ResourceManager resourceMan;

        internal RedirectToLogin() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.RedirectToLogin", typeof(RedirectToLogin).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string RedirectToLogin_Text_InvalidLicense => ResourceManager.GetString(nameof(RedirectToLogin_Text_InvalidLicense), Culture);
    }
}
