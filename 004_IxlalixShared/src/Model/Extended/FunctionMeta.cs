/*
 * Holds one function that an expression refers to, and uses its Name for both display names.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class FunctionMeta : MetaBase
    {
        public override string CommonName => Name;
        public override string MetaName => "Function: " + Name;

        public int Id { get; set; }
        public string Name { get; set; } = "";
    }
}
