/*
 * Maps a QRS custom property assignment through Newtonsoft: a string value, audit fields, and a
 * nested Definition that names the property, its value type and its allowed choices.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.QrsModel;

public class CustomProperty
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("createdDate")] public DateTime CreatedDate { get; set; }

    [JsonProperty("modifiedDate")] public DateTime ModifiedDate { get; set; }

    [JsonProperty("modifiedByUserName")] public string? ModifiedByUserName { get; set; }

    [JsonProperty("value")] public string? Value { get; set; }

    /// <summary>
    /// Definition is null when the key is absent, and the property's name is reachable only through
    /// it.
    /// </summary>
    [JsonProperty("definition")] public Definition? Definition { get; set; }

    [JsonProperty("schemaPath")] public string? SchemaPath { get; set; }
}

public class Definition
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }

    [JsonProperty("valueType")] public string? ValueType { get; set; }

    [JsonProperty("choiceValues")] public List<string>? ChoiceValues { get; set; }

    /// <summary>
    /// Privileges is untyped, so Newtonsoft fills it with whatever JSON token arrives.
    /// </summary>
    [JsonProperty("privileges")] public object? Privileges { get; set; }
}
