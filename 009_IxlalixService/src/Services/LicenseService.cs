/*
 * Loads the stored license through the license repository and maps it field by field into a
 * details response, turning the expiration date into text with a shared format.
 */
using Ixlalix.License.Persistence;
using Ixlalix.License.Shared.Dto.Responses;
using Ixlalix.License.Shared.Model.License;

namespace Ixlalix.Service.Services
{
	public class LicenseService : ILicenseService
	{
		public LicenseService()
		{
		}

		public async Task<LicenseDetailsResponseDto> GetLicense()
		{
			// The license is loaded again on each call, and this service holds no state of its
			// own.
			IxlalixLicense ixlalixLicense = LicenseRepository.LoadLicense();

			// LicenseVersion is read from the license type itself, not from the loaded instance.
			LicenseDetailsResponseDto result = new()
			{
				DisplayName = ixlalixLicense.DisplayName,
				Description = ixlalixLicense.Description,
				LicenseTier = ixlalixLicense.LicenseTier,
				HasDevJeannieLicense = ixlalixLicense.HasDevJeannieLicense,
				ExpirationDate = ixlalixLicense.Expiration.ToString(Ixlalix.Shared.Helper.Static.FORMAT_DATE_LICENSE),
				UserLimit = ixlalixLicense.UserLimit,
				IsLicensed = ixlalixLicense.IsLicensed,
				IsPOCLicense = ixlalixLicense.IsPOCLicense,
				IsExpired = ixlalixLicense.IsExpired,
				DaysSinceValidation = ixlalixLicense.DaysSinceValidation,
				Email = ixlalixLicense.Email,
				LicenseVersion = IxlalixLicense.LicenseVersion,
				Offline = ixlalixLicense.Offline,
				Status = ixlalixLicense.Status
			};

			return result;
		}
	}
}
