/*
 * One page of app entries plus a NextPage value, which starts null.
 */
namespace Ixlalix.Shared.Model.Apps;
public class AppIdentifiersPage
{
	public string NextPage { get; set; }
	public List<AppIdentifierEntry> AppIdentifiers { get; set; } = new();

}
