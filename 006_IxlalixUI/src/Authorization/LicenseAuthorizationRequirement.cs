/*
 * Marker requirement that LicenseAuthorizationHandler checks against the product license.
 */
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.UI.Authorization
{
    public class LicenseAuthorizationRequirement : IAuthorizationRequirement
    {
    }
}
