/*
 * Serves the /api/v1/apps endpoints by handing each request to one of two injected services.
 * ICollectorService supplies app lists, streams and bookmarks. IApplicationService handles
 * metadata, calculation, expression parsing, objects, master measures and dimensions, and reload
 * logs. Most actions URL-decode their route and query values before calling a service. Error
 * handling differs per action: some wrap the message in a response DTO and still answer 200, some
 * map ArgumentException to 404 and everything else to 500, patches answer 400, and the create and
 * bookmark actions let exceptions escape.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Qlik.Engine;
using Qlik.Sense.Client;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.QrsModel;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels;
using Swashbuckle.AspNetCore.Annotations;
using SysModel = Ixlalix.Shared.Model.Apps;

namespace Ixlalix.Service.Controllers;

/// <summary>
/// Every action inherits the "UseApiAuth" authorization policy and this route prefix, so a new
/// action needs no attributes of its own for either.
/// </summary>
[Route("/api/v1/apps")]
[Produces("application/json")]
[ApiController]
[Authorize(Policy = "UseApiAuth")]
public class AppsController : BaseController
{
    private readonly ICollectorService _collectorService;

    private readonly IApplicationService _applicationService;

    /// <summary>
    /// Log entries from this controller are written under the CollectorsController logger category.
    /// </summary>
    private readonly ILogger<CollectorsController> _logger;

    /// <summary>
    /// The cookie service is only forwarded to the base class; no action here uses it directly.
    /// </summary>
    public AppsController(ICollectorService collectorService, IApplicationService applicationService, ICookieService cookieService, ILogger<CollectorsController> logger) : base(cookieService)
    {
        _collectorService = collectorService;
        _applicationService = applicationService;
        _logger = logger;
    }

    /// <summary>
    /// Sends pages as they arrive, because ASP.NET Core writes an IAsyncEnumerable as a JSON array
    /// element by element. With three pages whose next-page tokens are "a", "b" and null, the
    /// client receives three elements.
    /// </summary>
    [HttpGet("streaminglist")]
    [SwaggerOperation(Summary = "List applications using streaming response")]
    [SwaggerResponse(200, "Streaming List of applications.")]
    [InternalApi]
    public async IAsyncEnumerable<GetApplistResponseDto> GetApplistStreaming(string connectionId = "", string stream = null)
    {
        string continueToken = null;

        for (; ; )
        {
            GetApplistResponseDto response = null;
            // C# forbids yield return inside a try block that has a catch clause, so the element
            // is built here and yielded after the try/catch.
            try
            {
                var appIdentifiersPage = await _collectorService.GetApplist(connectionId, continueToken, stream);
                var pageView = appIdentifiersPage.ToView();
                continueToken = pageView.NextPage;

                response = new GetApplistResponseDto(pageView);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                // Clearing the token makes the error element the last one in the array instead of
                // retrying the same page forever.
                continueToken = null;
                response = new GetApplistResponseDto(ex.Message, ex.GetType().Name);
            }

            yield return response;

            // A null or empty next-page token marks the last page.
            if (string.IsNullOrEmpty(continueToken))
                break;
        }
    }

    /// <summary>
    /// Failures become a 500 ProblemDetails response carrying the exception message.
    /// </summary>
    [HttpGet("streams")]
    [SwaggerOperation(Summary = "List of streams")]
    [SwaggerResponse(200, "IEnumerable<StreamCondensed>")]
    [InternalApi]
    public async Task<ActionResult<IEnumerable<StreamCondensed>>> GetStreams(string connectionId = "")
    {
        try
        {
            var streams = await _collectorService.GetStreams(connectionId);
            return Ok(streams);
        }
        catch (Exception ex)
        {
            return Problem(ex.Message, statusCode: 500);
        }
    }

    /// <summary>
    /// Loops over pages, feeding each page's NextPage into the next request, and merges every page
    /// into one list. The combined view sets no NextPage, so clients get the full list in one
    /// response.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "List applications")]
    [SwaggerResponse(200, "List of applications")]
    public async Task<ActionResult<GetApplistResponseDto>> GetApplist(string connectionId = "", string stream = null)
    {
        try
        {
            List<AppIdentifierViewModel> appIdentifiers = new();
            string text = null;
            do
            {
                AppIdentifierPageViewModel appIdentifierPageViewModel = (await _collectorService.GetApplist(connectionId, text, stream)).ToView();
                appIdentifiers.AddRange(appIdentifierPageViewModel.AppIdentifiers);
                text = appIdentifierPageViewModel.NextPage;
            }
            while (!string.IsNullOrEmpty(text));
            return Ok(new GetApplistResponseDto(new AppIdentifierPageViewModel
            {
                AppIdentifiers = appIdentifiers
            }));
        }
        catch (Exception ex)
        {
            // Adds the inner exception's message when one exists, so a wrapper message is not
            // shown alone. For example, "Request failed" with inner "Timeout" becomes "Request
            // failed Timeout".
            string errorMessage = ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : string.Empty);
            _logger.LogError(ex, errorMessage);
            GetApplistResponseDto value = new GetApplistResponseDto(errorMessage, ex.GetType().Name);
            // Errors still return 200, so callers must inspect the DTO's error fields rather than
            // the HTTP status.
            return Ok(value);
        }
    }

    /// <summary>
    /// Only appId is decoded here; connectionId is passed as received. With no try/catch, a service
    /// exception goes to the framework's exception handling instead of becoming a wrapped error.
    /// </summary>
    [HttpGet("{appId}/bookmarks")]
    [SwaggerOperation(Summary = "List bookmarks for an App")]
    [SwaggerResponse(200, "AppBookmarks returned wrapped in BaseResponse object.")]
    public async Task<ActionResult<BaseResponse<SysModel.AppBookmarks>>> GetBookmarks(string appId, string connectionId = "")
    {
        appId = System.Web.HttpUtility.UrlDecode(appId);
        SysModel.AppBookmarks appBookmark = await _collectorService.GetBookmarks(appId, connectionId);
        SysModel.AppBookmarks appBookmark2 = appBookmark;
        BaseResponse<SysModel.AppBookmarks> value = new BaseResponse<SysModel.AppBookmarks>(appBookmark2);
        return Ok(value);
    }

    [HttpGet("{appId}/metadata")]
    [SwaggerOperation(Summary = "Get App addtional metatdata")]
    [SwaggerResponse(200, "")]
    [InternalApi]
    public async Task<ActionResult<BaseResponse<SysModel.AppAdditionalMeta>>> GetAppMetadata(string appId, string connectionId = "")
    {
        try
        {
            return new BaseResponse<SysModel.AppAdditionalMeta>(await _applicationService.GetAppAdditionalMeta(System.Web.HttpUtility.UrlDecode(appId), connectionId));
        }
        catch (Exception ex)
        {
            BaseResponse<SysModel.AppAdditionalMeta> value = new BaseResponse<SysModel.AppAdditionalMeta>(ex.Message);
            return value;
        }
    }

    [HttpPost("{appId}/calculate")]
    [SwaggerOperation(Summary = "Calculate an object")]
    [SwaggerResponse(200, "CalcTimeView returned wrapped in BaseResponse object.")]
    [InternalApi]
    public async Task<ActionResult<BaseResponse<SysModel.CalculateResult>>> Calculate(string appId, [FromBody] CalculateRequestDto requestBody)
    {
        try
        {
            appId = System.Web.HttpUtility.UrlDecode(appId);
            SysModel.CalculateResult calculateResult = await _applicationService.Calculate(appId, requestBody.Dimensions, requestBody.Expressions, requestBody.Bookmark, requestBody.ConnectionId, requestBody.ContextSetExpression, 60);
            SysModel.CalculateResult calculateResult2 = calculateResult;
            BaseResponse<SysModel.CalculateResult> value = new BaseResponse<SysModel.CalculateResult>(calculateResult2);
            return value;
        }
        catch (Exception ex)
        {
            BaseResponse<SysModel.CalculateResult> value2 = new BaseResponse<SysModel.CalculateResult>(ex.Message);
            return value2;
        }
    }

    [HttpPost("parseexpression")]
    [SwaggerOperation(Summary = "Parse an expression for decode display")]
    [SwaggerResponse(200, "ExpressionNodeView returned wrapped in BaseResponse object.")]
    [InternalApi]
    public async Task<ActionResult<ParseExpressionResponseDto<ExpressionNodeViewModel>>> ParseExpression([FromBody] string expression)
    {
        try
        {
            ExpressionNode expressionNode = await _applicationService.ParseExpression(expression);
            ExpressionNode expressionNode2 = expressionNode;
            ExpressionNodeViewModel expressionNodeView = expressionNode2.ToView(null);
            return new ParseExpressionResponseDto<ExpressionNodeViewModel>(expressionNodeView);
        }
        catch (Exception ex)
        {
            ParseExpressionResponseDto<ExpressionNodeViewModel> value = new ParseExpressionResponseDto<ExpressionNodeViewModel>(ex.Message);
            return value;
        }
    }

    [HttpGet("{appId}/object/{objectId}")]
    [SwaggerOperation(Summary = "")]
    [SwaggerResponse(200, "")]
    [InternalApi]
    public async Task<ActionResult<BaseResponse<string>>> GetAppObject(string appId, string objectId, [FromQuery] string connectionId = null)
    {
        try
        {
            return Ok(new BaseResponse<string>
            {
                IsSuccessful = true,
                Data = await _applicationService.GetObjectProperties(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(objectId))
            });
        }
        catch (Exception ex)
        {
            BaseResponse<string> value = new BaseResponse<string>(ex.Message);
            return Ok(value);
        }
    }

    [HttpPatch("{appId}/object/{objectId}")]
    [SwaggerOperation(Summary = "Patch a visualization object")]
    [SwaggerResponse(200, "")]
    [InternalApi]
    public async Task<ActionResult> PatchAppObject(string appId, string objectId, [FromBody] NxPatch[] patches, [FromQuery] string connectionId = null)
    {
        try
        {
            await _applicationService.PatchObject(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(objectId), patches);
            return NoContent();
        }
        catch (Exception ex2)
        {
            Exception ex = ex2;
            return BadRequest(ex.Message);
        }
    }

    [HttpGet("{appId}/measure/{id}")]
    [SwaggerOperation(Summary = "Get a Master Measure")]
    [SwaggerResponse(200, "Qlik.Client.MeasureProperties")]
    [InternalApi]
    public async Task<ActionResult<MeasureProperties>> GetMeasure(string appId, string id, [FromQuery] string connectionId = null)
    {
        try
        {
            return Ok(await _applicationService.GetMeasureProperties(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(id)));
        }
        catch (ArgumentException ex)
        {
            return NotFound(ex.Message);
        }
        catch (Exception ex2)
        {
            return StatusCode(500, ex2.Message);
        }
    }

    [HttpPost("{appId}/measure")]
    [SwaggerOperation(Summary = "Create a Master Measure")]
    [SwaggerResponse(201, "MeasureId")]
    [InternalApi]
    public async Task<ActionResult> CreateMeasure(string appId, [FromBody] MeasureProperties properties, [FromQuery] string connectionId = null, [FromQuery] bool allowDuplicate = false)
    {
        string text = await _applicationService.CreateMeasure(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), properties, allowDuplicate);
        return StatusCode(201, new
        {
            MeasureId = text
        });
    }

    [HttpDelete("{appId}/measure/{id}")]
    [SwaggerOperation(Summary = "Delete a Master Measure")]
    [SwaggerResponse(204)]
    [InternalApi]
    public async Task<ActionResult<MeasureProperties>> DeleteMeasure(string appId, string id, [FromQuery] string connectionId = null)
    {
        try
        {
            await _applicationService.DeleteMeasure(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(id));
            return NoContent();
        }
        catch (ArgumentException ex)
        {
            return NotFound(ex.Message);
        }
        catch (Exception ex2)
        {
            return StatusCode(500, ex2.Message);
        }
    }

    [HttpPatch("{appId}/measure/{objectId}")]
    [SwaggerOperation(Summary = "Patch a Master Measure")]
    [SwaggerResponse(200, "")]
    [InternalApi]
    public async Task<ActionResult> PatchMeasure(string appId, string objectId, [FromBody] NxPatch[] patches, [FromQuery] string connectionId = null)
    {
        try
        {
            await _applicationService.PatchMeasure(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(objectId), patches);
            return NoContent();
        }
        catch (Exception ex2)
        {
            Exception ex = ex2;
            return BadRequest(ex.Message);
        }
    }

    [HttpGet("{appId}/dimension/{id}")]
    [SwaggerOperation(Summary = "Get a Master Dimension")]
    [SwaggerResponse(200, "Qlik.Client.DimensionProperties")]
    [InternalApi]
    public async Task<ActionResult<DimensionProperties>> GetDimension(string appId, string id, [FromQuery] string connectionId = null)
    {
        try
        {
            return Ok(await _applicationService.GetDimensionProperties(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(id)));
        }
        catch (ArgumentException ex)
        {
            return NotFound(ex.Message);
        }
        catch (Exception ex2)
        {
            return StatusCode(500, ex2.Message);
        }
    }

    [HttpPost("{appId}/dimension")]
    [SwaggerOperation(Summary = "Create a Master Dimension")]
    [SwaggerResponse(201, "DimensionId")]
    [InternalApi]
    public async Task<ActionResult> CreateDimension(string appId, [FromBody] DimensionProperties properties, [FromQuery] string connectionId = null, [FromQuery] bool allowDuplicate = false)
    {
        string text = await _applicationService.CreateDimension(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), properties, allowDuplicate);
        return StatusCode(201, new
        {
            DimensionId = text
        });
    }

    [HttpDelete("{appId}/dimension/{id}")]
    [SwaggerOperation(Summary = "Delete a Master Dimension")]
    [SwaggerResponse(204)]
    [InternalApi]
    public async Task<ActionResult<MeasureProperties>> DeleteDimension(string appId, string id, [FromQuery] string connectionId = null)
    {
        try
        {
            await _applicationService.DeleteDimension(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(id));
            return NoContent();
        }
        catch (ArgumentException ex)
        {
            return NotFound(ex.Message);
        }
        catch (Exception ex2)
        {
            return StatusCode(500, ex2.Message);
        }
    }

    [HttpPatch("{appId}/dimension/{objectId}")]
    [SwaggerOperation(Summary = "Patch a Master Dimension")]
    [SwaggerResponse(200, "")]
    [InternalApi]
    public async Task<ActionResult> PatchDimension(string appId, string objectId, [FromBody] NxPatch[] patches, [FromQuery] string connectionId = null)
    {
        try
        {
            await _applicationService.PatchDimension(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId), System.Web.HttpUtility.UrlDecode(objectId), patches);
            return NoContent();
        }
        catch (Exception ex2)
        {
            Exception ex = ex2;
            return BadRequest(ex.Message);
        }
    }

    [HttpGet("{appId}/reloads/logs")]
    [SwaggerOperation(Summary = "Get a list of reload logs for App")]
    [SwaggerResponse(200, "IEnumerable<ScriptLogMeta>")]
    [InternalApi]
    public async Task<ActionResult<IEnumerable<ScriptLogMeta>>> GetReloadLogs(string appId, [FromQuery] string connectionId = null)
    {
        try
        {
            IEnumerable<ScriptLogMeta> reloadLogs = await _applicationService.GetReloadLogs(System.Web.HttpUtility.UrlDecode(connectionId), System.Web.HttpUtility.UrlDecode(appId));
            // OrderByDescending is deferred, so the sort runs when the result is serialized, after
            // this try block has exited. Logs end up newest first by EndTime (for example 10:05
            // before 09:30), and the stable sort keeps equal EndTime entries in service order.
            return Ok(reloadLogs.OrderByDescending((ScriptLogMeta x) => x.EndTime));
        }
        catch (ArgumentException ex)
        {
            return NotFound(ex.Message);
        }
        catch (Exception ex2)
        {
            return StatusCode(500, ex2.Message);
        }
    }
}
