/*
 * Exposes connection configurations over HTTP under api/v1/connections, and every action passes
 * its work to the injected connection service and only turns the service's answer into a typed
 * result. The single, delete and validate actions each report a missing connection a different
 * way: a null configuration, a false delete result, or an ArgumentException from validation. All
 * three become a 404 with the same message. The whole controller requires the UseApiAuth policy,
 * and close is also marked as an internal API.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Service.Services;
using Swashbuckle.AspNetCore.Annotations;

namespace Ixlalix.Service.Controllers
{
    [ApiController]
    [Produces("application/json")]
    [Route("api/v1/connections")]
    [Authorize(Policy = "UseApiAuth")]
    public class ConnectionsController : BaseController
    {
        /// <summary>
        /// The service does every lookup and change; the controller keeps no connection data of its
        /// own between requests.
        /// </summary>
        private readonly IConnectionService _connectionService;
        public ConnectionsController(IConnectionService connectionService, ICookieService cookieService) : base(cookieService)
        {
            _connectionService = connectionService;
            // Also stores the instance in the inherited _cookieService field. A null cookie
            // service throws ArgumentException, with the parameter name as its message.
            _cookieService = cookieService ?? throw new ArgumentException(nameof(cookieService));
        }

        [HttpGet("{connectionId}")]
        [SwaggerOperation(Summary = "Return a connection by id")]
        [ProducesResponseType<ServerConnectionConfiguration>(200)]
        [ProducesResponseType<string>(404)]
        public Results<Ok<ServerConnectionConfiguration>, NotFound<string>> GetConnectionConfiguration(string connectionId)
        {
            ServerConnectionConfiguration config = _connectionService.GetConnectionConfiguration(connectionId);
            // A null from the service is the only not-found signal here. For example, GET
            // api/v1/connections/abc with no such id returns 404 with the body "Connection abc
            // could not be found."
            return config != null ? TypedResults.Ok(config) : TypedResults.NotFound($"Connection {connectionId} could not be found.");
        }

        [InternalApi]
        [HttpGet("{connectionId}/close")]
        [SwaggerOperation(Summary = "Close a conection")]
        [ProducesResponseType(200)]
        public async Task<Ok> CloseConnection(string connectionId)
        {
            // Answers 200 once the close task finishes; an unknown id gets no 404 here, and an
            // exception from the service is not caught.
            await _connectionService.CloseConnection(connectionId);
            return TypedResults.Ok();
        }

        [HttpDelete("{connectionId}")]
        [SwaggerOperation(Summary = "Permanently delete a connection.")]
        [ProducesResponseType(204)]
        [ProducesResponseType<string>(404)]
        public async Task<Results<NoContent, NotFound<string>>> DeleteConnection(string connectionId)
        {
            // The service's bool picks the response: true gives 204 with no body, false gives 404
            // with the not-found message.
            return await _connectionService.DeleteConnection(connectionId) ?
                TypedResults.NoContent() : TypedResults.NotFound($"Connection {connectionId} could not be found.");
        }

        [HttpGet]
        [SwaggerOperation(Summary = "Return list of defined connections")]
        [ProducesResponseType<List<ServerConnectionConfiguration>>(200)]
        public Ok<List<ServerConnectionConfiguration>> GetConnectionList([FromQuery] bool apiUser = true)
        {
            // apiUser defaults to true when the query string omits it, so a plain GET and one with
            // ?apiUser=true pass the same argument to the service.
            return TypedResults.Ok(_connectionService.GetConnectionList(apiUser));
        }

        /// <summary>
        /// Same result as GetConnectionList, served on the older route api/v1/connections/list.
        /// [Obsolete] only raises compiler warnings, so the route keeps working.
        /// </summary>
        [Obsolete("This endpoint is deprecated. Use api/v1/connections instead ")]
        [HttpGet("list")]
        [SwaggerOperation(Summary = "Return list of defined connections")]
        [ProducesResponseType<List<ServerConnectionConfiguration>>(200)]
        public Ok<List<ServerConnectionConfiguration>> GetConnectionListObsolete([FromQuery] bool apiUser = true)
        {
            return TypedResults.Ok(_connectionService.GetConnectionList(apiUser));
        }

        [HttpGet("{connectionId}/validate")]
        [SwaggerOperation(Summary = "Validate connection")]
        [ProducesResponseType<ValidateConnectionResponseDto>(200)]
        [ProducesResponseType<string>(404)]
        public async Task<Results<Ok<ValidateConnectionResponseDto>, NotFound<string>>> Validate(string connectionId)
        {
            try
            {
                var result = await _connectionService.ValidateConnectionAsync(connectionId);
                return TypedResults.Ok(result);
            }
            catch (ArgumentException)
            {
                // Only ArgumentException is read as an unknown id; other exceptions from
                // validation pass through uncaught.
                return TypedResults.NotFound($"Connection {connectionId} could not be found.");
            }
        }

        [HttpPost("test")]
        [SwaggerOperation(Summary = "Test connection configuration.")]
        [ProducesResponseType<TestConnectionResponseDto>(200)]
        public async Task<Ok<TestConnectionResponseDto>> TestConnectionConfiguration([FromBody] ServerConnectionConfiguration config)
        {
            // The posted configuration goes to the service as is; this action does no lookup by
            // id.
            var result = await _connectionService.TestConnectionConfiguration(config);
            return TypedResults.Ok(result);
        }

        [HttpPut]
        [SwaggerOperation(Summary = "Update connection configuration.",
            Description = "Returns the updated connection configuration.")]
        [ProducesResponseType<ServerConnectionConfiguration>(200)]
        public async Task<Ok<ServerConnectionConfiguration>> UpdateConnectionConfiguration([FromBody] ServerConnectionConfiguration config)
        {
            // Returns the configuration the service hands back, not the posted one, so any values
            // the service sets appear in the response.
            var result = await _connectionService.UpdateConnectionConfiguration(config);
            return TypedResults.Ok(result);
        }
    }
}
