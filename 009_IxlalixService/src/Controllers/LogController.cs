/*
 * Reads and changes the minimum log level through static LogService methods on the route log,
 * behind the UseApiAuth policy. The controller holds no state, and both actions build a fresh
 * LogSettings from GetMinLogLevel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Configuration;
using Ixlalix.Service.Service;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [ApiController]
    [Produces("application/json")]
    [Route("log")]
    [Authorize(Policy = "UseApiAuth")]
    [InternalApi]
    public class LogController : Controller
    {
        public LogController()
        {
        }
        
        [InternalApi]
        [HttpGet]
        [SwaggerOperation(Summary = "Return current log settings.")]
        [SwaggerResponse(200, "LogSettings object returned")]
        public ActionResult<LogSettings> GetLogSettings()
        {
            return new LogSettings{MinLogLevel = LogService.GetMinLogLevel()};
        }

        [InternalApi]
        [HttpPut]
        [SwaggerOperation(Summary = "Set logging settings.")]
        [SwaggerResponse(200, "LogSettings object returned")]
        public ActionResult<LogSettings> SetLogSettings([FromBody] LogSettings settings)
        {
            LogService.SetMinLogLevel(settings.MinLogLevel);
            // Reads the level back instead of echoing the posted value, so the response shows the
            // level LogService holds after the set call.
            return new LogSettings{MinLogLevel = LogService.GetMinLogLevel()};
        }
    }
}
