/*
 * Describes one listed app: identity, size, publish and reload state, ownership and display text,
 * plus an Error string.
 */
namespace Ixlalix.Shared.Model.Apps;

public class AppIdentifierEntry
{
	public string AppId { get; set; } = "";
	public string AppName { get; set; } = "";
	public string Error { get; set; } = "";
	public int ConnectedUsers { get; set; }
	public long FileSize { get; set; }
	public long StaticByteSize { get; set; }
	public double FileTime { get; set; }
	public bool Published { get; set; }
	/// <summary>
	/// Tags has no default, so it is null until it is set.
	/// </summary>
	public string[] Tags { get; set; }
	/// <summary>
	/// MemoryQuota starts at -1, while the other numeric fields start at zero.
	/// </summary>
	public long MemoryQuota { get; set; } = -1;
	public string PublishTime { get; set; } = "";
	public string LastReloadTime { get; set; } = "";
	public string Thumbnail { get; set; } = "";
	public string Title { get; set; } = "";
	public string SpaceOrStream { get; set; } = "";
	public string Owner { get; set; } = "";
	public string QlikServer { get; set; } = "";
	public string Description { get; set; } = "";
}
