/*
 * Lists, creates, enables or disables, and deletes API keys by Guid. Creating a key returns its
 * own response type.
 */
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;

namespace Ixlalix.UI.Service
{
    public interface IApiKeyService
    {
        Task<List<ApiKeyResponseDto>> GetApiKeys();
        Task<CreatedApiKeyResponseDto> CreateApiKey(CreateApiKeyRequestDto request);
        Task<ApiKeyResponseDto> SetApiKeyEnabled(Guid id, bool enabled);
        Task DeleteApiKey(Guid id);
    }
}
