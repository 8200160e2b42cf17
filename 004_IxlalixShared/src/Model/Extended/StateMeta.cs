/*
 * Holds the name of one state, which may be null.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class StateMeta : MetaBase, IStateMetaBase
    {
        public string? Name { get; set; }
    }
}
