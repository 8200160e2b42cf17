/*
 * Exposes the product's fixed name, version, help location and update location, and compares them
 * with the version published on the update server. UpdateVersionInfo downloads that version text
 * in its constructor, so creating one performs a web request. Its flags then compare the fetched
 * numbers with ProductInfo.
 */
using System;

namespace Ixlalix.Shared.Product
{
    public static class ProductInfo
    {
        public static string ProductName { get; } = "IXLALIX Pro";

        public static int Major { get; } = 3;
        public static int Minor { get; } = 7;
        public static int Build { get; } = 3;
        public static string Cycle { get; } = "";

        /// <summary>
        /// Cycle is appended with no separator; because it is empty, Version reads 3.7.3.
        /// </summary>
        public static string Version => $"{Major}.{Minor}.{Build}" + Cycle;

        public static DateTime ExpirationDate { get; } = DateTime.MaxValue;
        /// <summary>
        /// ExpirationDate is DateTime.MaxValue, which no current time can exceed, so this stays
        /// false.
        /// </summary>
        public static bool IsProductExpired => DateTime.Now > ExpirationDate;

        public static string HelpSite => "https://help.product.example/" + _helpPrefix;
        /// <summary>
        /// Only major and minor form the help path segment, for example V3.7.
        /// </summary>
        private static string _helpPrefix => $"V{Major}.{Minor}";

        /// <summary>
        /// Parts of the update server address; the version check reads
        /// UpdateServerPrimary + UpdateServerPath + "/ixlalix-version.txt".
        /// </summary>
        public static string UpdateServerPrimary => "https://updates.product.example";
        public static string UpdateServerPath => "/download";
        public static string LauncherSetupUpdate => "ixlalix-version.txt";

        /// <summary>
        /// The offline-activation public key is not part of the source; it stays empty, so offline
        /// activation is refused.
        /// </summary>
        public static string PublicKeyBase64 => "";

        public static string ToString() => ProductName + " " + Version;
    }

    public class UpdateVersionInfo
    {
        /// <summary>
        /// Empty until a fetch or parse step fails; it then holds the last failure message.
        /// </summary>
        public string ErrorMessage { get; private set; } = "";

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public string Version => $"{Major}.{Minor}.{Build}";

        public bool IsCurrentVersion => ProductInfo.Major == Major && ProductInfo.Minor == Minor && ProductInfo.Build == Build;
        /// <summary>
        /// Ignores Build: a remote 3.7.4 against 3.7.3 is false here but true for IsNewBuild, while
        /// 3.8.0 makes both true. Because &amp;&amp; binds tighter than ||, each branch is one full
        /// comparison level.
        /// </summary>
        public bool IsNewVersion => Major > ProductInfo.Major || Major == ProductInfo.Major && Minor > ProductInfo.Minor;
        public bool IsNewBuild => Major > ProductInfo.Major || Major == ProductInfo.Major && Minor > ProductInfo.Minor || Major == ProductInfo.Major && Minor == ProductInfo.Minor && Build > ProductInfo.Build;

        public UpdateVersionInfo()
        {
            
            // Any unparsable part becomes 0 and records the exception message, so a bad build
            // number leaves major and minor intact.
            int ParseElement(string el)
            {
                try
                {
                    return int.Parse(el);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    return 0;
                }
            }

            try
            {
                var version = Helpers.Util.GetWebString("https://updates.product.example/download/ixlalix-version.txt");
                if (!String.IsNullOrEmpty(version))
                {
                    // Text with fewer than three dot-separated parts makes the indexing throw, and
                    // the outer catch records that message. Fields set before that point keep
                    // their values.
                    var split = version.Split('.');

                    Major = ParseElement(split?[0]);
                    Minor = ParseElement(split?[1]);
                    Build = ParseElement(split?[2]);
                }
                else
                {
                    ErrorMessage = "Error: No Current Version information found";
                }

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
