namespace Ixlalix.Shared.Dto.Requests;

/// <summary>
/// Body of the app-group create, update and validate calls.
/// </summary>
public class AppGroupRequestDto
{
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public List<AppGroupMemberDto> Members { get; set; } = [];
}
