/*
 * Lets a local caller stop the running UI host by posting its process id to
 * `shutdown/stopui/{pid}`. The id must match the current process, which acts as a confirmation
 * that the caller targets this instance. The endpoint is hidden from API explorer output.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// API used to shutdown the UI
/// </summary>
[ApiController]
[Produces("application/json")]
[Route("shutdown")]
[ApiExplorerSettings(IgnoreApi = true)]
public class ShutdownController : Controller
{
    #region Fields

    private readonly ILogger<ShutdownController> _logger;
    private readonly IHostApplicationLifetime _hostApplicationLifetime;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public ShutdownController(ILogger<ShutdownController> logger, IHostApplicationLifetime hostApplicationLifetime)
    {
        _logger = logger;
        _hostApplicationLifetime = hostApplicationLifetime;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Shutdown the application.
    /// </summary>
    [HttpPost("stopui/{pid}")]
    [SwaggerResponse(statusCode: 200, description: "Message indicating shutdown result", Type = null)]
    [SwaggerOperation(Summary = "Shutdown the application.")]
    public ActionResult<string> ShutdownAction(int pid)
    {
        // Always answers 200; whether the host is stopping is told only by the returned text.
        return Ok(Shutdown(pid));
    }

    private string Shutdown(int processId)
    {
        // With a current process id of 4120, posting 4120 stops the host and posting 999 only
        // returns the refusal message.
        if (Process.GetCurrentProcess().Id == processId)
        {
            _logger.LogInformation("Stop signal is received!");

            // `StopApplication` only requests a graceful shutdown and returns, so this response
            // can still be written.
            _hostApplicationLifetime.StopApplication();

            return "Ixlalix.UI is stopping...";
        }

        return "Ixlalix.UI is not stopping as the process id is not equal to the id of Ixlalix.UI process id";
    }

    #endregion Methods
}
