/*
 * Holds memory and size totals for a data model. Each count starts at -1 and stays there until
 * assigned.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class MemoryMeta : MetaBase
    {
        public override Enums.MetaItemVisibility ItemVisibility { get => Enums.MetaItemVisibility.App; set { } }

        public int TableCount { get; set; } = -1;
        public int FieldCount { get; set; } = -1;
        public long RowCount { get; set; } = -1;
        public long? DataModelSize { get; set; } = -1;
        public long UserSize { get; set; } = -1;

    }


}
