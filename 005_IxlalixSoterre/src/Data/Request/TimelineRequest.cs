using Ixlalix.Soterre.Model;
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Data.Request;

public class TimelineRequest
{
    [JsonPropertyName("node")]
    public required Node Node { get; set; }

    [JsonPropertyName("app")]
    public required App App { get; set; }

    [JsonPropertyName("since")]
    public DateTime Since { get; set; }
}
