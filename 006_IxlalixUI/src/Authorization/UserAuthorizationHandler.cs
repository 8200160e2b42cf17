using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Authorization
{
    /// <summary>
    /// Like the admin and project-manager handlers, this grants the requirement when no authentication
    /// is configured; otherwise it checks the role claim.
    /// </summary>
    public class UserAuthorizationHandler : AuthorizationHandler<UserAuthorizationRequirement>
    {
        public UserAuthorizationHandler(ILogger<UserAuthorizationHandler> logger, IIxlalixConfigurationService configurationService)
        {
            _logger = logger ?? throw new ArgumentException(nameof(logger));
            _configurationService = configurationService ?? throw new ArgumentException(nameof(configurationService));
        }

        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, UserAuthorizationRequirement requirement)
        {
            if (!this._configurationService.GetConfiguration().Features.UiSecurityAllowed)
            {
                context.Succeed(requirement);
            }
            else if (this._configurationService.GetConfiguration().UseAuthenticationNone)
            {
                // No authentication is configured, so every user is granted this requirement.
                context.Succeed(requirement);
            }
            else if (context.User.Identity.IsAuthenticated && context.User.HasClaim(ClaimTypes.Role, AuthorizationConstants.IXLALIX_ROLE_USER))
            {
                context.Succeed(requirement);
            }

            return Task.CompletedTask;
        }

        private readonly ILogger<UserAuthorizationHandler> _logger;
        private readonly IIxlalixConfigurationService _configurationService;
    }
}
