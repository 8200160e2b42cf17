/*
 * Exposes HTTP endpoints under api/v1/apikeys to list, create, enable or disable, and delete
 * stored user API keys, all behind the UseApiAuth policy. Each action reads the key list from the
 * configuration service. Update and delete change that list in place and then ask the service to
 * save it. Creation calls ApiProtection to produce the token, then reloads the configuration and
 * reads the newest stored entry back. Responses are built without the token, except for the create
 * call.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Service;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers;

[ApiController]
[Produces("application/json")]
[Route("api/v1/apikeys")]
[Authorize(Policy = "UseApiAuth")]
public class ApiKeysController : BaseController
{
    private readonly IIxlalixConfigurationService _configService;

    public ApiKeysController(
        IIxlalixConfigurationService configService,
        ICookieService cookieService) : base(cookieService)
    {
        _configService = configService;
    }

    [InternalApi]
    [HttpGet]
    [SwaggerOperation(Summary = "List all stored user API keys (token values are not returned)")]
    [SwaggerResponse(200, "List of ApiKeyResponseDto")]
    public ActionResult<List<ApiKeyResponseDto>> GetApiKeys()
    {
        // A null list is treated as empty, so the endpoint returns an empty array rather than
        // failing; newest keys come first.
        var keys = _configService.GetApiKeyConfiguration().ApiKeys ?? new List<IxlalixApiKey>();
        return keys
            .OrderByDescending(k => k.IssuedAt)
            .Select(ToDto)
            .ToList();
    }

    [InternalApi]
    [HttpPost]
    [SwaggerOperation(Summary = "Create and persist a new named user API key. The JWT value is returned only here.")]
    [SwaggerResponse(200, "CreatedApiKeyResponseDto")]
    public ActionResult<CreatedApiKeyResponseDto> CreateApiKey([FromBody] CreateApiKeyRequestDto request)
    {
        // The name must contain non-whitespace text, and it is trimmed before it is used.
        if (request is null || string.IsNullOrWhiteSpace(request.Name))
        {
            return BadRequest("Name is required");
        }

        DateTime expiresAt;
        // With NeverExpires the request's ExpiresAt is ignored: the current UTC time is passed
        // along with the flag, and the future-date check is skipped.
        if (request.NeverExpires)
        {
            expiresAt = DateTime.UtcNow;
        }
        else
        {
            // Local and Unspecified kinds are both converted as local time; for example, 12:00
            // Unspecified on a UTC+2 host becomes 10:00 UTC before the future check.
            expiresAt = request.ExpiresAt.Kind == DateTimeKind.Utc
                ? request.ExpiresAt
                : request.ExpiresAt.ToUniversalTime();
            if (expiresAt <= DateTime.UtcNow)
            {
                return BadRequest("ExpiresAt must be in the future");
            }
        }

        // Nothing is stored here; the lines below expect the new key's record to be in
        // configuration after this call.
        var jwt = ApiProtection.GenerateUserApiKey(request.Name.Trim(), expiresAt, request.NeverExpires);

        // Reloading makes the record added during generation visible, and the entry with the
        // latest IssuedAt is taken as the new key.
        _configService.Reload();
        var stored = _configService.GetApiKeyConfiguration().ApiKeys
            .OrderByDescending(k => k.IssuedAt)
            .First();

        // This is the only response that carries the token value; ToDto never copies it.
        return new CreatedApiKeyResponseDto
        {
            Id = stored.Id,
            Name = stored.Name,
            IssuedAt = stored.IssuedAt,
            ExpiresAt = stored.ExpiresAt,
            NeverExpires = stored.NeverExpires,
            IsExpired = stored.IsExpired,
            Enabled = stored.Enabled,
            LastUsedAt = stored.LastUsedAt,
            Token = jwt
        };
    }

    [InternalApi]
    [HttpPatch("{id:guid}")]
    [SwaggerOperation(Summary = "Update mutable properties (currently: Enabled) of a stored user API key")]
    [SwaggerResponse(200, "Updated ApiKeyResponseDto")]
    [SwaggerResponse(404, "Not found")]
    public ActionResult<ApiKeyResponseDto> UpdateApiKey(Guid id, [FromBody] UpdateApiKeyRequestDto request)
    {
        if (request is null)
        {
            return BadRequest("Body is required");
        }
        var config = _configService.GetApiKeyConfiguration();
        // The ??= assignment attaches an empty list to the configuration when it is missing, so
        // the lookup and later saves work on a non-null list.
        var key = (config.ApiKeys ??= new List<IxlalixApiKey>()).FirstOrDefault(k => k.Id == id);
        if (key is null)
        {
            return NotFound();
        }
        // Only Enabled is changed. SaveApiKeyConfiguration receives no argument, so the edit must
        // be made on the key object obtained from the service's configuration.
        key.Enabled = request.Enabled;
        _configService.SaveApiKeyConfiguration();
        return ToDto(key);
    }

    [InternalApi]
    [HttpDelete("{id:guid}")]
    [SwaggerOperation(Summary = "Delete a stored user API key by id")]
    [SwaggerResponse(200, "OK")]
    [SwaggerResponse(404, "Not found")]
    public IActionResult DeleteApiKey(Guid id)
    {
        var config = _configService.GetApiKeyConfiguration();
        var key = (config.ApiKeys ??= new List<IxlalixApiKey>()).FirstOrDefault(k => k.Id == id);
        if (key is null)
        {
            return NotFound();
        }
        // The same configuration object is changed and then saved, so the removal persists; an
        // unknown id has already returned 404.
        config.ApiKeys.Remove(key);
        _configService.SaveApiKeyConfiguration();
        return Ok();
    }

    /// <summary>
    /// Copies every response field from the stored key; no token is included.
    /// </summary>
    private static ApiKeyResponseDto ToDto(IxlalixApiKey k) => new()
    {
        Id = k.Id,
        Name = k.Name,
        IssuedAt = k.IssuedAt,
        ExpiresAt = k.ExpiresAt,
        NeverExpires = k.NeverExpires,
        IsExpired = k.IsExpired,
        Enabled = k.Enabled,
        LastUsedAt = k.LastUsedAt
    };
}
