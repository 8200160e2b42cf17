/*
 * Holds the shared display data for one visualization object, with DataAnnotations attributes that
 * set labels, formats and grouping for generated views. Properties tagged with the FlagDetail
 * group are shown together, and AutoGenerateField = false keeps InMasterLibrary out of generated
 * fields.
 */
using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Extensions;


namespace Ixlalix.Shared.ViewModels;

public class VizObjectBaseViewModel : MetaBaseViewModel
{
    [Display(Name = "In Master Library", AutoGenerateField = false)]
    public bool InMasterLibrary { get; set; } = false;

    [Display(Name = "Is Master Visualization", GroupName = "FlagDetail")]
    public bool IsMasterVisualization { get; set; } = false;

    public string Name {get; set; }

    /// <summary>
    /// The SheetId argument names this class's SheetId property.
    /// </summary>
    [DisplayFormatExt(SheetId = "SheetId")]
    public string Id { get; set; } = "";

    [Display(GroupName = "FlagDetail")]
    public string Type { get; set; } = "";

    [Display(GroupName = "FlagDetail")]
    public string Title { get; set; } = "";  // in case there is a Title flag 

    [Display(GroupName = "FlagDetail")]
    public string Description { get; set; } = "";

    [Display(Name = "Sheet Name", GroupName = "FlagDetail")]
    [DisplayFormatExt(SheetId = "SheetId")]
    public string SheetName { get; set; }
    public string SheetId { get; set; }

    [Display(Name = "State Name")]
    public string StateName { get; set; }

    /// <summary>
    /// N3 shows three decimals with group separators, e.g. 1234.5678 as 1,234.568 in an English
    /// culture.
    /// </summary>
    [Display(Name = "Calc Time", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N3")]
    public double CalcTime { get; set; }

    [Display(GroupName = "FlagDetail")]
    public string LibraryId { get; set; } = "";

    [Display(Name = "Use Count", GroupName = "FlagDetail")]
    public int UseCount { get; set;}

    [Display(GroupName = "FlagDetail")]
    public string VizClass { get; set;} = "Native";

    /// <summary>
    /// Both counts start at -1 until set; N0 on rows shows 12345 as 12,345.
    /// </summary>
    [Display(Name = "Number of columns", GroupName = "FlagDetail")]
    public int NumOfColumns { get; set; } = -1;

    [Display(Name = "Number of rows", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N0")]
    public int NumOfRows { get; set; } = -1;

    [Display(Name = "Chart Filter", GroupName = "FlagDetail")]
    public string ContextSetExpression { get; set; }

    /// <summary>
    /// Nullable but initialised to false, so it is only null when explicitly set that way.
    /// </summary>
    [Display(Name = "Is Extension Missing", GroupName = "FlagDetail")]
    public bool? IsExtensionMissing { get; set; } = false;

    [DisplayFormatExt(Code=true)]
    public string ExtensionMeta { get; set; } = "";

    [Display(Name = "Calc Condition Unfulfilled")]
    public bool CalcConditionUnfulfilled { get; set; }

    [Display(Name = "Bookmark Applied", GroupName = "FlagDetail")]
    public string BookmarkApplied { get; set; } = "";

    public string Analysis { get; set; }

    [Display(Name = "Parent Object Id")]
    public string ParentObjectId { get; set; }
}
