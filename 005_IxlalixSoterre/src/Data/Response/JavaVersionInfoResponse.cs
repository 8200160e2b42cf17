/*
 * Maps a JSON description of a Java runtime onto records for System.Text.Json, with four top-level
 * objects each deserialized into a nested positional record of version, vendor and, in three of
 * them, name strings.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Data.Response;

public record JavaVersionInfoResponse
{
    /// <summary>
    /// Since all four top-level properties are required, deserializing JSON that lacks any of these
    /// keys fails instead of leaving a member null.
    /// </summary>
    [JsonPropertyName("vm")]
    public required Data.Vm Vm { get; init; }

    [JsonPropertyName("vmSpecification")]
    public required Data.VmSpecification VmSpecification { get; init; }

    [JsonPropertyName("jreSpecification")]
    public required Data.JreSpecification JreSpecification { get; init; }

    [JsonPropertyName("jre")]
    public required Data.Jre Jre { get; init; }

    public record Data
    {
        public record Vm
        (
            [property: JsonPropertyName("version")] string Version,
            [property: JsonPropertyName("vendor")] string Vendor,
            [property: JsonPropertyName("name")] string Name
        );

        public record VmSpecification
        (
            [property: JsonPropertyName("version")] string Version,
            [property: JsonPropertyName("vendor")] string Vendor,
            [property: JsonPropertyName("name")] string Name
        );

        public record JreSpecification
        (
            [property: JsonPropertyName("version")] string Version,
            [property: JsonPropertyName("vendor")] string Vendor,
            [property: JsonPropertyName("name")] string Name
        );

        /// <summary>
        /// Unlike the other three nested records, this one has no name property.
        /// </summary>
        public record Jre(
            [property: JsonPropertyName("version")] string Version,
            [property: JsonPropertyName("vendor")] string Vendor
        );
    }
}
