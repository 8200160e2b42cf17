/*
 * Proxies an admin export request: it downloads a collection's bytes from the backend API through
 * IHttpService and hands them back to the browser as a `.qvf` file attachment. The constructor
 * rejects null dependencies, so every field is set before any action runs. Any exception during
 * the call or the read becomes an object result carrying only the exception message.
 */
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// Presents REST API used by administration UI.
/// </summary>
[Route("api/v1/admin")]
[ApiController]
public class AdminController : ControllerBase
{
    #region Fields

    private readonly IHttpService _httpService;

    private readonly ILogger<AdminController> _logger;

    private readonly ILicenseAdminService _licenseAdminService;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public AdminController(ILogger<AdminController> logger, IHttpService httpService, ILicenseAdminService licenseAdminService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _httpService = httpService ?? throw new ArgumentNullException(nameof(httpService));
        _licenseAdminService = licenseAdminService ?? throw new ArgumentNullException(nameof(licenseAdminService));
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Obtain a collection by id, i.e. file name, through Ixlalix API.
    /// </summary>
    /// <param name="collectorId">The file name of the collection to download.</param>
    [HttpGet("{collectorId}/export")]
    [SwaggerOperation(Summary = "Export a collection")]
    [SwaggerResponse(200, "Collection downloaded.", typeof(FileResult))]
    public async Task<IActionResult> ExportCollector(string collectorId)
    {
        try
        {
            // Escaping keeps an id containing '/' or '?' inside one path segment of the backend
            // URL. The `using` disposes the response once the body has been read.
            using var response = await _httpService.GetHttpResponse($"collectors/{Uri.EscapeDataString(collectorId)}/export");

            // The whole body is buffered in memory before the file result is built.
            var basicData = await response.Content.ReadAsByteArrayAsync();

            // The download name is the unescaped id plus `.qvf`, e.g. id `sales` gives
            // `sales.qvf`.
            return File(basicData, "application/octet-stream", $"{collectorId}.qvf");
        }
        catch (Exception e)
        {
            // No status code is set on this result; the body is just the message text.
            return new ObjectResult(e.Message);
        }
    }

    #endregion Methods
}
