/*
 * Marker requirement that ProjectManagerAuthorizationHandler grants to project managers or when
 * security is off.
 */
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.UI.Authorization
{
    public class ProjectManagerAuthorizationRequirement : IAuthorizationRequirement
    {
    }
}
