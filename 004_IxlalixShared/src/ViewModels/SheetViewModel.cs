/*
 * Holds sheet properties for display, with Display attributes setting labels and choosing which
 * ones appear in the FlagDetail group. ObjectCount is formatted N0 and CalcTime with three
 * decimals (N3). Sheet objects, expressions and child flags are kept out of generated fields.
 * ChildFlags starts empty, and ChildFlagsCount is set on its own, so nothing here keeps it equal
 * to ChildFlags.Count.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class SheetViewModel : MetaBaseViewModel
{
    public string Id { get; set; } = "";
    [Display(Name = "Name", GroupName = "FlagDetail")]
    public string Name { get; set; } = "";
    [Display(GroupName = "FlagDetail")] 
    public string? Description { get; set; }
    public string Thumbnail { get; set; } = "";
    [Display(Name = "Show Condition")] public string? ShowConditionExpression { get; set; }
    public float Rank { get; set; }
    public string Status { get; set; } = "";
    [Display(Name = "State Name", GroupName = "FlagDetail")]
    public string? StateName { get; set; }
    [Display(Name = "Published", GroupName = "FlagDetail")]
    public bool Published { get; set; }
    [Display(Name = "Approved")]
    public bool Approved { get; set; }

    [Display(Name = "Owner", GroupName = "FlagDetail")]
    public string? OwnerName { get; set; }
    [Display(Name = "Object Count", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N0")]
    public int ObjectCount { get; set; }
    [Display(Name = "Calc Time", GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N3")]
    public double CalcTime { get; set; }

    [Display(AutoGenerateField = false)] public IEnumerable<VizObjectMiniViewModel>? SheetObjects { get; set; }
    [Display(AutoGenerateField = false)] public IEnumerable<ExpressionViewModel>? Expressions { get; set; }
    [Display(AutoGenerateField = false)] public int ChildFlagsCount { get; set; }
    [Display(AutoGenerateField = false)] public List<AnalysisFlagMiniViewModel>? ChildFlags { get; set; } = [];
}
