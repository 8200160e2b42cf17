/*
 * Holds the metadata of one dimension: its definition, labels, location and the fields, master
 * measures, variables and functions it refers to. The definition is stored as a list in DefList
 * and read or written as one comma-joined string through Def. CheckResult and CheckResultList pair
 * up the same way, and the error flags are derived from them and from Error.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended;

public class DimensionMetaBase : MetaBase, IParsableExpression
{
    /// <summary>
    /// Uses the label when it has any non-blank text; a label of only spaces falls back to the
    /// joined definition.
    /// </summary>
    public override string MetaName => "VizDimension: " + (Label.Trim().Length > 0 ? Label : Def);
    public override string CommonName => Label;
    public List<string> DefList { get; set; } = [];

    public string ObjectId { get; set; } = "";
    public string LibraryId { get; set; } = "";
    [FlagRuleProperty("Label")]
    public string Label { get; set; } = "";
    [FlagRuleProperty("Grouping")]
    public string Grouping { get; set; } = "";
    public int Position { get; set; }
    public string FullPropertyPath { get; set; }
    public string PropertyPath { get; set; } = "";
    public long Cardinal { get; set; } = -1;
    [FlagRuleProperty("Dimension Type")]
    public DimensionType DimensionType { get; set; }
    public bool HasLabel { get; set; }
    public bool UsesMasterItem { get; set; }
    /// <summary>
    /// True whenever the joined text is non-empty. That happens with one non-empty entry, or with
    /// two or more entries of any kind, since the separator alone counts.
    /// </summary>
    public bool HasSyntaxError => !string.IsNullOrEmpty(CheckResult);
    public string Error { get; set; }
    public bool HasGeneralError => !string.IsNullOrEmpty(Error);
    public List<FieldMeta> Fields { get; set; } = [];
    public List<MasterMeasureMeta> Measures { get; set; } = [];
    
    public List<VariableMeta> Variables { get; set; } = [];
    public List<FunctionMeta> Functions { get; set; } = [];

    public ParsedElements ParsedElements { get; set; } = new();
    public string SheetId { get; set; }
    [JsonConverter(typeof(Converters.ListToStringConvertor))]
    public string Def 
    {
        get
        {
            // A null DefList reads as an empty string.
            if (DefList != null)
            {
                return string.Join(", ", DefList);
            }
            return "";
        }   
        set
        {
            // Splits on commas and trims each entry, so "Sum(A), B" becomes ["Sum(A)", "B"].
            // Reading Def back re-joins with ", ", which turns "A,B" into "A, B".
            DefList = value.Split(',', StringSplitOptions.TrimEntries).ToList();
        }
    }
    public string DefColored { get; set; } = "";
    public string DefExpanded { get; set; } = "";
    public string DefExpandedColored { get; set; } = "";
    public bool PropertyIsDisabled { get; set; }
    [JsonConverter(typeof(Converters.ListToStringConvertor))]
    public string CheckResult {
        get
        {
            return string.Join(", ", CheckResultList);
        }
        set
        {
            CheckResultList = value.Split(',', StringSplitOptions.TrimEntries).ToList();
        }
    }

    public List<string> CheckResultList { get; set; } = [];
    public int TwinCount { get; set; }

    public List<ExpressionIdentifier> ExpressionIdentifiers 
    {
        get
        {
            // Returns a new empty list when ParsedElements is null, so items added to that list
            // are not kept.
            return ParsedElements?.ExpressionIdentifiers ?? [];
        }
    } 
}
