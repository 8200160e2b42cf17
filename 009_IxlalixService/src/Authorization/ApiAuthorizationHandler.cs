/*
 * Decides the API authorization requirement for each request. It first copies the caller's Qlik
 * user name, user id, own name and role claims into the shared per-request state, and then reads
 * the service configuration. When API checking is off, every caller passes. Otherwise only
 * authenticated principals holding a claim from the ApiProtection.QDA issuer pass. Those named
 * "user" must also present an enabled, unexpired API key found in the key configuration, and that
 * key's use is then recorded.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.Data;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Service.Authorization;

/// <summary>
/// Admits a caller either when API checking is off or when the caller is an authenticated principal
/// carrying a claim issued by ApiProtection.QDA, with API keys (named "user") checked further.
/// </summary>
public class ApiAuthorizationHandler : AuthorizationHandler<ApiAuthorizationRequirement>
{
    private readonly ILogger<ApiAuthorizationHandler> _logger;
    private readonly IIxlalixConfigurationService _configurationService;
    private readonly IRequestStateService _requestStateService;
    private readonly IApiKeyUsageTracker _apiKeyUsageTracker;

    public ApiAuthorizationHandler(
        ILogger<ApiAuthorizationHandler> logger,
        IIxlalixConfigurationService configurationService,
        IRequestStateService requestStateService,
        IApiKeyUsageTracker apiKeyUsageTracker)
    {
        _logger = logger ?? throw new ArgumentException("Logger is null");
        _configurationService = configurationService ?? throw new ArgumentException("Configuration service is null");
        _requestStateService = requestStateService ?? throw new ArgumentException("Request state service is null");
        _apiKeyUsageTracker = apiKeyUsageTracker ?? throw new ArgumentException("API key usage tracker is null");
    }

    protected override Task HandleRequirementAsync(
        AuthorizationHandlerContext context,
        ApiAuthorizationRequirement requirement)
    {
        // Request state is filled before the ApiAuth check, so it is set even when checking is
        // off; missing claims leave null values, while the name falls back to empty.
        _requestStateService.RequestState.QlikUserName = context?.User?.FindFirstValue("QlikUserName");
        _requestStateService.RequestState.QlikUserIdId = context?.User?.FindFirstValue("QlikUserId");
        _requestStateService.RequestState.IxlalixUserName = context?.User?.Identity?.Name ?? string.Empty;
        _requestStateService.RequestState.UserRoles = context?.User.FindAll("role")?.Select(c => c.Value).ToList();
        var service = _configurationService.GetConfiguration();

        if (!service.ApiAuth)
        {
            context!.Succeed(requirement);
            return Task.CompletedTask;
        }

        // The handler never calls Fail, so a caller that matches no branch leaves the requirement
        // unmet and access is denied unless another handler succeeds it.
        if (context!.User.Identity!.IsAuthenticated)
        {
            if (context.User.HasClaim(c => c.Issuer == ApiProtection.QDA))
            {
                // Only the "user" branch is conditional: "Read-Only User" and every other name
                // pass outright, while "user" passes only when ValidateApiKey returns true.
                if (context.User.Identity.Name == "Read-Only User")
                {
                    context.Succeed(requirement);
                }
                else if (context.User.Identity.Name == "user" && ValidateApiKey(context.User))
                {
                    context.Succeed(requirement);
                }
                else if (context.User.Identity.Name != "user")
                {
                    context.Succeed(requirement);
                }
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Checks run in a fixed order: the ApiKeyId claim must parse, the key must be in the
    /// configuration, it must be enabled, and it must not be expired. Each check stops at the first
    /// failure with a warning; for example, a claim of "abc" fails Guid.TryParse and returns false
    /// before the configuration is read. Usage is recorded only after every check passes.
    /// </summary>
    private bool ValidateApiKey(System.Security.Claims.ClaimsPrincipal user)
    {
        var apiKeyIdClaim = user.FindFirstValue("ApiKeyId");
        if (string.IsNullOrEmpty(apiKeyIdClaim) || !Guid.TryParse(apiKeyIdClaim, out var apiKeyId))
        {
            _logger.LogWarning("API key validation failed: invalid or missing API key ID claim");
            return false;
        }

        var apiKeyConfig = _configurationService.GetApiKeyConfiguration();
        var key = apiKeyConfig.ApiKeys?.FirstOrDefault(k => k.Id == apiKeyId);
        if (key == null)
        {
            _logger.LogWarning("API key validation failed: API key {ApiKeyId} not found in configuration", apiKeyId);
            return false;
        }

        if (!key.Enabled)
        {
            _logger.LogWarning("API key validation failed: API key {ApiKeyName} ({ApiKeyId}) is disabled", key.Name, key.Id);
            return false;
        }

        if (key.IsExpired)
        {
            _logger.LogWarning("API key validation failed: API key {ApiKeyName} ({ApiKeyId}) expired at {ExpiresAt}", key.Name, key.Id, key.ExpiresAt);
            return false;
        }

        _apiKeyUsageTracker.RecordUse(key.Id);
        return true;
    }
}
