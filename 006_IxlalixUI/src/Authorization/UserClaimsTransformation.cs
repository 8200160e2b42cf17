/*
 * Adds role claims from the stored user record to a principal once. The ixlalix-base marker claim
 * decides whether work is needed. The user service finds or creates the record and refreshes it
 * for users holding any role, and each role flag becomes a ClaimTypes.Role claim that
 * UserAuthorizationHandler and role checks read.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Authorization
{
    /// <summary>
    /// Adds a second identity carrying ixlalix role claims built from the stored user record.
    /// </summary>
    public class UserClaimsTransformation : IClaimsTransformation
    {
        public UserClaimsTransformation(IUIUserService userService, ILogger<UserClaimsTransformation> logger)
        {
            _userService = userService ?? throw new ArgumentException(nameof(userService));
            _logger = logger ?? throw new ArgumentException(nameof(logger));
        }

        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {
            // The marker lives in the added identity, and HasClaim searches all identities, so a
            // principal that was already transformed skips the lookup on repeated calls.
            if (!principal.HasClaim(c => c.Type == AuthorizationConstants.IXLALIX_BASE_USER_CLAIM))
            {
                var user = await _userService.GetOrAddUserBase(principal);
                var id = new ClaimsIdentity();
                id.AddClaim(new Claim(AuthorizationConstants.IXLALIX_BASE_USER_CLAIM, (user != null).ToString()));

                // Without a record the identity is never attached, so no marker is set and the
                // next call looks the user up again.
                if (user != null)
                {
                    // Only records holding at least one role are touched; a record with all three
                    // flags false gets the marker but no role claims.
                    if (user.IsUser || user.IsAdministrator || user.IsProjectManager)
                    {
                        await _userService.TouchUserBase(user);
                    }

                    if (user.IsUser)
                    {
                        id.AddClaim(new Claim(ClaimTypes.Role, AuthorizationConstants.IXLALIX_ROLE_USER));
                    }

                    if (user.IsAdministrator)
                    {
                        id.AddClaim(new Claim(ClaimTypes.Role, AuthorizationConstants.IXLALIX_ROLE_ADMINISTRATOR));
                    }

                    if (user.IsProjectManager)
                    {
                        id.AddClaim(new Claim(ClaimTypes.Role, AuthorizationConstants.IXLALIX_ROLE_PROJECT_MANAGER));
                    }

                    principal.AddIdentity(id);
                }
            }

            return principal;
        }

        private readonly IUIUserService _userService;
        private readonly ILogger<UserClaimsTransformation> _logger;
    }
}
