/*
 * Holds a reduced dimension record: label, definition, master flag, Cardinal count and type, with
 * both strings starting empty rather than null.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;

namespace Ixlalix.Shared.ViewModels
{
    public class DimensionMiniViewModel
    {
        public string   Label                 { get; set; } = "";
        public string   Def                   { get; set; } = "";
        public bool     IsMasterDimension     { get; set; }
        public long     Cardinal              { get; set; }
        public DimensionType DimensionType    { get; set; }
    }
}
