/*
 * Request payload describing one app as a group member; every string defaults to empty, not null.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class AppGroupMemberDto
{
    public string AppId { get; set; } = "";
    public string AppName { get; set; } = "";
    public string CollectionServer { get; set; } = "";
    public string SpaceOrStream { get; set; } = "";
    public string ServerConnectionType { get; set; } = "";
    public string PinnedCollectorId { get; set; } = "";
}
