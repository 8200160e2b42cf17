/*
 * Holds an optional numeric failure code and error message, each null when absent from the JSON.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Data.Response;

public record SoterreApiResponse
{
    [JsonPropertyName("failureReasonCode")]
    public int? FailureReasonCode { get; init; }

    [JsonPropertyName("errorMessage")]
    public string? ErrorMessage { get; init; }
}
