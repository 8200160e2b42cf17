/*
 * Describes one variable: its raw and expanded definitions, colored forms of both, a syntax check
 * result, name lists for fields, measures, variables and functions, parsing data and a use count.
 * Def and DefExpanded are marked as code through DisplayFormatExt, and the name lists and check
 * result are grouped under FlagDetail.
 */
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.ViewModels.Syntax;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class VariableViewModel : MetaBaseViewModel, IParseableExpressionViewModel
{
    public string Name { get; set; } = "";
    [DisplayFormatExt(Code = true)] public string Def { get; set; } = "";
    public string DefColored { get; set; } = "";
    [Display(Name = "Expanded Definition", GroupName = "FlagDetail")]
    [DisplayFormatExt(Code = true)] public string DefExpanded { get; set; } = "";
    [Display(AutoGenerateField = false)]
    public string DefExpandedIfDifferent { get => DefExpanded == Def ? "" : DefExpanded!; }
    [Display(Name = "Expanded Definition Colored", AutoGenerateField = false)] public string DefExpandedColored { get; set; } = "";
    public bool IsScriptCreated { get; set; }
    [Display(Name = "Syntax Error", GroupName = "FlagDetail")] public string CheckResult { get; set; } = "";
    [Display(Name = "Fields", GroupName = "FlagDetail")] public string? FieldNames { get; set; }
    [Display(Name = "Measures", GroupName = "FlagDetail")] public string? MeasureNames { get; set; }
    [Display(Name = "Variables", GroupName = "FlagDetail")] public string? VariableNames { get; set; }
    [Display(Name = "Functions", GroupName = "FlagDetail")] public string? FunctionNames { get; set; }
    [Display(Name = "Is Used")] 
    public bool IsUsed { get => UseCount > 0; }
    [Display(Name = "Use Count")] public int UseCount { get; set; }
    [Display(Name = "Parsing Strategy", AutoGenerateField = true)] public string? ParsingStrategy { get; set; }
    [Display(AutoGenerateField = false)] public List<ExpressionIdentifierViewModel>? ExpressionIdentifiers { get; set; }
    public string? Description { get; set; }
}
