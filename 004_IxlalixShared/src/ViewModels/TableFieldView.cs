/*
 * Describes one field within a table: key type, subset ratio, information density, null and
 * distinct value counts, plus flags for usage, duplicates, nulls and synthetic status. When the
 * stored key type is "NOT_KEY", KeyType reads empty and the formatted subset ratio drops its
 * percentage.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class TableFieldView : MetaBaseViewModel
{
    [Display(Name = "Table Name", GroupName = "FlagDetail")]
    public string TableName { get; set; } = "";
    [Display(Name = "Field Name", GroupName = "FlagDetail")] 
    public string FieldName { get; set; } = "";
    private string keyType = "";
    [Display(Name = "Key Type", GroupName = "FlagDetail")] 
    public string KeyType
    {
        // The stored value "NOT_KEY" reads back as an empty string; any other value passes through
        // unchanged.
        get => keyType is "NOT_KEY" ? "" : keyType;
        set => keyType = value;
    }
    [Display(Name = "Subset Ratio")]
    public double SubsetRatio {
        get; set;
    }
    [Display(Name = "Subset Ratio", GroupName = "FlagDetail")]
    public string SubsetRatioFormatted { get => $"{(keyType is "NOT_KEY" ? "" : $"{SubsetRatio:P2}")}" +
                                                $" ({PresentDistinctValues:N0} / {TotalDistinctValues:N0} )";
        // The empty setter discards any assigned value, so the text is always computed from the
        // other properties.
        private set { }
    }
    [Display(Name = "Information Density", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "P0")] public double InformationDensity { get; set; }
    [Display(Name = "Non Nulls")] [DisplayFormat(DataFormatString = "N0")] public long NonNulls { get; set; }
    [Display(Name = "Present Distinct Values")]
    [DisplayFormat(DataFormatString = "N0")] public int PresentDistinctValues { get; set; }
    [Display(Name = "Total Distinct Values")]
    [DisplayFormat(DataFormatString = "N0")] public int TotalDistinctValues { get; set; }
    public bool IsFieldOnTheFly { get; set; }
    [Display(Name = "Cardinality", GroupName = "FlagDetail")] public string? Cardinality { get; set; }
    [Display(Name = "Is Used")] public bool IsUsed { get; set; }
    public bool HasDuplicates { get; set; }
    public bool HasNull { get; set; }
    public bool IsSynthetic { get; set; }
}
