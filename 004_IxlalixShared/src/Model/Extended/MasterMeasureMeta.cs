/*
 * Adds master measure details to the expression metadata: title, label expression, description,
 * tags and duplicate flags. Both display names use Label, and IsUsed follows the inherited
 * UseCount.
 */
using Microsoft.Extensions.Configuration;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.Model.Extended
{
    public class MasterMeasureMeta : ExpressionMetaBase, IMasterMeasureMetaBase
    {
        public override Enums.MetaItemVisibility ItemVisibility { get => Enums.MetaItemVisibility.App; set { } }

        public override string MetaName => "MasterMeasure: " + Label;
        public override string CommonName => Label;
        [FlagRuleProperty("Title")]
        public string Title { get; set; }
        [FlagRuleProperty("Label Expression")]
        public string LabelExpression { get; set; } = "";
        [FlagRuleProperty("Description")]
        public string Description { get; set; } = "";

        public IEnumerable<string> Tags { get; set; } = Enumerable.Empty<string>();
        /// <summary>
        /// Joins tags with ", " and reads as an empty string when Tags is null.
        /// </summary>
        [FlagRuleProperty("Tags")]
        public string TagsString => string.Join(", ", Tags ?? Enumerable.Empty<string>());
        #region Properties collected for results of whether a measure is unused

        public bool HasDuplicateLabel { get; set; }
        public bool HasDuplicateDef { get; set; }
        public bool HasDuplicate { get; set; }
        [FlagRuleProperty("Is Used")]
        public bool IsUsed => UseCount > 0;
        /// <summary>
        /// This get-only property hides the base class's settable PropertyLocation. Code holding
        /// the object as ExpressionMetaBase reads the base value, not this constant.
        /// </summary>
        public string PropertyLocation => "Master Library";
        #endregion
    }
}
