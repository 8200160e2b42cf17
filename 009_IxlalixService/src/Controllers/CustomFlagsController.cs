/*
 * Serves the metadata and the stored rule set for custom flag rules under api/v1/customflags. The
 * property and meta-type lists come from static CustomFlagPropertyDiscovery calls with no injected
 * state. Reading and saving rules both go through the configuration service, so a GET after a PUT
 * returns whatever that service now holds. Each action is marked internal, and the controller
 * requires the UseApiAuth policy.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Service;
using Ixlalix.Service.Services;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [ApiController]
    [Produces("application/json")]
    [Route("api/v1/customflags")]
    [Authorize(Policy = "UseApiAuth")]
    public class CustomFlagsController : BaseController
    {
        private readonly IIxlalixConfigurationService _configService;

        public CustomFlagsController(IIxlalixConfigurationService configService, ICookieService cookieService) : base(cookieService)
        {
            _configService = configService;
        }

        [InternalApi]
        [HttpGet("properties")]
        [SwaggerOperation(Summary = "Return available meta types and properties for custom flag rules")]
        [SwaggerResponse(200, "List of FlagRulePropertyInfo")]
        public ActionResult<List<FlagRulePropertyInfo>> GetCustomFlagProperties()
        {
            // ActionResult<T> wraps the returned list implicitly, giving a 200 with the list as
            // the body.
            return CustomFlagPropertyDiscovery.GetAllProperties();
        }

        [InternalApi]
        [HttpGet("metatypes")]
        [SwaggerOperation(Summary = "Return available meta types for custom flag rules")]
        [SwaggerResponse(200, "List of meta type names")]
        public ActionResult<List<string>> GetAvailableMetaTypes()
        {
            return CustomFlagPropertyDiscovery.GetAvailableMetaTypes();
        }

        [InternalApi]
        [HttpGet("rules")]
        [SwaggerOperation(Summary = "Return current custom flag rules")]
        [SwaggerResponse(200, "CustomFlagRuleSet")]
        public ActionResult<CustomFlagRuleSet> GetCustomFlagRules()
        {
            return _configService.GetCustomFlagRules();
        }

        [InternalApi]
        [HttpPut("rules")]
        [SwaggerOperation(Summary = "Save custom flag rules")]
        [SwaggerResponse(200, "OK")]
        public IActionResult SaveCustomFlagRules([FromBody] CustomFlagRuleSet ruleSet)
        {
            // Replies 200 with no body once the save call returns. The rule set reaches the
            // service unchecked by this action, and an exception from it is not caught.
            _configService.SaveCustomFlagRules(ruleSet);
            return Ok();
        }
    }
}
