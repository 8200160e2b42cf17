/*
 * Init-only view of an API key: its identity, issue and expiry times, expiry and enabled flags,
 * and an optional last-used time.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class ApiKeyResponseDto
{
    public Guid Id { get; init; }
    public string Name { get; init; } = default!;
    public DateTime IssuedAt { get; init; }
    public DateTime ExpiresAt { get; init; }
    public bool NeverExpires { get; init; }
    public bool IsExpired { get; init; }
    public bool Enabled { get; init; }
    public DateTime? LastUsedAt { get; init; }
}
