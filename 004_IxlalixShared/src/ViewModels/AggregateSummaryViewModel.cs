using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.ViewModels
{
    // Top-level result of the app-group field aggregate analysis. Everything the later
    // "what can be dropped" analysis needs is here; nothing here makes a drop decision.
    public class AggregateSummaryViewModel
    {
        public string AppGroupId { get; set; } = "";

        public string AppGroupName { get; set; } = "";

        public DateTime ComputedDateTime { get; set; }

        // Group members, each marked with whether a collector was found.
        public List<AggregateMemberViewModel> Members { get; set; } = new();

        /// <summary>
        /// Counts every member, including those left unresolved, so it can exceed
        /// ResolvedMemberCount.
        /// </summary>
        public int MemberCount { get; set; }

        public int ResolvedMemberCount { get; set; }

        // Distinct fields across the resolved members.
        public int DistinctFieldCount { get; set; }

        // Fields never referenced by any resolved member's analysis - the "absolutely droppable" set.
        public int DroppableFieldCount { get; set; }

        // Distinct fields referenced by the analysis of at least one resolved member.
        public int FieldsUsedSomewhereCount { get; set; }

        // Distinct tables across the resolved members' data models.
        public int DistinctTableCount { get; set; }

        // Shared data model size, each field counted once even when it lives in several apps.
        // Bytes - formatted as memory by the report.
        [DisplayFormat(DataFormatString = "N0")]
        public long AggregateDeduplicatedBytes { get; set; }

        // Sum of symbol-table bytes over fields nobody uses - the direct saving available
        // from dropping those fields. Bytes - formatted as memory by the report.
        [DisplayFormat(DataFormatString = "N0")]
        public long AggregateUnusedDroppableBytes { get; set; }

        // Sum of the per-app totals (each app's own StaticByteSize).
        [DisplayFormat(DataFormatString = "N0")]
        public long SumOfPerAppBytes { get; set; }

        // One row per app instead of one row per (field + app).
        public List<AggregateSizeAppInfoViewModel> PerApp { get; set; } = new();

        // Per-member analysis that couldn't be folded into this result.
        public List<AggregateWarningViewModel> Warnings { get; set; } = new();
    }
}
