/*
 * Grants the license requirement when a new FeatureGovernor reports the product licensed.
 * Otherwise it fails explicitly, which blocks authorization even if other handlers succeed, and
 * copies the reason into the ApplicationState resource so App's NotAuthorized view can show it.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Authorization
{
    public class LicenseAuthorizationHandler : AuthorizationHandler<LicenseAuthorizationRequirement>
    {
        public LicenseAuthorizationHandler()
        {
        }

        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, LicenseAuthorizationRequirement requirement)
        {
            FeatureGovernor governor = new FeatureGovernor();

            if (governor.IsLicensed)
            {
                context.Succeed(requirement);
            }
            else
            {
                string failureReason = "The current license does not include this feature.";
                context.Fail(new AuthorizationFailureReason(this, failureReason));

                // The pattern match skips a null or non-ApplicationState resource, and then the
                // stock message is shown instead.
                if (context.Resource is ApplicationState applicationState)
                {
                    applicationState.AuthorizationFailure = failureReason;
                }
            }

            return Task.CompletedTask;
        }
    }
}
