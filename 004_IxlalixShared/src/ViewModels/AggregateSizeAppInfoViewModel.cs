using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.ViewModels
{
    // App-level aggregated size summary for an app group: one row per app instead of one
    // row per (field + app).
    public class AggregateSizeAppInfoViewModel
    {
        public string AppId { get; set; } = "";
        public string AppName { get; set; } = "";

        public string CollectionServer { get; set; } = "";

        public string SpaceOrStream { get; set; } = "";

        [Display(Name = "App")]
        public string DisplayName => AppMemberDisplay.Compose(AppName, SpaceOrStream, CollectionServer);

        // App total data model size.
        [Display(Name = "Data Model Size")]
        [DisplayFormat(DataFormatString = "N0")]
        public long StaticByteSize { get; set; }

        // Sum of per-field symbol-table bytes.
        [Display(Name = "Symbol Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long FieldSymbolBytes { get; set; }

        /// <summary>
        /// Index bytes are kept apart from symbol bytes. Only symbol bytes feed the unused-field
        /// saving.
        /// </summary>
        [Display(Name = "Index Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long TableIndexBytes { get; set; }

        [Display(Name = "Fields")]
        public int FieldCount { get; set; }

        /// <summary>
        /// Unused fields within this app. UnusedFieldBytes sums their symbol-table bytes only.
        /// </summary>
        [Display(Name = "Unused Fields")]
        public int UnusedFieldCount { get; set; }

        // Sum of symbol-table bytes over this app's unused fields.
        [Display(Name = "Unused Field Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long UnusedFieldBytes { get; set; }
    }
}
