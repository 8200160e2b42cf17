/*
 * Carries table, field and row counts with the data model and user sizes; DataModelSize here is
 * nullable.
 */
namespace Ixlalix.Shared.ViewModels;

public class MemoryViewModel : MetaBaseViewModel
{
    public int TableCount { get; set; }
    public int FieldCount { get; set; }
    public long RowCount { get; set; }
    public long? DataModelSize { get; set; }
    public long UserSize { get; set; }
}
