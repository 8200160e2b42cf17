using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Data.Response;

/// <summary>
/// One page of an app's timeline; Total is the count of all items on the server.
/// </summary>
public record TimelineResponse : SoterreApiResponse
{
    [JsonPropertyName("items")]
    public List<Item> Items { get; init; } = new();

    [JsonPropertyName("total")]
    public int Total { get; init; }

    /// <summary>
    /// A timeline entry; nothing reads its fields yet, so it keeps none.
    /// </summary>
    public record Item;
}
