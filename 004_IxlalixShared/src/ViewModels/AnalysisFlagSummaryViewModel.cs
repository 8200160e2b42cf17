using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// Aggregate count row for a flag category, type, alert level, and label.
    /// </summary>
    public class AnalysisFlagSummaryViewModel
    {
        public AnalysisFlagCategory Category { get; set; }

        /// <summary>
        /// The number of flags that share this category, type, level and label.
        /// </summary>
        public int Count { get; set; }

        public AnalysisFlagType Type { get; set; }

        public AnalysisFlagLevel FlagLevel { get; set; }

        public string Label { get; set; }
    }
}
