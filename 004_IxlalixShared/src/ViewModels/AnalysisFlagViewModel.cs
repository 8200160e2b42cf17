using Ixlalix.Shared.AppPatch.Changes;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// Flag row for grids and tooltips; resolution, patch, and status report fields live on
    /// <see cref="FlagState"/> so the UI can reset per-client patch/undo/report without creating a new row.
    /// </summary>
    public class AnalysisFlagViewModel:MetaBaseViewModel
    {
        /// <summary>
        /// Resolution, patch results and status notes forward to this object. Replacing it resets
        /// them all together while the row keeps its identity.
        /// </summary>
        public AnalysisFlagState FlagState { get; set; } = new();

        public int FlagId
        {
            get => FlagState.FlagId;
            set => FlagState.FlagId = value;
        }

        public int Id { get; set; }

        public AnalysisFlagCategory Category { get; set; }

        public string TypeKey { get; set; }

        public AnalysisFlagType Type { get; set; }

        public AnalysisFlagLevel Level { get; set; }

        public bool IsCustomFlag { get; set; } = false;

        public string CustomLabel { get; set; }

        public string CustomDescription { get; set; }

        /// <summary>
        /// Same rule as the mini badge: custom flags use CustomLabel, others use the
        /// "&lt;Type&gt;.Label" resource, and "????" marks a missing label.
        /// </summary>
        public string Label
        {
            get
            {
                if (!IsCustomFlag)
                {
                    return Resources.Flagdoc.ResourceManager.GetString($"{Type}.Label") ?? "????";
                }
                else
                {
                    return CustomLabel ?? "????";
                }
            }
        }

        /// <summary>
        /// Custom flags return CustomDescription, or empty when it is null. Built-in flags fill the
        /// "&lt;Type&gt;.Description" resource with DetailStrings.
        /// </summary>
        public string Description
        {
            get
            {
                if (IsCustomFlag)
                {
                    return CustomDescription ?? "";
                }

                try
                {
                    var format = Resources.Flagdoc.ResourceManager.GetString($"{Type}.Description") ?? "";
                    // A format item with no matching DetailStrings entry throws FormatException.
                    // For example, "{1}" needs at least two detail strings.
                    return string.Format(format, DetailStrings);
                }
                catch (Exception x)
                {
                    // The message of the failed format is returned instead of thrown, so one bad
                    // flag cannot break a whole grid or report.
                    return $"{Type} {x.Message}";
                }
            }
        }

        public long Impact { get; set; }

        /// <summary>
        /// Display name of the referenced object (context / HTML report), e.g. app or sheet name.
        /// </summary>
        public string RefMetaName { get; set; }

        /// <summary>
        /// Location of the referenced object.
        /// </summary>
        public string RefMetaLocation { get; set; }

        public int RefMetaIdId { get; set; }

        /// <summary>
        /// Other referenced objects, given as ids rather than MetaId objects.
        /// </summary>
        public List<int> RefCohortIdIds { get; set; }

        public bool Resolved
        {
            get => FlagState.Resolved;
            set => FlagState.Resolved = value;
        }

        public bool Hidden
        {
            get => FlagState.Hidden;
            set => FlagState.Hidden = value;
        }

        // Parameters for {0}, {1}, …  string-placeholders in Label and Descriptions
        public string[] DetailStrings { get; set; }

        public List<ChangeResult> ChangeResults
        {
            get => FlagState.ChangeResults;
            set => FlagState.ChangeResults = value;
        }

        /// <summary>
        /// Taken from the first change result only. It is null when there are no results, and also
        /// when that first entry has no applied time.
        /// </summary>
        public DateTime? PatchTime
            => ChangeResults is { Count: > 0 }
                ? ChangeResults.FirstOrDefault()?.AppliedTime
                : null;

        /// <summary>
        /// Per-client report annotations.
        /// </summary>
        public List<FlagStatusNote> StatusNotes
        {
            get => FlagState.StatusNotes;
            set => FlagState.StatusNotes = value;
        }
    }
}
