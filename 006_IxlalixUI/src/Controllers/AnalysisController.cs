/*
 * Receives a completion notice for a collection at the absolute route `/analysis/ready`. The
 * leading slash bypasses the controller's `api/[controller]` prefix, and the route is open to
 * anonymous callers. The handler looks the collector up through IAnalysisService and starts
 * priming of analysis views only when that collector reports itself ready.
 */
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// REST API for dealing with analysis.
/// </summary>
[Route("api/[controller]")]
[ApiController]
public class AnalysisController : ControllerBase
{
    #region Fields

    private readonly ILogger<AnalysisController> _logger;
    private readonly IAnalysisService _analysisService;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public AnalysisController(ILogger<AnalysisController> logger, IAnalysisService analysisService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _analysisService = analysisService ?? throw new ArgumentNullException(nameof(analysisService));
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Prime the collection with analysis data when it's ready.
    /// </summary>
    [AllowAnonymous]
    [HttpPost("/analysis/ready")]
    [SwaggerOperation(Summary = "Preload views when collection comes ready")]
    [SwaggerResponse(StatusCodes.Status200OK, "OK")]
    public async Task<IActionResult> CollectionReady(CollectorCompleteResponseDto replyMessage)
    {
        // Only the id from the incoming message is used; readiness comes from the service's own
        // record, not from the caller.
        var collector = await _analysisService.GetCollector(replyMessage.CollectorId);

        // A missing collector (null) or one not yet ready skips priming without any error.
        if (collector?.IsReady == true)
        {
            _logger.LogDebug("Priming analysis for {id}", replyMessage.CollectorId);

            _analysisService.PrimeAnalysis(replyMessage.CollectorId);
        }

        // The caller gets 200 in every case, so the reply does not reveal whether priming was
        // started.
        return Ok();
    }

    #endregion Methods
}
