/*
 * Holds table-level statistics for display: row, field and key counts, flags for island, direct
 * discovery, synthetic and loose tables, name, comment, row pointer bits and total bytes. Most
 * counts are formatted N0 and listed under FlagDetail. TableFields holds the table's fields as
 * TableFieldView items and is kept out of generated fields.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class TableViewModel : MetaBaseViewModel
{
    [Display(Name = "Rows", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N0")] public long NoOfRows { get; set; }
    [Display(Name = "Fields", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N0")] public int NoOfFields { get; set; }
    [Display(Name = "Key Count", GroupName = "FlagDetail")] 
    [DisplayFormat(DataFormatString = "N0")] public int KeyCount { get; set; }
    [Display(Name = "Non-Key Use Count", GroupName = "FlagDetail")] 
    [DisplayFormat(DataFormatString = "N0")] public int NonKeyUseCount { get; set; }
    [Display(Name = "Is Island", GroupName = "FlagDetail")] public bool IsIsland { get; set; }
    public bool IsDirectDiscovery { get; set; }
    public bool IsSynthetic { get; set; }
    public bool IsLoose { get; set; }
    [Display(GroupName = "FlagDetail")] public string Name { get; set; } = "";
    [Display(GroupName = "FlagDetail")] public string Comment { get; set; } = "";
    [Display(Name = "Row Pointer Bits")]
    [DisplayFormat(DataFormatString = "N0")] public int? RowPointerBits { get; set; }
    [Display(Name = "Total Bytes", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N0")] public long TotalBytes { get; set; }

    [Display(AutoGenerateField = false)] public IEnumerable<TableFieldView>? TableFields { get; set; }
}
