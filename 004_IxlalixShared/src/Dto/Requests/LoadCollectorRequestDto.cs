/*
 * Payload that carries only a reply endpoint, empty by default.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class LoadCollectorRequestDto
{
    public string ReplyEndpoint { get; init; } = "";
}
