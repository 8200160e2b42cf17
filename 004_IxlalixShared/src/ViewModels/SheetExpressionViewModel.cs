/*
 * Describes one sheet expression: its definition and expanded form, a check result, name lists for
 * fields, measures, variables and functions, the parsing strategy and the parsed identifiers. The
 * four name lists are grouped under FlagDetail for display, and ParsingStrategy is explicitly
 * marked for generation.
 */
using Ixlalix.Shared.ViewModels.Syntax;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class SheetExpressionViewModel : MetaBaseViewModel
{
    public string? SheetId { get; set; }
    public string? ExpressionLocation { get; set; }
    public string? Def { get; set; }
    public string? DefExpanded { get; set; }
    public string? CheckResult { get; set; }
    [Display(Name = "Fields", GroupName = "FlagDetail")] public string? FieldNames { get; set; }
    [Display(Name = "Measures", GroupName = "FlagDetail")] public string? MeasureNames { get; set; }
    [Display(Name = "Variables", GroupName = "FlagDetail")] public string? VariableNames { get; set; }
    [Display(Name = "Functions", GroupName = "FlagDetail")] public string? FunctionNames { get; set; }
    [Display(Name = "Parsing Strategy", AutoGenerateField = true)] public string? ParsingStrategy { get; set; }
    public List<ExpressionIdentifierViewModel>? ExpressionIdentifiers { get; set; }
}
