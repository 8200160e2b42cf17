using Ixlalix.Shared.Configuration;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// API used for dynamically changing log file's log level
/// </summary>
[ApiController]
[Produces("application/json")]
[Route("logui")]
public class LogController : Controller
{
    /// <summary>
    /// Constructor
    /// </summary>
    public LogController()
    {
    }

    /// <summary>
    /// Return current log settings.
    /// </summary>
    [HttpGet]
    [SwaggerResponse(statusCode: 200, description: "LogSettings object returned", Type = null)]
    [SwaggerOperation(Summary = "Return current log settings.")]
    public ActionResult<LogSettings> GetLogSettings()
    {
        // The level is read from the static LoggerHolder, so it is shared by every request.
        return new LogSettings { MinLogLevel = LoggerHolder.GetMinLogLevel() };
    }

    /// <summary>
    /// Set logging settings.
    /// </summary>
    /// <param name="settings"> new log settings to be applied </param>
    [HttpPut]
    [SwaggerResponse(statusCode: 200, description: "LogSettings object returned", Type = null)]
    [SwaggerOperation(Summary = "Set logging settings.")]
    public ActionResult<LogSettings> SetLogSettings([FromBody] LogSettings settings)
    {
        // This changes the process-wide level held by LoggerHolder, not a per-request setting.
        LoggerHolder.SetMinLogLevel(settings.MinLogLevel);

        // The level is read back after setting instead of echoing the request body.
        return new LogSettings { MinLogLevel = LoggerHolder.GetMinLogLevel() };
    }
}
