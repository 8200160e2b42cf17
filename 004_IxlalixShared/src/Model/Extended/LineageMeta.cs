/*
 * Holds one lineage entry: its source, statement text and sequence number. Visibility is fixed at
 * App, and assignments to it are ignored.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class LineageMeta : MetaBase, ILineageMetaBase
    {
        public override Enums.MetaItemVisibility ItemVisibility { get => Enums.MetaItemVisibility.App; set {} }
        [FlagRuleProperty("Source")]
        public string Discriminator { get; set; }
        [FlagRuleProperty("Statement")]
        public string Statement { get; set; }
        public int Sequence { get; set; }
    }

}
