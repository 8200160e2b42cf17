/*
 * Holds the metadata of one expression: its definition in plain, expanded and colored forms, where
 * it sits, and what it refers to. Display names are built from Label with fallbacks, and flags
 * such as UsesMasterItem and HasGeneralError are derived from other properties. Hash and
 * ComplexityScoreDetails read from the attached ParsedElements, which must be filled first for
 * them to carry meaning.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.Model.Extended
{
    public class ExpressionMetaBase : MetaBase, IParsableExpression
    {
        /// <summary>
        /// When Label is null or only spaces, falls back to Def shortened by the helper to a length
        /// of 60.
        /// </summary>
        public override string MetaName => "VizExpression: " + (Label?.Trim().Length > 0 ? Label : Util.AbbreviateWithEllipsis(Def, 60));
        /// <summary>
        /// An empty label takes a display name looked up from PropertyPath instead.
        /// </summary>
        public override string CommonName => string.IsNullOrEmpty(Label) 
            ? MetaPropertyLocationMap.ExpressionDisplayName(PropertyPath) 
            : Label;
        public string FullPropertyPath { get; set; }
        public string LocationDescription
        {
            get
            {
                return PropertyPath + " in " + MetaLocation;
            }
        }
        public string ObjectId { get; set; } = "";
        public string LibraryId { get; set; } = "";
        [FlagRuleProperty("Label")]
        public string Label { get; set; } = "";
        public string PropertyPath { get; set; } = "";
        public string PropertyLocation { get; set; }

        public string Def { get; set; } = "";
        public string DefColored { get; set; } = "";
        public string DefExpanded { get; set; } = "";
        public string DefExpandedColored { get; set; } = "";
        public string CheckResult { get; set; } = "";

        public List<FieldMeta> Fields { get; set; } = [];
        public List<MasterMeasureMeta> Measures { get; set; } = [];
        [Display(AutoGenerateField =false)]
        public string SheetId { get; set; }
        public string Error { get; set; }
        public bool HasGeneralError => !string.IsNullOrEmpty(Error);
        public bool HasLabel => Label?.Length > 0;
        /// <summary>
        /// Any non-empty LibraryId counts. This relies on LibraryId never being null, and its
        /// default is empty.
        /// </summary>
        public bool UsesMasterItem => LibraryId.Length > 0;

        public List<VariableMeta> Variables { get; set; } = [];
        public List<FunctionMeta> Functions { get; set; } = [];
        public int NonSetTableCount { get; set; }
        public MasterMeasureMeta MatchingMeasure { get; set; }
        public MetaId MatchingMeasureMetaId { get; set; }
        public int Hash
        {
            get
            {
                // Gives 0 when ParsedElements is null or IsEmpty; otherwise gives the stored hash
                // of the expanded definition.
                return ParsedElements?.IsEmpty == false
                    ? ParsedElements.HashDefExpanded
                    : 0;
            }   
        }

        public ParsedElements ParsedElements { get; set; } = new ParsedElements();
        public bool PropertyIsDisabled { get; set; }
        public List<ExpressionIdentifier> ExpressionIdentifiers
        {
            get
            {
                return ParsedElements?.ExpressionIdentifiers ?? [];
            }
        }
        [FlagRuleProperty("Twin Count")]
        public int TwinCount { get; set; }
        public bool CanUseMasterItem { get; set; }

        #region Scoring

        public ExpressionComplexityScore ComplexityScoreDetails
        {
            get
            {
                // Recomputed on every read, so each access returns a new object built from the
                // current ParsedElements.
                var score = ExpressionComplexityScore.FromExpression(this);

                return score;
            }
        }



        #endregion

    }
}
