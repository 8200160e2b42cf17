/*
 * Holds the metadata of one data field: size and memory figures, tags, flags, the tables it
 * appears in and the field names derived from it. Most properties are plain values filled
 * elsewhere, while TagsString and IsKey are computed from Tags and KeyCount. Data annotation
 * attributes control how some values are labeled and formatted for display.
 */
using Qlik.Engine;
using Ixlalix.Shared.Model.Base;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.Model.Extended
{

    public class FieldMeta : MetaBase, IFieldMetaBase
    {
        /// <summary>
        /// Visibility always reads App, and assigned values are dropped.
        /// </summary>
        public override Enums.MetaItemVisibility ItemVisibility { get => Enums.MetaItemVisibility.App; set { } }

        public override string MetaName => "Field: " + Name;
        public override string CommonName => Name;
        [FlagRuleProperty("Name")]
        public string Name { get; set; }
        /// <summary>
        /// N0 formats with group separators and no decimals, so 1234567 shows as 1,234,567 in an
        /// English culture.
        /// </summary>
        [FlagRuleProperty("Cardinal")]
        [Display(Name = "Total Values")]
        [DisplayFormat(DataFormatString = "N0")]
        public long Cardinal { get; set; }
        public IEnumerable<string> Tags { get; set; } = [];
        [FlagRuleProperty("Is Hidden")]
        public bool IsHidden { get; set; }
        public bool IsSystem { get; set; }
        [FlagRuleProperty("Always One Selected")]
        public bool AlwaysOneSelected { get; set; }
        [Display(AutoGenerateField = false)]
        public bool IsDefinitionOnly { get; set; }
        /// <summary>
        /// A null Tags gives an empty string, and tags a and b give "a, b".
        /// </summary>
        [FlagRuleProperty("Tags")]
        public string TagsString => string.Join(", ", Tags ?? Enumerable.Empty<string>());
        public long ByteSize { get; set; }
        [FlagRuleProperty("Comment")]
        public string Comment { get; set; }

        public NxDimensionType NxDimensionType { get; set; }
        [FlagRuleProperty("Number Format")]
        public FieldAttributes NumFormat { get; set; }
        [FlagRuleProperty("Symbol Width")]
        [Display(Name = "Symbol Width")]
        [DisplayFormat(DataFormatString = "N2")]
        public decimal SymbolWidth { get; set; }

        public int PointerBits { get; set; }
        public long IndexBytes { get; set; }
        [FlagRuleProperty("Total Bytes")]
        [Display(Name = "Total Bytes")]
        [DisplayFormat(DataFormatString = "N0")]
        public long TotalBytes { get; set; }
        [FlagRuleProperty("Is Used")]
        [Display(Name = "Is Used")]
        public bool IsUsed { get; set; }
        public int KeyCount { get; set; }
        /// <summary>
        /// Derived from KeyCount, so any count above zero marks the field as a key.
        /// </summary>
        [FlagRuleProperty("Is Key")]
        public bool IsKey => KeyCount > 0;

        public List<TableMeta> Tables { get; set; }
        public IEnumerable<string> SrcTables { get; set; } = [];

        public bool IsNumeric { get; set; }
        public bool IsIslandTable { get; set; }
        public bool AlwaysInUse { get; set; }
        [FlagRuleProperty("Field Uses")]
        public string Uses { get; set; }
        public IEnumerable<string> DerivedFieldNames { get; set; } = [];



    }
}
