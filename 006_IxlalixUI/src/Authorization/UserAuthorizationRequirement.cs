/*
 * Marker requirement that UserAuthorizationHandler checks against the ixlalix user role claim.
 */
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.UI.Authorization
{
    public class UserAuthorizationRequirement : IAuthorizationRequirement
    {
    }
}
