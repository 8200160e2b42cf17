/*
 * Describes one visualization: its type, title, class, extension and master-item data, the sheet
 * it sits on, its state, calc time, error text, dimensions and expressions. A master visualization
 * with no SheetId counts as being in the master library and always reports App visibility. Any
 * other object keeps whatever visibility was assigned to it.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class VizObjectMeta : MetaBase, IVizObjectMetaBase
    {
        public string Id { get; set; } = "";
        public string ParentObjectId { get; set; } = "";

        [FlagRuleProperty("Type")]
        public string Type { get; set; } = "";

        [FlagRuleProperty("Title")]
        public string Title { get; set; } = "";

        [FlagRuleProperty("Description")]
        public string? Description { get; set; }

        [FlagRuleProperty("Viz Class")]
        public string? VizClass { get; set; }
        public string LibraryId { get; set; } = "";
        public bool IsExtensionMissing { get; set; }

        [FlagRuleProperty("Is Master Visualization")]
        public bool IsMasterVisualization { get; set; }
        public bool IsMasterVisualizationMissing { get; set; }
        /// <summary>
        /// True for a master visualization whose SheetId is null or empty; for example, a master
        /// item placed on a sheet with SheetId set gives false.
        /// </summary>
        public bool InMasterLibrary => IsMasterVisualization && String.IsNullOrEmpty(SheetId);
        public string? ExtensionMeta { get; set; }
        public string? ContextSetExpression { get; set; }
        public string? Name { get; set; }

        [FlagRuleProperty("Sheet Name")]
        public string? SheetName { get; set; }
        public string? SheetId { get; set; }


        [FlagRuleProperty("State Name")]
        public string? StateName { get; set; }
        public CalcTimeMeta? CalcTime { get; set; }

        [FlagRuleProperty("Calc Time Seconds")]
        public double CalcTimeSeconds => (CalcTime?.CalcTime ?? 0) / 1000;
        public string? Error { get; set; }
        public string? Analysis { get; set; }
        public IList<VizObjectDimensionMeta>? Dimensions { get; set; }
        public IList<VizObjectExpressionMeta>? Expressions { get; set; }
        public override string MetaName => $"Viz: {Type} / {Title}  (Sheet:{SheetName})";
        public override string CommonName => Title;

        private MetaItemVisibility _metaItemVisibility;
        /// <summary>
        /// While InMasterLibrary holds, reads return App and writes are ignored; otherwise the
        /// backing field is read and written. The check runs on every call, so a value assigned
        /// earlier shows again once IsMasterVisualization or SheetId no longer place the object in
        /// the library.
        /// </summary>
        public override MetaItemVisibility ItemVisibility { get => InMasterLibrary ? MetaItemVisibility.App : _metaItemVisibility; set { if (!InMasterLibrary) _metaItemVisibility = value; } }
    }
}
