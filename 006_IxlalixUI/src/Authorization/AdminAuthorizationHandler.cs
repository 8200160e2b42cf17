/*
 * Grants the admin requirement in three cases, checked in order: UI security is disabled in
 * configuration, authentication is configured as none, or the signed-in user's stored record is
 * marked administrator. In every other case the handler neither succeeds nor fails, so the
 * requirement stays unmet unless another handler meets it.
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
    public class AdminAuthorizationHandler : AuthorizationHandler<AdminAuthorizationRequirement>
    {
        public AdminAuthorizationHandler(ILogger<AdminAuthorizationHandler> logger, IIxlalixConfigurationService configurationService, IUIUserService userService)
        {
            // A null dependency throws at construction, with the parameter name as the message.
            _logger = logger ?? throw new ArgumentException(nameof(logger));
            _configurationService = configurationService ?? throw new ArgumentException(nameof(configurationService));
            _userService = userService ?? throw new ArgumentException(nameof(userService));
        }

        protected override async Task HandleRequirementAsync(AuthorizationHandlerContext context, AdminAuthorizationRequirement requirement)
        {
            if (!this._configurationService.GetConfiguration().Features.UiSecurityAllowed)
            {
                context.Succeed(requirement);
            }
            else if(this._configurationService.GetConfiguration().UseAuthenticationNone)
            {
                context.Succeed(requirement);
            }
            else if (context.User.Identity.IsAuthenticated)
            {
                IxlalixUserBase user = await _userService.GetUserBase(context.User.Identity.Name);
                // The stored record is looked up by identity name. A missing record gives null,
                // and null?.IsAdministrator == true evaluates to false.
                if (user?.IsAdministrator == true)
                {
                    context.Succeed(requirement);
                }
            }
        }

        private readonly ILogger<AdminAuthorizationHandler> _logger;
        private readonly IIxlalixConfigurationService _configurationService;
        private readonly IUIUserService _userService;
    }
}
