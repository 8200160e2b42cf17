/*
 * Transform step written with an "@type" field, naming the targeted content and carrying an
 * optional list of patch operations.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class Transformer
{
    [JsonPropertyName("@type")]
    public required string Type { get; set; } // "PatchArtifact"

    [JsonPropertyName("contentName")]
    public required string ContentName { get; set; } // "Script"

    [JsonPropertyName("contentType")]
    public required string ContentType { get; set; } // "script"

    [JsonPropertyName("patch")]
    public List<Patch>? Patch { get; set; }
}
