/*
 * Names the app or artifact in a timeline request, serialized as type and value.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class App
{
    [JsonPropertyName("type")]
    public required string Type { get; set; } // artifact

    [JsonPropertyName("value")]
    public required string Value { get; set; } // SYSTEM_DATA.Script.qvs
}
