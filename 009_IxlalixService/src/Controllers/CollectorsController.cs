/*
 * Serves the collector REST endpoints under api/v1/collectors: creating, listing, loading,
 * evicting, deleting, importing and exporting collections, plus analysis views, single meta
 * entities and HTML reports. Most actions that take a collector id first ask the collector service
 * whether the id exists. They then either delegate to that service or pass the collection's meta
 * model to the view or document service. The view endpoints share a ParseCollectorCheck helper
 * that returns 200 for a completed collection and 409 for an errored or unfinished one. The
 * fallback UnknownView endpoint lists valid view names, which are built by reflection over this
 * class's own GET routes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Ixlalix.Service.Services;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Audit;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using System.Reflection;
using System.Text.Json;
using TextClass = Ixlalix.Shared.Text.Texts;
using IOPath = System.IO.Path;

namespace Ixlalix.Service.Controllers;

/// <summary>
/// The Authorize policy applies to every action here except those marked AllowAnonymous (Ping,
/// ExportCollector, ExportViews and GetHtml). The route prefix is joined with each action's
/// template, so "{collectorId}/views/actions" is served at
/// api/v1/collectors/{collectorId}/views/actions.
/// </summary>
[ApiController]
[Produces("application/json")]
[Route("api/v1/collectors")]
[Authorize(Policy = "UseApiAuth")]
public class CollectorsController : BaseController
{
    /// <summary>
    /// Holds all collector state for this controller: existence checks, status flags, meta models
    /// and the create, load, evict, delete, import and export operations all go through it.
    /// </summary>
    private readonly ICollectorService _collectorService;
    /// <summary>
    /// Turns a completed collection's meta model into view data, single meta entities and flag
    /// details, and writes the csv view archive for ExportViews.
    /// </summary>
    private readonly IViewService _viewService;
    /// <summary>
    /// Used only by Import, to record the exception behind a 400 response.
    /// </summary>
    private readonly ILogger<CollectorsController> _logger;
    /// <summary>
    /// Renders the HTML report for GetHtml from a meta model and a template name.
    /// </summary>
    private readonly IDocumentService _documentService;
    /// <summary>
    /// Wraps DeleteCollector, which runs the deletion as a callback inside the audit logging call.
    /// </summary>
    private readonly IAuditLoggerService _auditLoggerService;
    /// <summary>
    /// Cleans the generated download file name in GetHtml before it becomes both the temp-file name
    /// and the name sent to the client.
    /// </summary>
    private readonly IDataSanitationService _dataSanitationService;

    /// <summary>
    /// The cookie service is forwarded to BaseController through base(cookieService), so the base
    /// constructor runs before any of the checks in this body.
    /// </summary>
    public CollectorsController(
        ICollectorService collectorService,
        IViewService viewService,
        ILogger<CollectorsController> logger,
        ICookieService cookieService,
        IDocumentService documentService,
        IAuditLoggerService auditLoggerService,
        IDataSanitationService dataSanitationService) : base(cookieService)
    {
        _collectorService = collectorService;
        _viewService = viewService;
        _logger = logger;
        // _cookieService is not declared in this class, so it belongs to BaseController; this
        // assignment stores the same instance the base constructor already received, and a null
        // value throws ArgumentException here.
        _cookieService = cookieService ?? throw new ArgumentException(
            string.Format("Name is null or empty, parameter = _cookieService"));
        // The document, audit and sanitation services throw ArgumentException at construction, so
        // a missing registration surfaces when the controller is created rather than at the first
        // request that needs the service.
        _documentService = documentService ?? throw new ArgumentException(string.Format("Service is null, parameter = _documentService"));
        _auditLoggerService = auditLoggerService ?? throw new ArgumentException(string.Format("AuditLoggerService is null, parameter = _auditLoggerService"));
        _dataSanitationService = dataSanitationService ?? throw new ArgumentException(string.Format("DataSanitationService is null, parameter = _dataSanitationService"));
    }

    /// <summary>
    /// Return current valid view names.
    /// </summary>
    private static readonly Lazy<IReadOnlyList<string>> ValidViewNames = new(() =>
        typeof(CollectorsController)
            .GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            .SelectMany(m => m.GetCustomAttributes<Microsoft.AspNetCore.Mvc.HttpGetAttribute>())
            .Select(a => a.Template ?? string.Empty)
            .Where(t => t.StartsWith("{collectorId}/views/", StringComparison.Ordinal))
            .Select(t => t[20..])
            .Where(t => t.Length > 0 && !t.Contains('/') && !t.Contains('{'))
            .OrderBy(t => t, StringComparer.Ordinal)
            .ToList());

    /// <summary>
    /// Returns status of IXLALIX service.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("ping")]
    [SwaggerOperation(Summary = "Returns status of IXLALIX service.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Ok message")]
    public ActionResult<ServiceStatusData> Ping()
    {
        // Anonymous liveness probe: it returns a fixed text without touching any service, so it
        // answers even when no collections exist.
        return new ServiceStatusData(TextClass.ServiceRunningMessage);
    }

    /// <summary>
    /// Returns overview data about Collections.
    /// </summary>
    [HttpGet("status")]
    [SwaggerOperation(Summary = "Returns overview data about Collections.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Ok message")]
    public ActionResult<CollectionsStatusData> Status()
    {
        // The status object from the collector service is returned as is; ActionResult<T> wraps it
        // as a 200 response.
        return _collectorService.GetCollectionsStatus();
    }

    /// <summary>
    /// Create new Collector.
    /// </summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Create new Collector.")]
    [SwaggerResponse(StatusCodes.Status201Created, "The Collector has been created and started.", typeof(CollectorViewModel))]
    public async Task<CreatedResult> PostCreateCollector([FromBody][SwaggerParameter("AppId", Required = true)] CreateCollectorRequestDto collectorRequest)
    {
        // CreateCollector is synchronous, so Task.Run moves it onto a thread-pool thread and frees
        // the request thread while it runs; the app id, options, connection id, reply endpoint and
        // request source are passed through unchanged.
        var createdCollector = await Task.Run(() => { return _collectorService.CreateCollector(collectorRequest.AppId, collectorRequest.CollectorOptions, collectorRequest.ConnectionId, collectorRequest.ReplyEndpoint, collectorRequest.RequestSource); });
        // Builds the Location value from the current route. With the POST served at
        // /api/v1/collectors and a new Id of "abc", the relative URI becomes
        // /api/v1/collectors/abc, which matches the GetCollector route.
        var newUri = new Uri(Url.RouteUrl(RouteData.Values) + "/" + createdCollector.Id, UriKind.Relative);
        // The body is the created collector mapped to its view model, sent with status 201.
        return new CreatedResult(newUri, createdCollector.ToView());
    }

    /// <summary>
    /// Return list of Collectors.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Return list of Collectors.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Array of Collecters")]
    public ActionResult<ViewResponseDto<IEnumerable<CollectorViewModel>>> GetCollectorList()
    {
        // The collector list is wrapped in the ViewResponseDto envelope, so clients read it from
        // there rather than as a bare array.
        return Ok(new ViewResponseDto<IEnumerable<CollectorViewModel>>(_collectorService.Collectors()));
    }

    /// <summary>
    /// Return Collector with id collectorId.
    /// </summary>
    [HttpGet("{collectorId}")]
    [SwaggerOperation(Summary = "Return Collector with id collectorId.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Collector")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    public ActionResult<CollectorViewModel> GetCollector(string collectorId)
    {
        // A null result is taken to mean the id is unknown; the 404 body echoes the requested id.
        var c = _collectorService.Collector(collectorId);
        if (c == null) return NotFound(collectorId);
        return Ok(c);
    }

    /// <summary>
    /// Load a collection from repository
    /// </summary>
    [HttpPost("{collectorId}/load")]
    [SwaggerOperation(Summary = "Load a collection from repository")]
    [SwaggerResponse(StatusCodes.Status200OK, "The collector has been loaded and analysis started.")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "The collector is already loaded.")]
    [AllowEmptyJsonBody]
    public async Task<IActionResult> LoadCollector(string collectorId, [FromBody] LoadCollectorRequestDto? loadRequest = null)
    {
        // A missing or empty body binds to null, so a default request object is substituted and
        // ReplyEndpoint can be read below without a null check.
        loadRequest ??= new LoadCollectorRequestDto();
        // HasId is checked first so that Collector(collectorId) is only dereferenced for ids the
        // service knows.
        if (_collectorService.HasId(collectorId))
        {
            // An already loaded collector yields 409, and the load is not repeated.
            if (_collectorService.Collector(collectorId).IsLoaded)
            {
                return Conflict(TextClass.CollectionAlreadyLoaded);
            }
            // The load runs on a thread-pool thread; its return value is discarded, and the client
            // receives the Ok text once it finishes.
            await Task.Run(() => { return _collectorService.LoadCollector(collectorId, loadRequest.ReplyEndpoint); });
            return Ok(TextClass.Ok);
        }
        return NotFound(collectorId);
    }

    /// <summary>
    /// Permanently remove a Collection from memory and repository.
    /// </summary>
    /// <param name="collectorId">Collector id</param>
    [HttpDelete("{collectorId}")]
    [SwaggerOperation(Summary = "Permanently remove a Collection from memory and repository.")]
    [SwaggerResponse(StatusCodes.Status200OK, "AppInfoViewModel  object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    public async Task<ActionResult<CommandResponse>> DeleteCollector(string collectorId)
    {
        // The lookup provides the 404 path and also supplies the collector object that the audit
        // entry describes.
        var c = _collectorService.Collector(collectorId);
        if (c == null) return NotFound(collectorId);

        // Receives the value returned by DeleteCollector. It is assigned only inside the callback
        // handed to the audit logger, which is why it starts as null.
        object? deleteResult = null;
        // The deletion is passed as an action together with the entity type name "Collector", the
        // collector object and a "Success" outcome text, so the audit service decides when the
        // delete runs relative to writing the audit event.
        await _auditLoggerService.LogDeletionAuditEventAsync("Collector", c, () => { deleteResult = _collectorService.DeleteCollector(collectorId); }, "Success", string.Empty);
        // The null-forgiving operator only silences the compiler's nullable warning; the body is
        // whatever value the callback stored.
        return Ok(deleteResult!);
    }

    /// <summary>
    /// Remove a Collection from memory and cancel any active collection or analysis task. The repository is unchanged.
    /// </summary>
    [HttpDelete("{collectorId}/evict")]
    [SwaggerOperation(Summary = "Remove a Collection from memory and cancel any active collection or analysis task. The repository is unchanged.")]
    public async Task<IActionResult> EvictCollector(string collectorId)
    {
        // Unlike LoadCollector, this endpoint hands the id straight to EvictCollector on a
        // thread-pool thread and returns its result with 200. ConfigureAwait(false) lets the
        // continuation resume on any thread.
        var result = await Task.Run(() => _collectorService.EvictCollector(collectorId)).ConfigureAwait(false);
        return Ok(result);
    }

    /// <summary>
    /// Export a collection
    /// </summary>
    [AllowAnonymous]
    [HttpGet("{collectorId}/export")]
    [SwaggerOperation(Summary = "Export a collection")]
    [SwaggerResponse(StatusCodes.Status200OK, "Collection downloaded.", typeof(FileResult))]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collection not found.")]
    public async Task<IActionResult> ExportCollector(string collectorId)
    {
        // This endpoint runs without the UseApiAuth policy because of AllowAnonymous; an unknown
        // id gives a 404 with the id appended to the not-found text.
        if (_collectorService.HasId(collectorId) == false)
        {
            return NotFound(TextClass.CollectionWithIdNotFound + collectorId + ".");
        }
        // The export runs on a thread-pool thread. On success the response's Id carries the path
        // of the zip file; on failure it carries the error text.
        CommandResponse result = await Task.Run(() => _collectorService.ExportCollection(collectorId));
        // Success here requires an exact match with the Ok text, whereas Import accepts any result
        // that starts with it.
        if (result.Result == TextClass.Ok)
        {
            // PhysicalFile streams the file from disk and needs an absolute path; the download
            // name offered to the client is the file-name part of that path.
            return PhysicalFile(result.Id, "application/zip", IOPath.GetFileName(result.Id));
        }
        // Any other result becomes a 500 whose body is the text held in Id.
        return StatusCode(StatusCodes.Status500InternalServerError, result.Id);
    }

    /// <summary>
    /// Import a collection
    /// </summary>
    [HttpPost("import")]
    [SwaggerOperation(Summary = "Import a collection")]
    [SwaggerResponse(StatusCodes.Status200OK, "CollectorId returned", Type = typeof(string))]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Error in request", Type = typeof(string))]
    public ActionResult<string> Import([FromBody] string base64String)
    {
        // The body is a JSON string holding Base64 text. Convert.FromBase64String throws
        // FormatException on invalid Base64, and that failure, like any failure while opening or
        // importing the archive, ends as a 400 in the catch below.
        try
        {
            // Decode Base64 string into zip
            byte[] data = Convert.FromBase64String(base64String);
            // The decoded bytes are wrapped in an in-memory stream so the zip can be read without
            // touching the file system.
            var stream = new MemoryStream(data);
            // Read mode parses the zip's central directory at construction, so bytes that are not
            // a zip archive throw InvalidDataException here and go to the catch.
            var archive = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Read);
            // now import it
            CommandResponse result = _collectorService.ImportCollection(archive);
            // A result that starts with the Ok text counts as success and the whole text goes back
            // with 200; any other text is sent as a 400 body.
            return result.Result.StartsWith(TextClass.Ok)
                ? Ok(result.Result) : BadRequest(result.Result);
        }
        catch (Exception ex)
        {
            // The exception message serves as the log message and is also appended to the 400 text
            // returned to the caller.
            _logger.LogError(ex, ex.Message);
            return BadRequest(TextClass.BadRequestMessage + ex.Message);
        }
    }

    /// <summary>
    /// Export views as csv archive
    /// </summary>
    [HttpGet("{collectorId}/exportviews")]
    [AllowAnonymous]
    [SwaggerOperation(Summary = "Export views as csv archive")]
    [SwaggerResponse(StatusCodes.Status200OK, "Views downloaded.", Type = typeof(FileResult))]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collection not found.")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready or in error")]
    public async Task<IActionResult> ExportViews(string collectorId)
    {
        // Like ExportCollector, this endpoint is anonymous. The checks run in the order existence,
        // completed, then error, so a collection that is neither completed nor errored gets the
        // not-ready 409.
        if (_collectorService.HasId(collectorId) == false)
        {
            return NotFound(TextClass.CollectionWithIdNotFound + collectorId + ".");
        }
        if (_collectorService.Collector(collectorId).IsCompleted)
        {
            // Only completed collections are exported; the view service writes the csv archive and
            // returns its path in Id, which is served directly as a zip.
            CommandResponse result = await Task.Run(() => _viewService.ExportViews(collectorId));
            return PhysicalFile(result.Id, "application/zip", IOPath.GetFileName(result.Id));
        }
        if (_collectorService.Collector(collectorId).IsError)
        {
            // Both 409 bodies use the ViewResponseDto envelope, so clients parse them the same way
            // as the view endpoints' errors.
            return Conflict(new ViewResponseDto<object>(TextClass.CollectionIsError));
        }
        return Conflict(new ViewResponseDto<object>(TextClass.CollectionNotReady));
    }

    /// <summary>
    /// Returns Analysis transformed to HTML using template
    /// </summary>
    [AllowAnonymous]
    [HttpGet("{collectorId}/html")]
    [SwaggerOperation(Summary = "Returns Analysis transformed to HTML using template")]
    [SwaggerResponse(StatusCodes.Status200OK, "Html report returned")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public async Task<IActionResult> GetHtml(string collectorId, [FromQuery] string template = "default", [FromQuery] bool download = false)
    {
        // Responses here are HTML, so even the 404 is built as a text/html ContentResult instead
        // of a JSON envelope.
        if (_collectorService.HasId(collectorId) == false)
        {
            // The collector id comes from the URL and is echoed into an HTML page, so it is
            // HTML-encoded first; an id of <b> is written as &lt;b&gt;.
            return new ContentResult() { ContentType = "text/html", StatusCode = 404, Content = "Collection wtih id '" + System.Net.WebUtility.HtmlEncode(collectorId) + "' does not exist." };
        }
        // The last reference is updated as soon as the id is known to exist, before the readiness
        // checks, so requests for unfinished collections still update it.
        _collectorService.SetLastReference(collectorId);

        // When the query omits them, template defaults to "default" and download to false.
        if (_collectorService.Collector(collectorId).IsCompleted)
        {
            // The report is rendered from the collection's meta model with the named template, and
            // the same HTML feeds both the inline branch and the download branch.
            var html = await _documentService.GetHtml(_collectorService.GetMetaModel(collectorId), template);
            if (download)
            {
                var c = _collectorService.Collector(collectorId);
                // The name follows the pattern Analysis_<AppName>_<analysis start as
                // yyyyMMdd_HHmmss>.html. AppName comes straight from the collector and may contain
                // characters unfit for a file name, which is why the name is sanitized next.
                var fileName = $"Analysis_{c.AppName}_{c.AnalysisStart.ToString("yyyyMMdd_HHmmss")}.html";

                // Sanitize the filename to prevent any potential security issues
                fileName = _dataSanitationService.SanitizeFileName(fileName);

                // Create a temporary file path to avoid potential injection of invalid characters
                var tempFilePath = Path.Combine(Path.GetTempPath(), fileName);
                // The report is written to the system temp folder under the sanitized name. Two
                // downloads of the same analysis map to the same file, and the later write
                // replaces the earlier one.
                await System.IO.File.WriteAllTextAsync(tempFilePath, html);

                // Return the file with the sanitized filename
                return PhysicalFile(tempFilePath, "text/html", fileName);
            }
            else
            {
                // Without download, the HTML is returned inline with status 200.
                return new ContentResult() { ContentType = "text/html", StatusCode = 200, Content = html };
            }
        }
        if (_collectorService.Collector(collectorId).IsError)
        {
            // Error and not-ready both answer 409 as HTML text; error takes precedence because it
            // is checked first.
            return new ContentResult() { ContentType = "text/html", StatusCode = 409, Content = TextClass.CollectionIsError };
        }
        return new ContentResult() { ContentType = "text/html", StatusCode = 409, Content = TextClass.CollectionNotReady };
    }

    /// <summary>
    /// Private method
    /// Return the requested view or the appropriate error response.
    /// </summary>
    private ActionResult ParseCollectorCheck(string collectorId, ViewType viewType)
    {
        // The views endpoints share this helper. Its non-generic ActionResult is accepted by each
        // caller's ActionResult<T> return type through an implicit conversion, so one helper
        // serves views of different model types.
        if (_collectorService.HasId(collectorId) == false)
        {
            // An unknown id gives a 404 with the message wrapped in ViewResponseDto. Unlike
            // GetHtml, the id is not HTML-encoded, because this body is JSON.
            return NotFound(new ViewResponseDto<object>("Collection wtih id '" + collectorId + "' does not exist."));
        }
        // As in GetHtml, the last reference is updated for any existing collection, whatever its
        // state.
        _collectorService.SetLastReference(collectorId);

        // The meta model is fetched only for a completed collection, and the view service chooses
        // the view from viewType; the result goes back in the ViewResponseDto envelope with 200.
        if (_collectorService.Collector(collectorId).IsCompleted)
        {
            return Ok(new ViewResponseDto<object>(_viewService.GetView(_collectorService.GetMetaModel(collectorId), viewType)));
        }
        // Error is checked before not-ready, so an errored collection reports CollectionIsError
        // rather than CollectionNotReady.
        if (_collectorService.Collector(collectorId).IsError)
        {
            return Conflict(new ViewResponseDto<object>(TextClass.CollectionIsError));
        }
        return Conflict(new ViewResponseDto<object>(TextClass.CollectionNotReady));
    }

    /// <summary>
    /// Create expanded selection list.
    /// </summary>
    [HttpPost("{collectorId}/select")]
    [SwaggerOperation(Summary = "Create expanded selection list.")]
    [SwaggerResponse(StatusCodes.Status201Created, "Selection list returned.", typeof(IEnumerable<Ixlalix.Shared.Model.Base.MetaId>))]
    [InternalApi]
    public ActionResult<IEnumerable<MetaIdViewModel>> ExpandSelection(string collectorId, [FromBody] SelectionsRequestDto requestData)
    {
        // The collector id, meta ids and siblings flag go straight to the collector service; the
        // expanded list is returned as 201 with an empty Location value.
        return Created(string.Empty, _collectorService.ExpandSelection(collectorId, requestData.MetaIds, requestData.Siblings));
    }

    /// <summary>
    /// Private method returning the meta information for the metaId, optionally serialized as JSON.
    /// </summary>
    private ActionResult<ViewResponseDto<object>> ParseCollectorCheck(string collectorId, int metaId, bool json)
    {
        // GetSingleEntity2 uses this overload. It checks only that the collection exists and that
        // metaId is found in its meta model; it applies no completed or error test.
        if (_collectorService.HasId(collectorId) == false)
        {
            return NotFound(new ViewResponseDto<object>("Collection wtih id '" + collectorId + "' does not exist."));
        }

        // A null from GetMeta is treated as an unknown metaId and answered with 404 below.
        var data = _viewService.GetMeta(_collectorService.GetMetaModel(collectorId), metaId);
        if (data == null)
        {
            // The message appends metaId and then "' does not exist." to the not-found text; for
            // metaId 42 the message ends with 42' does not exist.
            return NotFound(new ViewResponseDto<object>(TextClass.CollectionMetaIdNotFound + metaId.ToString() + "' does not exist."));
        }

        if (json)
        {
            // IgnoreCycles writes null where an object would repeat within its own reference
            // chain, so back-references in the meta graph do not throw.
            // AllowNamedFloatingPointLiterals writes double.NaN as "NaN" instead of throwing.
            // WriteIndented produces line-broken, readable text.
            JsonSerializerOptions options = new()
            {
                WriteIndented = true,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.IgnoreCycles,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
            };
            // data is replaced by the JSON text, so with json=true the envelope carries a string
            // containing JSON rather than a nested object, and the client must parse it a second
            // time.
            data = JsonSerializer.Serialize(data, options);
        }

        // With json=false the object itself goes into the envelope and is serialized with the
        // framework's JSON settings.
        return Ok(new ViewResponseDto<Object>(data));
    }

    /// <summary>
    /// Private method returning the view data based on the flagId.
    /// Returns 404 with details if the collector is not found.
    /// </summary>
    private ActionResult ParseCollectorCheck(string collectorId, int flagId)
    {
        // C# picks this overload when the second argument is an int, because ViewType is an enum
        // and an int does not convert to it implicitly. Unlike the other overloads, its 404 body
        // is a list of ErrorResponse carrying the code CollectorNotFound, the id and a message.
        if (_collectorService.HasId(collectorId) == false)
        {
            return NotFound(new List<ErrorResponse>()
            {
                new ErrorResponse("CollectorNotFound", collectorId.ToString(), TextClass.CollectionWithIdNotFound + collectorId + ".")
            });
        }

        // No completed or error test runs here; flag details are read from the meta model of any
        // existing collection and returned with 200.
        return Ok(_viewService.GetFlagDetails(_collectorService.GetMetaModel(collectorId), flagId));
    }

    /// <summary>
    /// Returns the Actions for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/actions")]
    [SwaggerOperation(Summary = "Returns the Actions for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of ActionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<ActionViewModel>>> GetActions(string collectorId)
    {
        // Each views endpoint passes its ViewType to ParseCollectorCheck, which handles 404, 409
        // and the envelope. Adding a view therefore takes a ViewType value and a literal route
        // under views/, and the reflection behind UnknownView then adds its name automatically.
        return ParseCollectorCheck(collectorId, ViewType.Actions);
    }

    /// <summary>
    /// Returns the Qlik App details for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/appinfo")]
    [SwaggerOperation(Summary = "Returns the Qlik App details for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "AppInfoViewModel  object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<AppInfoViewModel>>> GetAppinfo(string collectorId)
    {
        // The declared element type serves only as documentation, because the helper returns the
        // view service's object inside ViewResponseDto<object>.
        return ParseCollectorCheck(collectorId, ViewType.AppInfo);
    }

    /// <summary>
    /// Returns the Load Script for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/script")]
    [SwaggerOperation(Summary = "Returns the Load Script for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "ScriptViewModel object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<ScriptViewModel>>> GetScript(string collectorId)
    {
        // Follows the same status rules as every caller of ParseCollectorCheck(collectorId,
        // ViewType).
        return ParseCollectorCheck(collectorId, ViewType.Script);
    }

    /// <summary>
    /// Returns the Script Reload Log for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/scriptlog")]
    [SwaggerOperation(Summary = "Returns the Script Reload Log for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "ScriptLogViewModel object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<ScriptLogViewModel>>> GetScriptLog(string collectorId)
    {
        // The route segment is scriptlog, but the ViewType passed is Log.
        return ParseCollectorCheck(collectorId, ViewType.Log);
    }

    /// <summary>
    /// Returns the Bookmarks for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/bookmarks")]
    [SwaggerOperation(Summary = "Returns the Bookmarks for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of BookmarkViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found.")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready.")]
    public ActionResult<ViewResponseDto<IEnumerable<BookmarkViewModel>>> GetBookmarks(string collectorId)
    {
        // The readiness and error states for this view come from the collector flags checked in
        // the helper.
        return ParseCollectorCheck(collectorId, ViewType.Bookmarks);
    }

    /// <summary>
    /// Returns the Calculation Times for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/calctimes")]
    [SwaggerOperation(Summary = "Returns the Calculation Times for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of CalcTimeViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<CalcTimeViewModel>>> GetCalcTimes(string collectorId)
    {
        // Calculation times, like the other views, are only produced once the collector reports
        // IsCompleted.
        return ParseCollectorCheck(collectorId, ViewType.CalcTimes);
    }

    /// <summary>
    /// Returns the Dimensions for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/dimensions")]
    [SwaggerOperation(Summary = "Returns the Dimensions for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of DimensionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found.")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready.")]
    public ActionResult<ViewResponseDto<IEnumerable<DimensionViewModel>>> GetDimensions(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Dimensions);
    }

    /// <summary>
    /// Returns the Expressions for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/expressions")]
    [SwaggerOperation(Summary = "Returns the Expressions for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of ExpressionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<ExpressionViewModel>>> GetExpressions(string collectorId)
    {
        // Expressions view; its 404 body uses the ViewResponseDto envelope, not the ErrorResponse
        // list used by flag details.
        return ParseCollectorCheck(collectorId, ViewType.Expressions);
    }

    /// <summary>
    /// Returns the Visualizations Extensions for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/extensions")]
    [SwaggerOperation(Summary = "Returns the Visualizations Extensions for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of ExtensionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<ExtensionViewModel>>> GetExtensions(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Extensions);
    }

    /// <summary>
    /// Returns the Collection Errors for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/errors")]
    [SwaggerOperation(Summary = "Returns the Collection Errors for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of CollectorErrorViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<CollectorErrorViewModel>>> GetErrors(string collectorId)
    {
        // Returns the collection's error view only once the collection is completed; while IsError
        // is set, the helper answers 409 instead.
        return ParseCollectorCheck(collectorId, ViewType.Errors);
    }

    /// <summary>
    /// Returns the data model Fields for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/fields")]
    [SwaggerOperation(Summary = "Returns the data model Fields for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of FieldViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<FieldViewModel>>> GetFields(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Fields);
    }

    /// <summary>
    /// Returns the Analysis Flags for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/flags")]
    [SwaggerOperation(Summary = "Returns the Analysis Flags for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of AnalysisFlagViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<AnalysisFlagViewModel>>> GetFlags(string collectorId)
    {
        // Returns the flag list; the details for one flag come from the flagdetails route below.
        return ParseCollectorCheck(collectorId, ViewType.Flags);
    }

    /// <summary>
    /// Returns the Flag Details for the specified flagId.
    /// </summary>
    [HttpGet("{collectorId}/views/flagdetails/{flagId}")]
    [SwaggerOperation(Summary = "Returns the Flag Details for the specified flagId.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of MetaPropertyViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<IEnumerable<MetaPropertyViewModel>> GetFlagDetails(string collectorId, int flagId)
    {
        // flagId is an int taken from the segment after flagdetails/, so this call resolves to the
        // flag-details overload rather than the ViewType one; a non-numeric flagId fails model
        // binding, and [ApiController] answers 400.
        return ParseCollectorCheck(collectorId, flagId);
    }

    /// <summary>
    /// Returns the Functions for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/functions")]
    [SwaggerOperation(Summary = "Returns the Functions for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of FunctionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<FunctionViewModel>>> GetFunctions(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Functions);
    }

    /// <summary>
    /// Returns the Keys for the specified collection.
    /// </summary>
    [HttpGet("{collectorId}/views/keys")]
    [SwaggerOperation(Summary = "Returns the Keys for the specified collection.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of TableFieldView objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<ViewResponseDto<IEnumerable<TableFieldView>>> GetKeys(string collectorId)
    {
        // Keys and TableFields declare the same TableFieldView element type but request different
        // ViewType values from the view service.
        return ParseCollectorCheck(collectorId, ViewType.Keys);
    }

    /// <summary>
    /// Returns the analysis KPIs from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/kpi")]
    [SwaggerOperation(Summary = "Returns the analysis KPIs from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "KpiViewModel object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<ViewResponseDto<IEnumerable<KpiViewModel>>> GetPractice(string collectorId)
    {
        // The method is named GetPractice, but the route is kpi and the ViewType is KPI; clients
        // call the route, and the route is what appears in the valid view names.
        return ParseCollectorCheck(collectorId, ViewType.KPI);
    }

    /// <summary>
    /// Returns the Lineage from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/lineage")]
    [SwaggerOperation(Summary = "Returns the Lineage from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of LineageCollectionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<LineageCollectionViewModel>>> GetLineage(string collectorId)
    {
        // The lineage view goes through the same completed, error and not-ready checks as the
        // other views.
        return ParseCollectorCheck(collectorId, ViewType.Lineage);
    }

    /// <summary>
    /// Returns a single meta entity.
    /// </summary>
    [HttpGet("{collectorId}/meta/{metaId}")]
    [SwaggerOperation(Summary = "Returns a single meta entity.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Object representation.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id or metaId was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<object>> GetSingleEntity2(string collectorId, int metaId, [FromQuery] bool json = false)
    {
        // json is read from the query string, as in ?json=true; a non-numeric metaId fails model
        // binding, and [ApiController] answers 400 before this method runs.
        return ParseCollectorCheck(collectorId, metaId, json);
    }

    /// <summary>
    /// Returns the Memory object from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/memory")]
    [SwaggerOperation(Summary = "Returns the Memory object from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "MemoryViewModel object")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<ViewResponseDto<IEnumerable<MemoryViewModel>>> GetMemory(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Memory);
    }

    /// <summary>
    /// Returns the Metacounts object from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/metacounts")]
    [SwaggerOperation(Summary = "Returns the Metacounts object from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of MetaCountView objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<ViewResponseDto<IEnumerable<MetaCountView>>> GetMetaCounts(string collectorId)
    {
        // The meta counts view is produced only from a completed collection's meta model.
        return ParseCollectorCheck(collectorId, ViewType.MetaCounts);
    }

    /// <summary>
    /// Returns the Sheets from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/sheets")]
    [SwaggerOperation(Summary = "Returns the Sheets from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of SheetViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<SheetViewModel>>> GetSheets(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Sheets);
    }

    /// <summary>
    /// Returns the Sheet Expressions from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/sheetexpressions")]
    [SwaggerOperation(Summary = "Returns the Sheet Expressions from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of SheetExpressionViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<SheetExpressionViewModel>>> GetSheetExpressions(string collectorId)
    {
        // The sheetexpressions route is separate from sheets and sheetobjects, and each route maps
        // to its own ViewType.
        return ParseCollectorCheck(collectorId, ViewType.SheetExpressions);
    }

    /// <summary>
    /// Returns the Sheet to Objects view from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/sheetobjects")]
    [SwaggerOperation(Summary = "Returns the Sheet to Objects view from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of SheetObjectMeta objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<SheetObjectMeta>>> GetSheetObjects(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.SheetObjects);
    }

    /// <summary>
    /// Returns the Synthic Keys view from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/synkeys")]
    [SwaggerOperation(Summary = "Returns the Synthic Keys view from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of SynKeyFieldViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    [InternalApi]
    public ActionResult<ViewResponseDto<IEnumerable<SynKeyFieldViewModel>>> GetSynKeys(string collectorId)
    {
        // The synkeys route maps to ViewType.SynKeys.
        return ParseCollectorCheck(collectorId, ViewType.SynKeys);
    }

    /// <summary>
    /// Returns the data model Tables from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/tables")]
    [SwaggerOperation(Summary = "Returns the data model Tables from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of TableViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<TableViewModel>>> GetTables(string collectorId)
    {
        return ParseCollectorCheck(collectorId, ViewType.Tables);
    }

    /// <summary>
    /// Returns the data model Table-Fields from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/tablefields")]
    [SwaggerOperation(Summary = "Returns the data model Table-Fields from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of TableFieldView objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<TableFieldView>>> GetTableFields(string collectorId)
    {
        // Uses the same TableFieldView element type as keys, but asks for ViewType.TableFields.
        return ParseCollectorCheck(collectorId, ViewType.TableFields);
    }

    /// <summary>
    /// Returns the Variables from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/variables")]
    [SwaggerOperation(Summary = "Returns the Variables from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of VariableViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<VariableViewModel>>> GetVariables(string collectorId)
    {
        // Variables come from the completed collection's meta model through the view service.
        return ParseCollectorCheck(collectorId, ViewType.Variables);
    }

    /// <summary>
    /// Returns the Visualization Objects from the analysis.
    /// </summary>
    [HttpGet("{collectorId}/views/vizobjects")]
    [SwaggerOperation(Summary = "Returns the Visualization Objects from the analysis.")]
    [SwaggerResponse(StatusCodes.Status200OK, "An array of VizObjectViewModel objects.")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Collector id was not found")]
    [SwaggerResponse(StatusCodes.Status409Conflict, "Collection is not ready")]
    public ActionResult<ViewResponseDto<IEnumerable<VizObjectViewModel>>> GetVizObjects(string collectorId, bool deep = false)
    {
        // deep is an unattributed simple type, so it binds from the query string:
        // views/vizobjects?deep=true selects VizObjectsDeep, and anything else returns the plain
        // VizObjects view.
        return deep
            ? ParseCollectorCheck(collectorId, ViewType.VizObjectsDeep)
            : ParseCollectorCheck(collectorId, ViewType.VizObjects);
    }

    /// <summary>
    /// Returns 400 with the list of valid view names when the requested view is not recognized.
    /// </summary>
    [HttpGet("{collectorId}/views/{view}")]
    [SwaggerOperation(Summary = "Returns 400 with the list of valid view names when the requested view is not recognized.")]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Unknown view name.")]
    public ActionResult UnknownView(string collectorId, string view)
    {
        // ValidViewNames is a static Lazy, built once on first use and shared by every controller
        // instance. It reflects over the HttpGet templates of public instance methods and keeps
        // those starting with "{collectorId}/views/", which is 20 characters long. It cuts that
        // prefix and drops results containing '/' or '{'. "{collectorId}/views/actions" yields
        // "actions", while "flagdetails/{flagId}" and "{view}" are dropped. The names are sorted
        // ordinally and joined here as "actions,appinfo,bookmarks,...".
        var valid = string.Join(",", ValidViewNames.Value);
        // The unknown name is echoed back with the list. This route matches one segment only, and
        // literal segments outrank the {view} parameter in attribute routing, so names served by
        // the routes above never reach it.
        return BadRequest(new ViewResponseDto<object>($"Unknown view name '{view}'. Valid names: {valid}"));
    }
}
