using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// Identity for an app known to the server (live open or persisted file) — enough for admins
    /// to disambiguate same-named apps without pulling the full analysis model.
    /// </summary>
    public class AppIdentifierPageViewModel
    {
        public List<AppIdentifierViewModel> AppIdentifiers { get; set; }

        public string NextPage { get; set; }
    }

    public class AppIdentifierViewModel : IEquatable<AppIdentifierViewModel>
    {
        public string AppId { get; set; }

        public string AppName { get; set; }

        public string SpaceOrStream { get; set; } = "";

        public string Owner { get; set; } = "";

        public string Description { get; set; } = "";

        public string Error { get; set; }

        public int ConnectedUsers { get; set; }

        /// <summary>
        /// Size of the persisted app file, in bytes.
        /// </summary>
        public double FileSize { get; set; }

        // RAM footprint of the app's loaded data model, in bytes.
        public long StaticByteSize { get; set; }

        /// <summary>
        /// Bytes are shown in mebibytes with two decimals. For example, 5,242,880 bytes shows as
        /// "5.00MiB".
        /// </summary>
        public string StaticByteSizeMB => (StaticByteSize / (1024.0 * 1024.0)).ToString("N2", CultureInfo.CurrentCulture) + "MiB";

        // Configured document memory quota, in bytes. -1 when unknown.
        public long MemoryQuota { get; set; } = -1;

        /// <summary>
        /// An unknown quota of -1 shows as a rounded "-0MiB" or "0MiB", not as a blank.
        /// </summary>
        public string MemoryQuotaMB => (MemoryQuota / (1024.0 * 1024.0)).ToString("N0", CultureInfo.CurrentCulture) + "MiB";

        /// <summary>
        /// Interpreted by whatever code consumes it.
        /// </summary>
        public double FileTime { get; set; }

        public string LastReloadTime { get; set; }

        public string Title { get; set; }

        // Qlik host; in the UI value is a clickable uri to this server and appid
        [Display(Name = "Qlik Server")]
        public string QlikServer { get; set; }

        public bool IsOffline { get; set; }

        // Open for model analysis; false = not open, offline, or unknown.
        public bool IsOpen { get; set; }

        public bool Published { get; set; }

        public bool IsImported { get; set; }

        /// <summary>
        /// Analysis flag counts for the app as <c>"&lt;type&gt;=&lt;count&gt;;&lt;type&gt;=&lt;count&gt;"</c>.
        /// Blank when the app has no analysis.
        /// </summary>
        public string FlagBadges { get; set; } = "";

        /// <summary>
        /// The app's quality score (percent). <c>-1</c> when the app has never
        /// been analyzed — deliberately distinct from a real 0% score. Not part of equality.
        /// </summary>
        public int Score { get; set; } = -1;

        /// <summary>
        /// Logical equality for deduplication and <see cref="HashSet{T}"/>: same <see cref="AppId"/> only
        /// (each app must appear at most once in the apps list). Null-safe.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as AppIdentifierViewModel);

        /// <summary>
        /// Only AppId takes part in equality. Two rows for the same app with different names or
        /// scores count as duplicates. Two null AppIds count as equal.
        /// </summary>
        public bool Equals(AppIdentifierViewModel other)
            => other != null
                && AppId == other.AppId;

        /// <summary>
        /// The hash uses AppId alone so that it stays consistent with Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(AppId);
    }
}
