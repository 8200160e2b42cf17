/*
 * Describes one table of the app data model: row and field counts, size in bytes, flags for direct
 * discovery, synthetic, loose and island tables, key and non-key use counts, and the fields it
 * holds. MetaName adds a "Table:" prefix to the name, and CommonName is the plain name.
 */
using Qlik.Engine;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class TableMeta : MetaBase, ITableMetaBase
    {
        [FlagRuleProperty("Name")]
        public string Name { get; set; } = "";
        [FlagRuleProperty("Comment")]
        public string Comment { get; set; } = "";
        [FlagRuleProperty("Row Count")]
        public long NoOfRows { get; set; }
        [FlagRuleProperty("Field Count")]
        public int NoOfFields { get; set; }
        [FlagRuleProperty("Is Direct Discovery")]
        public bool IsDirectDiscovery { get; set; }
        [FlagRuleProperty("Is Synthetic")]
        public bool IsSynthetic { get; set; }
        [FlagRuleProperty("Is Loose")]
        public bool IsLoose { get; set; }
        public int? RowPointerBits { get; set; }
        [FlagRuleProperty("Total Bytes")]
        public long TotalBytes { get; set; }

        [FlagRuleProperty("Is Island")]
        public bool IsIsland { get; set;}
        public int KeyCount { get; set; }
        public int NonKeyUseCount { get; set; }
        /// <summary>
        /// Starts as null, unlike the lists in the other models here, and stays null until a caller
        /// assigns it.
        /// </summary>
        public List<TableFieldMeta> TableFields { get; set; }
        public override string MetaName => $"Table: {Name}";
        public override string CommonName => Name;
        /// <summary>
        /// Always reports App; any assigned value is dropped.
        /// </summary>
        public override MetaItemVisibility ItemVisibility { get => MetaItemVisibility.App; set { } }
    }
}
