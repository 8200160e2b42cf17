/*
 * Groups an app's bookmarks, each an id and a title, under the app's id.
 */
namespace Ixlalix.Shared.Model.Apps;

public class AppBookmarks
{
	public class Bookmark
	{
		public string Id { get; set; } = "";
		public string Title { get; set; } = "";
	}

	public string AppId { get; set; }

	public List<Bookmark> Bookmarks { get; set; } = new();

	public AppBookmarks() { }

	public AppBookmarks(string appId)
	{
		AppId = appId;
	}
}
