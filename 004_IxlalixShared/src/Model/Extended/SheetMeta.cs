/*
 * Describes one sheet of an app: its name, description, show condition, expressions, owner,
 * publishing state and the visualizations placed on it. Properties marked with FlagRuleProperty
 * carry the display names that flag rules use. Visibility is never stored. ItemVisibility and
 * Status both come from Published and Approved through MetaHelper, so assigning ItemVisibility has
 * no effect.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended
{
    public class SheetMeta : MetaBase, ISheetMetaBase
    {
        public string Id { get; set; } = "";
        public override string MetaName => $"Sheet: {Name}";

        [FlagRuleProperty("Name")]
        public string Name { get; set; } = "";
        public bool NameIsExpression { get; set; }

        [FlagRuleProperty("Description")]
        public string? Description { get; set; }
        public bool DescriptionIsExpression { get; set; }

        [FlagRuleProperty("Show Condition")]
        public string? ShowConditionExpression { get; set; }
        public IList<SheetExpressionMeta> Expressions { get; set; } = [];
        public float Rank { get; set; }

        [FlagRuleProperty("State Name")]
        public string? StateName { get; set; }

        [FlagRuleProperty("Published")]
        public bool Published { get; set; }
        public bool Approved { get; set; }

        [FlagRuleProperty("Owner")]
        public string? OwnerName { get; set; }

        [FlagRuleProperty("Object Count")]
        public int? ObjectCount { get => SheetObjects?.Count(); set { } }
        public IList<VizObjectMeta>? SheetObjects { get; set; }

        [FlagRuleProperty("Thumbnail")]
        public string? Thumbnail { get; set; }
        [JsonConverter(typeof(Converters.EnumConvertor<MetaItemVisibility>))]
        public MetaItemVisibility Status => MetaHelper.GetMetaItemVisibility(Published, Approved);

        /// <summary>
        /// Kept out of JSON by both serializers, so flags attached to the sheet never travel with
        /// it.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public List<AnalysisFlag> ChildFlags { get; set; } = [];
        public override string CommonName => Name;
        public override MetaItemVisibility ItemVisibility { get => Status; set { } }
    }
}
