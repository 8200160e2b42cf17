/*
 * Per-app size, reload peak memory, and table, field and row counts, keyed by AppId.
 */
namespace Ixlalix.Shared.Model.Apps;

public class AppAdditionalMeta
{
	public string AppId { get; set; } = "";
	public long StaticByteSize { get; set; }
	public long ReloadPeakMemoryBytes { get; set; }
	public int TableCount { get; set; }
	public int FieldCount { get; set; }
	public long RowCount { get; set; }
}
