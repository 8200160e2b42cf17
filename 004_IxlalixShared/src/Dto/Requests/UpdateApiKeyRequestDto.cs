/*
 * Payload whose only content is the key's enabled flag.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class UpdateApiKeyRequestDto
{
    public bool Enabled { get; init; }
}
