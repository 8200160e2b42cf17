/*
 * Collector creation payload; the strings other than AppId default to empty, while AppId and
 * CollectorOptions start null.
 */
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Dto.Requests;

public class CreateCollectorRequestDto
{
    public string AppId { get; init; }
    public string ConnectionId { get; init; } = "";
    public string ReplyEndpoint { get; init; } = "";
    public CollectorOptions CollectorOptions { get; set; }
    public string RequestSource { get; init; } = "";
}
