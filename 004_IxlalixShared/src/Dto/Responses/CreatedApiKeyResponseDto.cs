/*
 * Adds the key's token string to the standard key response.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class CreatedApiKeyResponseDto : ApiKeyResponseDto
{
    public string Token { get; init; } = default!;
}
