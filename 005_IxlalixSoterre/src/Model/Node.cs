/*
 * Names the server a timeline request targets, serialized as value and type.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Model;

public class Node
{
    [JsonPropertyName("value")]
    public required string Value { get; set; }

    [JsonPropertyName("type")]
    public required string Type { get; set; } // server
}
