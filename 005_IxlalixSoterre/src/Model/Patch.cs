/*
 * One JSON patch operation with op and path required; value may be omitted or null.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class Patch
{
    [JsonPropertyName("op")]
    public required string Op { get; set; }    // replace

    [JsonPropertyName("path")]
    public required string Path { get; set; }  // "/script"

    [JsonPropertyName("value")]
    public string? Value { get; set; }
}
