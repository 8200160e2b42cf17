/*
 * Marker requirement with no data, satisfied by ApiAuthorizationHandler.
 */
using Microsoft.AspNetCore.Authorization;

namespace Ixlalix.Service.Authorization;

public class ApiAuthorizationRequirement : IAuthorizationRequirement
{
}
