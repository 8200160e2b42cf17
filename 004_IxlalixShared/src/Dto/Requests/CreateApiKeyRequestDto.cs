/*
 * Init-only payload for creating a key: a name, an expiry time and a never-expires flag.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class CreateApiKeyRequestDto
{
    public string Name { get; init; } = default!;
    public DateTime ExpiresAt { get; init; }
    public bool NeverExpires { get; init; }
}
