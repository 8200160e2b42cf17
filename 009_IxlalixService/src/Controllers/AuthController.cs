/*
 * Exposes HTTP endpoints under /api/v1/auth that pass each request straight to the injected auth
 * service and wrap its result in a BaseResponse. Each action catches any exception and turns it
 * into a BaseResponse built from the exception's type name and message, so callers get a JSON body
 * instead of an unhandled error. Installing the login extension answers 201 on success and 400 for
 * a missing body or a thrown exception, while the other two actions keep the default status.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.User;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [Route("/api/v1/auth")]
    [ApiController]
    [Produces("application/json")]
    public class AuthController : ControllerBase
    {
        private readonly ILogger<AuthController> _logger;
        private readonly IAuthService _usersService;

        /// <summary>
        /// Both dependencies are required; a null for either makes construction fail with an
        /// ArgumentException naming the missing parameter.
        /// </summary>
        public AuthController(ILogger<AuthController> logger, IAuthService usersService)
        {
            _logger = logger ?? throw new ArgumentException($"{nameof(logger)} is needed in order to work.");
            _usersService = usersService ?? throw new ArgumentException($"{nameof(usersService)} is needed in order to work.");
        }

        /// <summary>
        /// Gets the QlikUserProperties for user associated with tempFileId 
        /// </summary>
        /// <param name="tempFileId"></param>
        /// <param name="connectionId">optional connection id, if not provided server connection configuration will be used</param>
        /// <param name="userid">optional user id in the form, userdirectory\userid, if not provided will use the authenticated user based on connectionId</param>
        /// <returns></returns>
        [HttpGet("tempfile/{tempFileId}")]
        [SwaggerOperation(Summary = "Get ")]
        [SwaggerResponse(StatusCodes.Status200OK, "Return the QlikUserProperties associated with tempFileId.", null)]
        [InternalApi]
        public async Task<ActionResult<BaseResponse<QlikUserProperties>>> Tempfile(string tempFileId, string connectionId = "", string userid = "")
        {
            try
            {
                // Empty strings, the defaults, reach the service unchanged, so the service decides
                // which connection or user to fall back to.
                var userProps = await _usersService.GetUserForTempFile(tempFileId, connectionId, userid);
                return new BaseResponse<QlikUserProperties>(userProps);
            }
            catch (Exception ex)
            {
#pragma warning disable CA1508
                // The error body carries text such as "TimeoutException: message"; because it is
                // returned as a plain value, it goes out with the default 200 status like a
                // success.
                return new BaseResponse<QlikUserProperties>($"{ex.GetType().Name}: {ex.Message}");
            }
        }

        /// <summary>
        /// Check if the Login Extension has been installed on the server
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        [HttpPost("extension/validate")]
        [SwaggerOperation(Summary = "Check if Login Extension is installed")]
        [SwaggerResponse(StatusCodes.Status200OK, "BaseResponse with isSuccessful = true if extension installed.", null)]
        [InternalApi]
        public async Task<ActionResult<BaseResponse<string>>> ValidateExtension([FromBody] ServerConnectionConfiguration config)
        {
            try
            {
                var (isSuccessful, errorMessage) = await _usersService.ValidateQlikLoginExtension(config);
                // The service's message goes into Data whatever the outcome and IsSuccessful
                // carries the verdict, so callers must check the flag rather than whether Data is
                // set.
                return new BaseResponse<string> { Data = errorMessage, IsSuccessful = isSuccessful };
            }
            catch (Exception ex)
            {
#pragma warning disable CA1508
                return new BaseResponse<string>($"{ex.GetType().Name}: {ex.Message}");
            }
        }

        /// <summary>
        /// Install the Login Extension on the server
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        [HttpPost("extension")]
        [SwaggerOperation(Summary = "Install ixlalix-login extension")]
        [SwaggerResponse(StatusCodes.Status201Created, "Extension and security rule installed.", null)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Error occurred installing extension.", null)]
        [InternalApi]
        public async Task<ActionResult<BaseResponse<string>>> InstallExtension([FromBody] ServerConnectionConfiguration config = null)
        {
            try
            {
                // A missing body leaves config null, which is answered with 400 before the service
                // is called.
                if (config == null)
                    return new BadRequestObjectResult(new BaseResponse<string>("ServerConnectionConfiguration is null"));

                var (isSuccessful, errorMessage) = await _usersService.InstallQlikLoginExtension(config);
                // A failure the service reports without throwing comes back as an ordinary result,
                // so only a null config or an exception produces 400.
                if (!isSuccessful) return new BaseResponse<string>(errorMessage);
                // Success answers 201 with an empty location string and a fixed confirmation
                // message.
                return new CreatedResult("", new BaseResponse<string> { Data = "Extension created", IsSuccessful = true });
            }
            catch (Exception ex)
            {
                // An exception here is wrapped in a 400 result instead of being returned with the
                // default status.
                return new BadRequestObjectResult(new BaseResponse<string>($"{ex.GetType().Name}: {ex.Message}"));
            }
        }
    }
}
