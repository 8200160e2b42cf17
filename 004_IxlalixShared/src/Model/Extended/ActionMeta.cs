/*
 * Describes one action on a containing object and composes its display name from that object's
 * name, the action type and the label.
 */
using Ixlalix.Shared.Model.Base;

#nullable enable

namespace Ixlalix.Shared.Model.Extended
{
    public class ActionMeta : MetaBase, IActionMetaBase
    {
        /// <summary>
        /// A label "Go" gives "Sheet1: SetField: Go". An empty label drops the second colon, and a
        /// null container leaves ": SetField".
        /// </summary>
        public override string MetaName => $"{ContainingObjectRef?.MetaName}: {ActionType}{(!string.IsNullOrEmpty(ActionLabel)?": ":"")}{ActionLabel}";
        public string ObjectId { get; set; }
        public string ActionLabel { get; set; }
        public string ActionType { get; set; }
        public int ActionSeq { get; set; }
        public string Bookmark { get; set; }
        public string Field { get; set; } 
        public string Variable { get; set; }
        public string Value { get; set; }
        public IMetaBase? ContainingObjectRef { get; set; }
    }
}
