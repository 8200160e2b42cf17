/*
 * Maps a full QRS user record through Newtonsoft. It combines the identity (userId within
 * userDirectory), audit dates, roles, custom properties and status flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.QrsModel;

public class QrsUserFull
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("createdDate")] public DateTime CreatedDate { get; set; }

    [JsonProperty("modifiedDate")] public DateTime ModifiedDate { get; set; }

    [JsonProperty("modifiedByUserName")] public string? ModifiedByUserName { get; set; }

    /// <summary>
    /// Each entry reuses CustomProperty, whose Definition names the property.
    /// </summary>
    [JsonProperty("customProperties")] public List<CustomProperty>? CustomProperties { get; set; }

    [JsonProperty("userId")] public string? UserId { get; set; }

    [JsonProperty("userDirectory")] public string? UserDirectory { get; set; }

    [JsonProperty("userDirectoryConnectorName")]
    public string? UserDirectoryConnectorName { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }

    [JsonProperty("roles")] public List<string>? Roles { get; set; }

    /// <summary>
    /// Attributes, Tags and Favorites hold untyped elements, so Newtonsoft produces JSON token
    /// objects rather than model instances.
    /// </summary>
    [JsonProperty("attributes")] public List<object>? Attributes { get; set; }

    /// <summary>
    /// These four flags default to false when their keys are absent, just as the DateTime members
    /// default to DateTime.MinValue.
    /// </summary>
    [JsonProperty("inactive")] public bool Inactive { get; set; }

    [JsonProperty("removedExternally")] public bool RemovedExternally { get; set; }

    [JsonProperty("blacklisted")] public bool Blacklisted { get; set; }

    [JsonProperty("deleteProhibited")] public bool DeleteProhibited { get; set; }

    [JsonProperty("tags")] public List<object>? Tags { get; set; }

    [JsonProperty("favorites")] public List<object>? Favorites { get; set; }

    [JsonProperty("privileges")] public object? Privileges { get; set; }

    [JsonProperty("schemaPath")] public string? SchemaPath { get; set; }
}
