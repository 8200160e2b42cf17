/*
 * Marker requirement that AdminAuthorizationHandler grants to administrators or when security is
 * off.
 */
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.UI.Authorization
{
    public class AdminAuthorizationRequirement : IAuthorizationRequirement
    {
    }
}
