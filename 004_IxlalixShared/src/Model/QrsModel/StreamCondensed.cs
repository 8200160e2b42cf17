/*
 * Maps a stream's id and name, and nothing more.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.QrsModel;

public class StreamCondensed
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }
}
