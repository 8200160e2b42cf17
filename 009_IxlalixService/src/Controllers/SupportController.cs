/*
 * Builds a support package through the support service and sends it as a download from
 * api/v1/support/supportpackage. The returned CommandResponse carries a Result string and an Id.
 * On "Success" the Id is used as the file path; otherwise the Id is sent as the body of a 500.
 */
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Shared.Attributes;
using Ixlalix.Service.Services;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [Route("api/v1/support")]
    [ApiController]
    public class SupportController : ControllerBase
    {
        private readonly ILogger<SupportController> _logger;
        private readonly ISupportService _supportService;

        public SupportController(ILogger<SupportController> logger,
            ISupportService supportService)
        {
            this._logger = logger ?? throw new ArgumentException(nameof(logger));
            this._supportService = supportService ?? throw new ArgumentException(nameof(supportService));
        }

        [InternalApi]
        [HttpGet("supportpackage")]
        [SwaggerOperation(Summary = "Export requested support files")]
        [SwaggerResponse(200, "Archive downloaded.", typeof(FileResult))]
        public async Task<IActionResult> CreateSupportPackage()
        {
            // Task.Run moves the synchronous service call onto a thread-pool thread so the request
            // does not block a thread while awaiting the package.
            var response = await Task.Run(() => SupportPackage());
            // Exact, case-sensitive comparison: any other Result text, including "success", takes
            // the 500 path.
            if (response.Result == "Success")
            {
                // Stream the file instead of loading it into memory
                return PhysicalFile(response.Id, "application/octet-stream", Path.GetFileName(response.Id));
            }
            return new ObjectResult(response.Id) { StatusCode = 500 };
        }

        private Ixlalix.Service.Services.Communication.CommandResponse SupportPackage()
        {
            return _supportService.GetSupportPackage();
        }
    }
}
