/*
 * Describes one field as it appears in one table of the data model: key type, subset ratio,
 * information density, duplicates and nulls, value counts, and whether the field is synthetic,
 * system, created on the fly or used. FlagRuleProperty marks the members that flag rules can test,
 * each with its display name. KeyType is written to JSON through EnumConvertor.
 */
using Qlik.Engine;
using Ixlalix.Shared.Converters;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended
{
    public class TableFieldMeta : MetaBase, ITableFieldMetaBase
    {
        [FlagRuleProperty("Table Name")]
        public string TableName { get; set; } = "";
        [FlagRuleProperty("Field Name")]
        public string FieldName { get; set; } = "";
        [FlagRuleProperty("Key Type")]
        [JsonConverter(typeof(EnumConvertor<KeyType>))]
        public KeyType KeyType { get; set; }
        [FlagRuleProperty("Subset Ratio")]
        public double SubsetRatio { get; set; }
        [FlagRuleProperty("Information Density")]
        public double InformationDensity { get; set; }
        [FlagRuleProperty("Has Duplicates")]
        public bool HasDuplicates { get; set; }
        [FlagRuleProperty("Has Null")]
        public bool HasNull { get; set; }
        public bool IsSynthetic { get; set; }
        public long NonNulls { get; set; }
        public int PresentDistinctValues { get; set; }
        public int TotalDistinctValues { get; set; }
        public bool IsFieldOnTheFly { get; set; }
        public string? Cardinality { get; set; }
        public bool IsSystem { get; set; }

        /// <summary>
        /// Has two display names: one for flag rules and one through the data annotations Display
        /// attribute.
        /// </summary>
        [FlagRuleProperty("Is Used")]
        [Display(Name = "Is Used")]
        public bool IsUsed { get; set; }
        public int TableFieldCount { get; set; }
        public override string MetaName => $"TableField: {TableName}; {FieldName}";
        /// <summary>
        /// Always reports App visibility; the setter ignores any value.
        /// </summary>
        public override MetaItemVisibility ItemVisibility { get => MetaItemVisibility.App; set { } }
    }
}
