/*
 * Optional type and value pair describing an artifact, both mapped to lowercase JSON names.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class Artifact
{
    [JsonPropertyName("value")]
    public string? Value { get; set; } // e.g. SYSTEM_DATA.Script.qvs

    [JsonPropertyName("type")]
    public string? Type { get; set; } // artifact, service, platform-artifact
}
