using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.ViewModels
{
    // A single app's relationship to one field inside an aggregate group.
    public class AggregateFieldAppUsageViewModel
    {
        public string AppId { get; set; } = "";
        public string AppName { get; set; } = "";

        public string CollectionServer { get; set; } = "";

        public string SpaceOrStream { get; set; } = "";

        [Display(Name = "App")]
        public string DisplayName => AppMemberDisplay.Compose(AppName, SpaceOrStream, CollectionServer);

        // Source table(s) that loaded the field in this app.
        [Display(Name = "Tables")]
        public string SrcTables { get; set; } = "";

        // The field exists in this app's schema.
        [Display(Name = "Contains")]
        public bool Contains { get; set; }

        // The field is referenced by this app's analysis (load / visualization / expression).
        [Display(Name = "Used")]
        public bool IsUsed { get; set; }

        /// <summary>
        /// Kept separate from IsUsed.
        /// </summary>
        [Display(Name = "Always In Use")]
        public bool AlwaysInUse { get; set; }

        // Field is a key in this app's own data model.
        [Display(Name = "Key")]
        public bool IsKey { get; set; }

        // The field's symbol table footprint (bytes).
        [Display(Name = "Symbol Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long ByteSize { get; set; }

        // Symbol table + field index footprint (bytes).
        [Display(Name = "Total Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long TotalBytes { get; set; }

        // Distinct values in the field.
        [Display(Name = "Cardinality")]
        [DisplayFormat(DataFormatString = "N0")]
        public long Cardinal { get; set; }
    }
}
