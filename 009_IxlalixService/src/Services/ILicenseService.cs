using System.Threading.Tasks;
using Ixlalix.License.Shared.Dto.Responses;

namespace Ixlalix.Service.Services;

/// <summary>
/// Gives access to the product's license information.
/// </summary>
public interface ILicenseService
{
    /// <summary>
    /// Get license details for current IXLALIX license
    /// </summary>
    Task<LicenseDetailsResponseDto?> GetLicense();
}
