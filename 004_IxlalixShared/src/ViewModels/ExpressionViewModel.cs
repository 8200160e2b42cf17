/*
 * Describes one measure or expression for display, extending MetaBaseViewModel and implementing
 * IParseableExpressionViewModel. It keeps the definition as written and expanded, along with
 * colored variants. It also records where the expression sits, lists its fields, measures,
 * variables and functions as strings, and holds use counts. Several members are derived rather
 * than stored: master status from LibraryId, lengths from the definitions and the score from
 * ComplexityScoreDetails. Display attributes supply captions, the FlagDetail group and which
 * members generated views leave out.
 */
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.ViewModels.Syntax;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
	public class ExpressionViewModel : MetaBaseViewModel, IParseableExpressionViewModel
	{
        /// <summary>
        /// Meta id type of the master items these views stand for.
        /// </summary>
        public static MetaIdViewModel GetMetaId => new() { Type = "MasterMeasureMeta" };

        /// <summary>
        /// Master status is not stored: it is true only when LibraryId is neither null nor empty,
        /// so setting LibraryId to "" turns it off.
        /// </summary>
        [Display(Name = "Master Measure", GroupName = "FlagDetail")]
        public bool IsMasterMeasure => LibraryId != null && LibraryId.Length > 0;
        [Display(Name = "In Master Library", AutoGenerateField = false)]
        public bool InMasterLibrary { get; set; }
        [DisplayFormatExt(SheetId = "SheetId")]
        public string ObjectId { get; set; } = "";
        public string   LibraryId { get; set; } = "";
        [Display(GroupName = "FlagDetail")]
        public string Label { get; set; } = "";
        [Display(Name = "Definition", GroupName = "FlagDetail")]
        [DisplayFormatExt(Code = true)]
        public string Def { get; set; } = "";
        /// <summary>
        /// Gives "" when the expanded text equals Def, e.g. "Sum(Sales)" expanded to itself.
        /// Otherwise it returns DefExpanded, so a null DefExpanded next to a non-null Def returns
        /// null.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string   DefExpandedIfDifferent => DefExpanded == Def ? "" : DefExpanded;
        [Display(Name = "Defintion Colored", AutoGenerateField = false)]
        public string DefColored { get; set; } = "";
        [Display(Name = "Expanded Definition", GroupName = "FlagDetail")]
        [DisplayFormatExt(Code = true)]
        public string DefExpanded { get; set; } = "";
        [Display(Name = "Expanded Definition Colored", AutoGenerateField = false)]
        public string DefExpandedColored { get; set; } = "";
        /// <summary>
        /// Joins PropertyLocation and the inherited MetaLocation with " in "; when both are empty
        /// the result is just " in ".
        /// </summary>
        [Display(Name = "Location", GroupName = "FlagDetail")]
        [DisplayFormatExt(SheetId = "SheetId")]
        public string LocationDescription => PropertyLocation + " in " + MetaLocation;
        [Display(Name = "Property Location", AutoGenerateField = false)]
        public string   PropertyLocation { get; set; } = "";
        [Display(Name = "Property Path")]
        public string PropertyPath { get; set; } = "";
        [Display(Name = "Full Property Path")]
        public string FullPropertyPath { get; set; } = "";
        /// <summary>
        /// MatchingMeasure, SheetId, the name lists, Error and ParsingStrategy have no initializer
        /// and stay null until assigned, unlike the strings defaulted to "".
        /// </summary>
        [Display(Name = "Matching Measure", GroupName = "FlagDetail")]
        public string   MatchingMeasure { get; set; }
        [Display(AutoGenerateField = false)]
        public string   MatchingMeasureLibraryId { get; set; }
        [Display(Name = "Chart Object", AutoGenerateField = false)]
        public string ChartObject => MetaLocation;
        [Display(AutoGenerateField = false)]
        public string   SheetId { get; set; }
        [Display(Name="Use Count", GroupName = "FlagDetail")]
        public int      UseCount { get; set; }
        [Display(Name = "Fields", GroupName = "FlagDetail")]
        public string FieldNames { get; set; }
        [Display(Name = "Measures", GroupName = "FlagDetail")]
        public string MeasureNames { get; set; }
        [Display(Name = "Variables", GroupName = "FlagDetail")]
        public string VariableNames { get; set; }
        [Display(Name = "Functions", GroupName = "FlagDetail")]
        public string FunctionNames { get; set; }
        [Display(Name = "Non Set Table Count", GroupName = "FlagDetail")]
        public int NonSetTableCount { get; set; }
        [Display(Name = "Description", GroupName = "FlagDetail")]
        public string Description { get; set; } = "";
        [Display(Name = "Syntax Error", GroupName = "FlagDetail")]
        public string CheckResult { get; set; } = "";
        public string Error { get; set; }
        [Display(Name = "HashCode", AutoGenerateField = false)]
        public int      Hash { get; set; }
        [Display(Name = "Expression is Disabled", AutoGenerateField = true)]
        public bool     PropertyIsDisabled { get; set; }
        [Display(Name = "Parsing Strategy", AutoGenerateField = true)]
        public string ParsingStrategy { get; set; }
        /// <summary>
        /// Exact, case-sensitive comparison, so only the text "Chart Filter" counts as a chart
        /// filter.
        /// </summary>
        public bool IsChartFilter => PropertyLocation == "Chart Filter";
        /// <summary>
        /// -1 marks a null definition, so 0 means the text is present but empty; DefExpandedLength
        /// below follows the same rule.
        /// </summary>
        [Display(Name = "Definition Length")]
        public int DefLength => Def == null ? -1 : Def.Length;
        [Display(Name = "Expanded Definition Length")]
        public int DefExpandedLength => DefExpanded == null ? -1 : DefExpanded.Length;
        /// <summary>
        /// Starts null rather than as an empty list, so readers must check before enumerating.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<ExpressionIdentifierViewModel> ExpressionIdentifiers { get; set; }
        public int TwinCount { get; set; }
        public string Tags { get; set; }
        public bool CanUseMasterItem { get; set; }
        public ExpressionComplexityScoreViewModel? ComplexityScoreDetails { get; set; }
        /// <summary>
        /// Falls back to -1 when no score details are attached; details with Score 12 give 12.
        /// </summary>
        public int ComplexityScore => ComplexityScoreDetails?.Score ?? -1;
    }
}
