/*
 * Reuses the request fields for responses and hides three inherited properties, so the tier
 * travels as text and LicenseId may be null.
 */
namespace Ixlalix.License.Shared.Dto.Responses;

public class LicenseResponseDto : Requests.LicenseRequestDto
{
    public String? LicenseTier
    {
        get; set;
    }

    public string? LicenseId
    {
        get; set;
    } = string.Empty;

    public string LicenseKey
    {
        get; set;
    } = string.Empty;
}
