/*
 * Grants the project-manager requirement with the same ordered checks as the admin handler: UI
 * security off in configuration, authentication set to none, or a signed-in user whose stored
 * record has IsProjectManager set. Anything else leaves the requirement neither succeeded nor
 * failed, so access is denied unless another handler for it succeeds.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Authorization
{
    public class ProjectManagerAuthorizationHandler : AuthorizationHandler<ProjectManagerAuthorizationRequirement>
    {
        public ProjectManagerAuthorizationHandler(ILogger<ProjectManagerAuthorizationHandler> logger, IIxlalixConfigurationService configurationService, IUIUserService userService)
        {
            // Each dependency is required; a null one stops construction with ArgumentException.
            _logger = logger ?? throw new ArgumentException(nameof(logger));
            _configurationService = configurationService ?? throw new ArgumentException(nameof(configurationService));
            _userService = userService ?? throw new ArgumentException(nameof(userService));
        }

        protected override async Task HandleRequirementAsync(AuthorizationHandlerContext context, ProjectManagerAuthorizationRequirement requirement)
        {
            if (!this._configurationService.GetConfiguration().Features.UiSecurityAllowed)
            {
                context.Succeed(requirement);
            }
            else if (this._configurationService.GetConfiguration().UseAuthenticationNone)
            {
                context.Succeed(requirement);
            }
            else if (context.User.Identity.IsAuthenticated)
            {
                // An anonymous identity skips the lookup entirely. An authenticated name with no
                // stored record yields null, so the requirement does not succeed.
                IxlalixUserBase user = await _userService.GetUserBase(context.User.Identity.Name);
                if (user?.IsProjectManager == true)
                {
                    context.Succeed(requirement);
                }
            }
        }

        private readonly ILogger<ProjectManagerAuthorizationHandler> _logger;
        private readonly IIxlalixConfigurationService _configurationService;
        private readonly IUIUserService _userService;
    }
}
