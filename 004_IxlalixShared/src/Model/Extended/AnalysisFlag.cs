/*
 * Represents one analysis finding tied to the analysed object in RefObject, and derives its id,
 * label, category and visibility from the flag type and that object. Built-in types take their
 * label from the Flagdoc resources and their category from a fixed switch. Custom flags use
 * CustomLabel, CustomCategory and CustomFlagRuleId instead. GetDescriptors walks every flag type
 * to build a sorted catalogue for display.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;

#nullable enable

namespace Ixlalix.Shared.Model.Extended
{
    public class AnalysisFlag : MetaBase
    {
        /// <summary>
        /// Computed on every read from Flag, the custom rule id (custom flags only) and the
        /// referenced object's fingerprint, using 0 when there is no object. Changing any of these
        /// changes the id.
        /// </summary>
        public int FlagId
        {
            get
            {
                // The parts are joined with no separator. UnusedField on an object with
                // fingerprint 42 hashes "UnusedField42", and a custom flag with rule id "R1" on
                // that object hashes "CustomFlagR142".
                return IsCustomFlag ? Util.GetDeterministicHashCode(Flag.ToString() + CustomFlagRuleId + (RefObject != null ? RefObject.MetaFingerprint : 0).ToString())
                    : Util.GetDeterministicHashCode(Flag.ToString() + (RefObject != null ? RefObject.MetaFingerprint : 0).ToString());
            }
        }
        public AnalysisFlagType Flag { get; set; }
        public bool IsCustomFlag => Flag == AnalysisFlagType.CustomFlag;
        /// <summary>
        /// Read only when Flag is CustomFlag, where it becomes part of FlagId.
        /// </summary>
        public string CustomFlagRuleId { get; set; }

        public string CustomLabel { get; set; }
        public string CustomDescription { get; set; }
        public string Label
        {
            get
            {
                // Custom flags fall back from CustomLabel to the enum name. Built-in flags look up
                // "<Flag>.Label" in Flagdoc and fall back to the enum name when that key returns
                // null.
                return IsCustomFlag ? CustomLabel ?? Flag.ToString() : Resources.Flagdoc.ResourceManager.GetString(Flag.ToString() + ".Label") ?? Flag.ToString();
            }
            // Assigned values are discarded, so Label is always recomputed from Flag and the
            // custom fields.
            private set { }
        }
        public string Description { get; set; }
        public long Impact { get; set; } = 0;
        /// <summary>
        /// RefObject is ignored by both JSON serializers, so these getters carry the referenced
        /// object's type, name and id into output. Without an object they give "", "" and null.
        /// </summary>
        public string RefMetaType => RefObject?.MetaId.Type ?? "";
        public string RefMetaName => RefObject?.MetaName ?? "";
        public MetaId? RefMetaId => RefObject?.MetaId;
        /// <summary>
        /// Excluded from both System.Text.Json and Newtonsoft.Json, so a deserialized flag has no
        /// RefObject. Its FlagId then uses fingerprint 0, and its visibility becomes Unknown.
        /// </summary>
        [JsonIgnore, Newtonsoft.Json.JsonIgnore]
        public MetaBase? RefObject { get; set; }
        public List<string> DetailStrings { get; set; } = new();
        public string IdentityString { get; set; } = null;
        public List<MetaId> RefCohort { get; set; } = new();
        public AnalysisFlagCategory Category
        {
            get
            {
                // Custom flags report CustomCategory, which is Undefined unless assigned. Others
                // use the fixed mapping in GetCategory.
                return IsCustomFlag ? CustomCategory : GetCategory(Flag);
            }
        }

        /// <summary>
        /// Defaults until assigned. CustomCategory feeds Category for custom flags, and CustomLevel
        /// is not read within this class.
        /// </summary>
        public AnalysisFlagCategory CustomCategory { get; set; } = AnalysisFlagCategory.Undefined;
        public AnalysisFlagLevel CustomLevel { get; set; } = AnalysisFlagLevel.Warning;

        /// <summary>
        /// Fixed mapping from built-in flag type to category. CustomFlag and any enum member
        /// without a case return Undefined, so a new flag type needs a case here or it is grouped
        /// as Undefined.
        /// </summary>
        public static AnalysisFlagCategory GetCategory(AnalysisFlagType flagType)
        {
            switch (flagType)
            {
                case AnalysisFlagType.AutoNumberKey:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.BookmarkMissingField:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.CalculatedDimension:
                    return AnalysisFlagCategory.Performance;
                case AnalysisFlagType.CircularReference:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.ConditionalAggregation:
                    return AnalysisFlagCategory.Performance;
                case AnalysisFlagType.DataIslandExpression:
                    return AnalysisFlagCategory.Performance;
                case AnalysisFlagType.DeprecatedObject:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.DimensionSyntaxError:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.DuplicateIdentifier:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.ExpressionMatchingMeasure:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.ExpressionSyntaxError:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.GeneralError:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.KeyInExpression:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MissingActionTarget:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MasterDimDuplicate:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MasterDimDuplicateDef:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MasterDimDuplicateLabel:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MasterMeasDuplicate:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MasterMeasDuplicateLabel:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MasterMeasDuplicateDef:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.MissingExtension:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MultiTableExpression:
                    return AnalysisFlagCategory.Performance;
                case AnalysisFlagType.MissingKeyValue:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MissingMasterMeasure:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MissingMasterDimension:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MissingMasterViz:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.MissingTheme:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.NoAppThumbnail:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.NullField:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.OuterJoinTables:
                    return AnalysisFlagCategory.Performance;
                case AnalysisFlagType.ParseError:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.RepeatingExpression:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.SubOptimalNumericStorage:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.SyntheticKeyField:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.SyntheticKeyTable:
                    return AnalysisFlagCategory.Practice;
                case AnalysisFlagType.TableFieldsUnused:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.UnrecognizedName:
                    return AnalysisFlagCategory.Quality;
                case AnalysisFlagType.UnusedField:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.ZeroRowTable:
                    return AnalysisFlagCategory.Resource;
                case AnalysisFlagType.CustomFlag:
                    return AnalysisFlagCategory.Undefined;
                case AnalysisFlagType.HoldingUnusedField:
                    return AnalysisFlagCategory.Resource;
                default:
                    return AnalysisFlagCategory.Undefined;
            }
        }

        public static List<AnalysisFlagDescriptor> GetDescriptors()
        {
            List<AnalysisFlagDescriptor> descriptors = new();
            // Includes CustomFlag, which therefore appears in the catalogue with category
            // Undefined.
            foreach (AnalysisFlagType item in Enum.GetValues(typeof(AnalysisFlagType)))
            {
                string name = item.ToString();
                // Unlike the Label property there is no fallback to the enum name, so a missing
                // resource key leaves Label or Description null.
                descriptors.Add(new AnalysisFlagDescriptor()
                {
                    Type = name,
                    Category = GetCategory(item).ToString(),
                    Label = Flagdoc.ResourceManager.GetString(name + ".Label"),
                    Description = Flagdoc.ResourceManager.GetString(name + ".Description")
                });
            }
            // Sorts by the category's name as a string, not by enum order, and then by label. Null
            // labels sort first within their category.
            descriptors = descriptors.OrderBy(x => x.Category).ThenBy(x => x.Label).ToList();
            return descriptors;
        }

        override public MetaItemVisibility ItemVisibility
        {
            // Mirrors the referenced object's visibility, so visibility filters keep or drop the
            // flag together with its object. With no object the value is Unknown, which the base
            // filter keeps and the user filter drops.
            get { return RefObject?.ItemVisibility ?? MetaItemVisibility.Unknown; }
            set { } // It is not allowed to set the visibility of an AnalysisFlag, it is determined by the reference object
        }
    }
}
