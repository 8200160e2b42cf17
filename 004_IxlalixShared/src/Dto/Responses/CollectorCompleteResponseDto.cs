/*
 * Init-only completion reply for a collector: its ID, a status, an optional error message and the
 * reply time.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class CollectorCompleteResponseDto
{
    public string CollectorId { get; init; } = default!;
    public string Status { get; init; } = default!;
    public string? ErrorMessage { get; init; }
    public DateTime ReplyTimestamp { get; init; }
}
