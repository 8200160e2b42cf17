/*
 * Adds master-item details to the dimension metadata: title, label expression, description, tags
 * and duplicate flags. The display name uses Title, IsUsed follows the inherited UseCount, and the
 * location is always the master library.
 */
using Ixlalix.Shared.Model.Base;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.Model.Extended
{
    public class MasterDimensionMeta : DimensionMetaBase, IMasterDimensionMetaBase
    {
        public override Enums.MetaItemVisibility ItemVisibility { get => Enums.MetaItemVisibility.App; set { } }

        public override string MetaName => "Master Dimension: " + Title;
        public override string CommonName => Label;
        [FlagRuleProperty("Title")]
        public string Title { get; set; } = "";
        [FlagRuleProperty("Label Expression")]
        public string LabelExpression { get; set; } = "";
        [FlagRuleProperty("Description")]
        public string Description { get; set; } = "";

        public IEnumerable<string> Tags { get; set; } = Enumerable.Empty<string>();
        [FlagRuleProperty("Tags")]
        public string TagsString => string.Join(", ", Tags ?? Enumerable.Empty<string>());
        public bool HasDuplicateDef { get; set; }
        public bool HasDuplicateLabel { get; set; }
        public bool HasDuplicate { get; set; }

        /// <summary>
        /// True once UseCount, which the base class keeps, is above zero.
        /// </summary>
        [FlagRuleProperty("Is Used")]
        public bool IsUsed => UseCount > 0;

        /// <summary>
        /// Gives the same joined text as Def for a non-null DefList but, unlike Def, has no
        /// fallback when DefList is null.
        /// </summary>
        public string GetDefAsString()
        {
            return string.Join(", ", DefList);         
        }

        public string PropertyLocation => "Master Library";  
    }
}
