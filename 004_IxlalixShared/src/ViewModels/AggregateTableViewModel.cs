using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Model.AppGroups;
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.ViewModels
{
    // ViewModel for a table aggregated across all member apps of an app group.
    public class AggregateTableViewModel
    {
        [Display(Name = "Table")]
        public string Name { get; set; } = "";

        /// <summary>
        /// The number of member apps that hold a table with this name.
        /// </summary>
        [Display(Name = "Apps Containing")]
        public int AppsContainingCount { get; set; }

        /// <summary>
        /// The largest row count among the apps, not their sum.
        /// </summary>
        [Display(Name = "Max Rows")]
        [DisplayFormat(DataFormatString = "N0")]
        public long MaxNoOfRows { get; set; }

        /// <summary>
        /// Summed across apps with no deduplication, unlike AggregateDeduplicatedBytes.
        /// </summary>
        [Display(Name = "Total Bytes (All Apps)")]
        [DisplayFormat(DataFormatString = "N0")]
        public long AggregateTotalBytes { get; set; }

        [Display(Name = "Contained In")]
        public string ContainedInApps { get; set; } = "";

        [Display(AutoGenerateField = false)]
        public List<AggregateTableAppInfoViewModel> AppInfo { get; set; } = [];
    }

    // Per-app detail inside an aggregated table.
    public class AggregateTableAppInfoViewModel
    {
        [Display(Name = "App")]
        public string DisplayName => AppMemberDisplay.Compose(AppName, SpaceOrStream, CollectionServer);

        public string AppId { get; set; } = "";
        public string AppName { get; set; } = "";

        // The server the app was collected from, so apps with the same display name on
        // different servers stay distinguishable.
        public string CollectionServer { get; set; } = "";

        // The space or stream the app lives in.
        public string SpaceOrStream { get; set; } = "";

        [Display(Name = "Contains")]
        public bool Contains { get; set; }

        [Display(Name = "Rows")]
        [DisplayFormat(DataFormatString = "N0")]
        public long NoOfRows { get; set; }

        [Display(Name = "Total Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long TotalBytes { get; set; }

        [Display(Name = "Fields")]
        public int NoOfFields { get; set; }
    }
}
