using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// DTO for partial views: flag type/category, messages, impact score, and reference metadata.
    /// </summary>
    public class AnalysisFlagView:MetaBaseViewModel
    {
        public AnalysisFlagType Flag { get; set; } 

        public AnalysisFlagCategory Category { get; set; } 

        public string Label { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// A numeric score for how much the flag matters.
        /// </summary>
        public long Impact { get; set; }

        public string RefMetaName { get; set; }

        public MetaId RefMetaId { get; set; }

        /// <summary>
        /// Other objects that belong to the same finding as RefMetaId.
        /// </summary>
        public List<MetaId> RefCohort { get; set; }
    }
}
