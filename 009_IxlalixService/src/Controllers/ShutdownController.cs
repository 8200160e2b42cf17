/*
 * Lets a caller stop the running host by POSTing to shutdown/stop/{pid} with this process's id.
 * ShutdownApp compares the id with the current process and only on a match calls StopApplication.
 * StopApplication requests a graceful stop while the 200 reply still goes out. Any other id gets
 * 200 with "No shutdown".
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Shared.Attributes;
using Swashbuckle.AspNetCore.Annotations;
using System.Diagnostics;

namespace Ixlalix.Service.Controllers
{
    [ApiController]
    [Produces("application/json")]
    [Route("shutdown")]
    [Authorize(Policy = "UseApiAuth")]
    [InternalApi]
    public class ShutdownController : Controller
    {
        private readonly ILogger<ShutdownController> _logger;
        private readonly IHostApplicationLifetime _hostApplicationLifetime;

        public ShutdownController(ILogger<ShutdownController> logger, IHostApplicationLifetime hostApplicationLifetime)
        {
            _logger = logger;
            _hostApplicationLifetime = hostApplicationLifetime;
        }
        
        [InternalApi]
        [HttpPost("stop/{pid}")]
        [SwaggerOperation(Summary = "Shutdown the application.")]
        [SwaggerResponse(200, "Message indicating shutdown result")]
        public ActionResult<string> ShutdownAction(int pid)
        {
            return Ok(ShutdownApp(pid));
        }

        private string ShutdownApp(int pid)
        {
            // The pid acts as a confirmation that the caller targets this exact process. For
            // example, with current id 4120, stop/4120 stops the host and stop/4121 does nothing.
            if (Process.GetCurrentProcess().Id == pid)
            {
                _logger.LogInformation("Shutting down...");
                _hostApplicationLifetime.StopApplication();
                return "Stopping the service";
            }
            return "No shutdown";
        }
    }
}
