/*
 * Init-only pair that identifies a user by ID and user directory.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class UserRequestDto
{
    public string UserId { get; init; }
    public string UserDirectory { get; init; }
}
