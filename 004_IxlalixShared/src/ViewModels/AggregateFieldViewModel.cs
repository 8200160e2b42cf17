/*
 * Summarises one field across many apps for a grid: how many apps contain or use it, whether it is
 * droppable, kept, key or system anywhere, and its byte and cardinality figures, with per-app
 * detail in AppUsage.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
    public class AggregateFieldViewModel
    {
        /// <summary>
        /// String properties default to empty rather than null, so a grid bound to them has text to
        /// show even when nothing is set.
        /// </summary>
        [Display(Name = "Field")]
        public string Name { get; set; } = "";

        [Display(Name = "Apps Containing")]
        public int AppsContainingCount { get; set; }

        [Display(Name = "Apps Using")]
        public int AppsUsingCount { get; set; }

        [Display(Name = "Contained In")]
        public string ContainedInApps { get; set; } = "";

        [Display(Name = "Used In")]
        public string UsedInApps { get; set; } = "";

        [Display(Name = "Droppable")]
        public bool IsDroppable { get; set; }

        [Display(Name = "Kept (Always In Use)")]
        public bool AlwaysInUseAnywhere { get; set; }

        [Display(Name = "Key")]
        public bool IsKeyAnywhere { get; set; }

        [Display(Name = "System")]
        public bool IsSystemAnywhere { get; set; }

        [Display(Name = "Identity Risk")]
        public bool HasIdentityCollisionRisk { get; set; }

        /// <summary>
        /// N0 shows whole numbers with group separators and no decimals, for example 1234567 as
        /// 1,234,567 under an English culture.
        /// </summary>
        [Display(Name = "Max Symbol Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long MaxSymbolByteSize { get; set; }

        [Display(Name = "Max Cardinality")]
        [DisplayFormat(DataFormatString = "N0")]
        public long MaxCardinal { get; set; }

        [Display(Name = "Total Bytes (All Apps)")]
        [DisplayFormat(DataFormatString = "N0")]
        public long AggregateTotalBytes { get; set; }

        [Display(Name = "Est. Savings (Bytes)")]
        [DisplayFormat(DataFormatString = "N0")]
        public long EstimatedSharedModelSavings { get; set; }

        /// <summary>
        /// AutoGenerateField = false keeps the per-app list out of the generated grid columns. The
        /// list starts empty, not null.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<AggregateFieldAppUsageViewModel> AppUsage { get; set; } =
            new();
    }
}
