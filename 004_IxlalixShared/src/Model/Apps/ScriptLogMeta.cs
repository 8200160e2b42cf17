/*
 * Json.NET models for script log metadata and for a space or stream reference, mapping camel-case
 * JSON keys onto the properties.
 */
namespace Ixlalix.Shared.Model.Apps;

using Newtonsoft.Json;
using System;

public class ScriptLogMeta
{
    [JsonProperty("log")]
    public string Log { get; set; }

    [JsonProperty("endTime")]
    public DateTime EndTime { get; set; }

    [JsonProperty("success")]
    public bool Success { get; set; }

    [JsonProperty("duration")]
    public int Duration { get; set; }

    [JsonProperty("reloadId")]
    public string ReloadId { get; set; }

    /// <summary>
    /// Without a JsonProperty attribute, Json.NET uses the property's own name for this value.
    /// </summary>
    public string FileReferenceID { get; set; }
}

public class SpaceOrStream
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }
}
