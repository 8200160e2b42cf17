/*
 * Returns license details from the injected license service. The route template starts with a
 * slash, so the absolute /api/v1/licenses/getlicense replaces the controller's api/v1/license
 * prefix. Any exception is logged and turned into a 500 with fixed text. No Authorize attribute
 * appears on this controller.
 */
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.License.Shared.Dto.Responses;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [Route("api/v1/license")]
    [ApiController]
    public class LicenseController : ControllerBase
    {
        private readonly ILogger<LicenseController> _logger;
        private readonly ILicenseService _licenseService;

        public LicenseController(ILogger<LicenseController> logger, ILicenseService licenseService)
        {
            this._logger = logger ?? throw new ArgumentException(nameof(logger));
            this._licenseService = licenseService ?? throw new ArgumentException(nameof(licenseService));
        }

        [InternalApi]
        [HttpGet("/api/v1/licenses/getlicense")]
        [SwaggerOperation(Summary = "Get license details")]
        [SwaggerResponse(200, "OK")]
        public async Task<ActionResult<LicenseDetailsResponseDto>> GetLicense()
        {
            try
            {
                var result = await _licenseService.GetLicense();
                return Ok(result);
            }
            catch (Exception ex)
            {
                // The exception details go only to the log; the client sees just the fixed
                // message.
                _logger.LogError(ex, "Error");
                return StatusCode(500, "Internal server error");
            }
        }
    }
}
