/*
 * Maps a Qlik SaaS user record through Newtonsoft JsonProperty names. The user carries role names,
 * assigned roles and groups, and a links object whose self entry holds an href. Every reference
 * member is nullable, so absent keys stay null.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.QlikSaasModel;

/// <summary>
/// Roles reach a user directly through AssignedRoles and also through each AssignedGroup's own
/// AssignedRoles list.
/// </summary>
public class AssignedGroup
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }

    [JsonProperty("assignedRoles")] public List<AssignedRole>? AssignedRoles { get; set; }
}

public class AssignedRole
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }

    [JsonProperty("type")] public string? Type { get; set; }

    [JsonProperty("level")] public string? Level { get; set; }
}

public class Links
{
    [JsonProperty("self")] public Self? Self { get; set; }
}

public class QlikSaasUser
{
    [JsonProperty("id")] public string? Id { get; set; }

    [JsonProperty("tenantId")] public string? TenantId { get; set; }

    [JsonProperty("status")] public string? Status { get; set; }

    [JsonProperty("subject")] public string? Subject { get; set; }

    [JsonProperty("name")] public string? Name { get; set; }

    [JsonProperty("email")] public string? Email { get; set; }

    [JsonProperty("picture")] public string? Picture { get; set; }

    [JsonProperty("preferredLocale")] public string? PreferredLocale { get; set; }

    [JsonProperty("preferredZoneinfo")] public string? PreferredZoneinfo { get; set; }

    [JsonProperty("roles")] public List<string>? Roles { get; set; }

    [JsonProperty("assignedRoles")] public List<AssignedRole>? AssignedRoles { get; set; }

    [JsonProperty("assignedGroups")] public List<AssignedGroup>? AssignedGroups { get; set; }

    [JsonProperty("groups")] public List<string>? Groups { get; set; }

    /// <summary>
    /// The four DateTime members are not nullable, so a missing key leaves DateTime.MinValue. The
    /// pairs createdAt/created and lastUpdatedAt/lastUpdated are mapped to separate members.
    /// </summary>
    [JsonProperty("createdAt")] public DateTime CreatedAt { get; set; }

    [JsonProperty("lastUpdatedAt")] public DateTime LastUpdatedAt { get; set; }

    [JsonProperty("created")] public DateTime Created { get; set; }

    [JsonProperty("lastUpdated")] public DateTime LastUpdated { get; set; }

    /// <summary>
    /// The href is reached through Links and then Self, and either of them may be null.
    /// </summary>
    [JsonProperty("links")] public Links? Links { get; set; }
}

public class Self
{
    [JsonProperty("href")] public string? Href { get; set; }
}
