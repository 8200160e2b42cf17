/*
 * Required value and type pair for a project, serialized under lowercase JSON names.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class Project
{
    [JsonPropertyName("value")]
    public required string Value { get; set; } // SYSTEM_DATA

    [JsonPropertyName("type")]
    public required string Type { get; set; }
}
