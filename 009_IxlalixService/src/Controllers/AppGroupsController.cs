/*
 * Serves the versioned HTTP API for app groups: listing, reading, creating, updating and deleting
 * groups, plus running an aggregate analysis and reading its summary, field and table views. Each
 * action asks IAppGroupService for its data, maps models to view models, and wraps the result or
 * an error message in ViewResponseDto. Create and update check the request body with Validate
 * before calling the service. Create, update and delete write an audit event only after the
 * service call returns. The run action calls RunAppGroupAsync with true, and every view action
 * calls it with false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Swashbuckle.AspNetCore.Annotations;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Audit;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.AppGroups;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Controllers
{
    /// <summary>
    /// Every action here sits under api/v1/appgroups and requires the "UseApiAuth" authorization
    /// policy; the cookie service is handed on to BaseController and is not used in this class.
    /// </summary>
    [ApiController]
    [Produces("application/json")]
    [Route("api/v1/appgroups")]
    [Authorize(Policy = "UseApiAuth")]
    public class AppGroupsController : BaseController
    {
        private readonly IAppGroupService appGroupService;
        private readonly ILogger<AppGroupsController> logger;
        private readonly IAuditLoggerService auditLoggerService;

        public AppGroupsController(
            IAppGroupService appGroupService,
            ILogger<AppGroupsController> logger,
            ICookieService cookieService,
            IAuditLoggerService auditLoggerService) : base(cookieService)
        {
            // Each missing dependency throws at construction time, so no action can run with a
            // null service.
            this.appGroupService = appGroupService ?? throw new ArgumentException(nameof(appGroupService));
            this.logger = logger ?? throw new ArgumentException(nameof(logger));
            this.auditLoggerService = auditLoggerService ?? throw new ArgumentException(nameof(auditLoggerService));
        }

        /// <summary>
        /// Finds the view names by reflection rather than from a hand-kept list, so adding another
        /// HttpGet "{id}/views/name" action adds it here. Templates without the prefix are dropped,
        /// the prefix is cut off, and names that are empty or contain '/' or '{' are removed.
        /// "{id}/views/summary" becomes "summary", while the catch-all "{id}/views/{view}" becomes
        /// "{view}" and is dropped. The list is built once, on first use, and sorted ordinally to
        /// fields, summary, tables.
        /// </summary>
        private static readonly Lazy<IReadOnlyList<string>> ViewNames = new(() =>
            typeof(AppGroupsController)
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .SelectMany(m => m.GetCustomAttributes<HttpGetAttribute>())
                .Select(a => a.Template ?? string.Empty)
                .Where(t => t.StartsWith("{id}/views/", StringComparison.Ordinal))
                .Select(t => t.Substring("{id}/views/".Length))
                .Where(t => t.Length > 0 && !t.Contains('/') && !t.Contains('{'))
                .OrderBy(t => t, StringComparer.Ordinal)
                .ToList());

        [InternalApi]
        [ExperimentalApi]
        [HttpGet]
        [SwaggerOperation(Summary = "Return the list of app groups.")]
        [SwaggerResponse(200, "Array of AppGroupViewModel")]
        public ActionResult<ViewResponseDto<IEnumerable<AppGroupViewModel>>> GetAppGroups()
        {
            // Select is deferred, so ToView runs for each group when the response is serialized,
            // not here.
            var groups = appGroupService.GetAppGroups().Select(g => g.ToView());
            return Ok(new ViewResponseDto<IEnumerable<AppGroupViewModel>>(groups));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpGet("{id}")]
        [SwaggerOperation(Summary = "Return the app group with the specified id.")]
        [SwaggerResponse(200, "AppGroupViewModel")]
        [SwaggerResponse(404, "App group id was not found")]
        public ActionResult<ViewResponseDto<AppGroupViewModel>> GetAppGroup(string id)
        {
            var group = appGroupService.GetAppGroup(id);
            // A null from the service is the only sign of an unknown id; it becomes a 404 with the
            // id echoed in the message.
            if (group is null)
            {
                return NotFound(new ViewResponseDto<AppGroupViewModel>("Unknown app group id: " + id + "."));
            }

            return Ok(new ViewResponseDto<AppGroupViewModel>(group.ToView()));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpPost]
        [SwaggerOperation(Summary = "Create a new app group.")]
        [SwaggerResponse(201, "The app group has been created.", typeof(AppGroupViewModel))]
        [SwaggerResponse(400, "Validation failed")]
        public async Task<IActionResult> CreateAppGroup([FromBody] AppGroupRequestDto request)
        {
            // Passing null as excludeId means any existing group with the same trimmed name is a
            // conflict.
            var validationError = Validate(request, null);
            if (validationError is not null)
            {
                return BadRequest(new ViewResponseDto<AppGroupViewModel>(validationError));
            }

            var created = appGroupService.CreateAppGroup(request.ToModel());

            // The audit event is written only after the group exists, with the record the service
            // returned.
            await auditLoggerService.LogCreateAuditEventAsync(
                "AppGroup",
                created,
                () => { },
                "CreateAppGroup",
                string.Empty,
                null);

            var view = created.ToView();
            // Answers 201 with a Location header built from the GetAppGroup route and the new
            // group's Id.
            return CreatedAtAction(
                nameof(GetAppGroup),
                new { id = created.Id },
                new ViewResponseDto<AppGroupViewModel>(view));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpPut("{id}")]
        [SwaggerOperation(Summary = "Update an existing app group.")]
        [SwaggerResponse(200, "AppGroupViewModel")]
        [SwaggerResponse(400, "Validation failed")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> UpdateAppGroup(string id, [FromBody] AppGroupRequestDto request)
        {
            // Existence is checked before validation, so an unknown id gives 404 even when the
            // body is also invalid.
            var existing = appGroupService.GetAppGroup(id);
            if (existing is null)
            {
                return NotFound(new ViewResponseDto<AppGroupViewModel>("Unknown app group id: " + id + "."));
            }

            // Passing the id keeps the group's own current name from counting as a duplicate, so a
            // rename to the same name passes.
            var validationError = Validate(request, id);
            if (validationError is not null)
            {
                return BadRequest(new ViewResponseDto<AppGroupViewModel>(validationError));
            }

            var updated = appGroupService.UpdateAppGroup(id, request.ToModel());

            // The record read before the update is passed as the old state and the service's
            // result as the new one.
            await auditLoggerService.LogEditAuditEventAsync(
                "AppGroup",
                existing,
                updated,
                () => { },
                "UpdateAppGroup",
                string.Empty,
                null);

            return Ok(new ViewResponseDto<AppGroupViewModel>(updated.ToView()));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpDelete("{id}")]
        [SwaggerOperation(Summary = "Delete an app group.")]
        [SwaggerResponse(200, "The app group has been deleted.")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> DeleteAppGroup(string id)
        {
            // The group is read before deletion so that its last state is still there for the
            // audit event.
            var existing = appGroupService.GetAppGroup(id);
            if (existing is null)
            {
                return NotFound(new ViewResponseDto<object>("Unknown app group id: " + id + "."));
            }

            appGroupService.DeleteAppGroup(id);

            await auditLoggerService.LogDeletionAuditEventAsync(
                "AppGroups",
                existing,
                () => { },
                "DeleteAppGroup",
                string.Empty,
                null);

            return Ok(new ViewResponseDto<object>("Deleted."));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpPost("{id}/run")]
        [SwaggerOperation(Summary = "Run or refresh the aggregate analysis for an app group.")]
        [SwaggerResponse(200, "AggregateSummaryViewModel")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> RunAppGroup(string id)
        {
            // Passes true, unlike the view actions. A null result means the id was unknown.
            var result = await appGroupService.RunAppGroupAsync(id, true);
            if (result is null)
            {
                return NotFound(new ViewResponseDto<AggregateSummaryViewModel>("Unknown app group id: " + id + "."));
            }

            return Ok(new ViewResponseDto<AggregateSummaryViewModel>(result.ToSummaryViewModel()));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpGet("{id}/views/summary")]
        [SwaggerOperation(Summary = "Return the aggregate analysis summary for an app group.")]
        [SwaggerResponse(200, "AggregateSummaryViewModel")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> GetSummary(string id)
        {
            // Passes false, as do the fields and tables actions, so all three views get their
            // result in the same way.
            var result = await appGroupService.RunAppGroupAsync(id, false);
            if (result is null)
            {
                return NotFound(new ViewResponseDto<AggregateSummaryViewModel>("Unknown app group id: " + id + "."));
            }

            return Ok(new ViewResponseDto<AggregateSummaryViewModel>(result.ToSummaryViewModel()));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpGet("{id}/views/fields")]
        [SwaggerOperation(Summary = "Return the aggregate field roll-up for an app group.")]
        [SwaggerResponse(200, "An array of AggregateFieldViewModel objects.")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> GetFields(string id)
        {
            var result = await appGroupService.RunAppGroupAsync(id, false);
            if (result is null)
            {
                return NotFound(new ViewResponseDto<IEnumerable<AggregateFieldViewModel>>("Unknown app group id: " + id + "."));
            }

            // Returns the field roll-up from the same analysis result that the summary and tables
            // actions map in their own ways.
            return Ok(new ViewResponseDto<IEnumerable<AggregateFieldViewModel>>(result.ToFieldViewModels()));
        }

        [InternalApi]
        [ExperimentalApi]
        [HttpGet("{id}/views/tables")]
        [SwaggerOperation(Summary = "Return the aggregate table roll-up for an app group.")]
        [SwaggerResponse(200, "An array of AggregateTableViewModel objects.")]
        [SwaggerResponse(404, "App group id was not found")]
        public async Task<IActionResult> GetTables(string id)
        {
            var result = await appGroupService.RunAppGroupAsync(id, false);
            if (result is null)
            {
                return NotFound(new ViewResponseDto<IEnumerable<AggregateTableViewModel>>("Unknown app group id: " + id + "."));
            }

            // Returns the table roll-up; an unknown id gives 404 with the same message format as
            // the other views.
            return Ok(new ViewResponseDto<IEnumerable<AggregateTableViewModel>>(result.ToTableViewModels()));
        }

        /// <summary>
        /// ASP.NET Core routing ranks literal segments above parameters, so summary, fields and
        /// tables reach their own actions and any other name reaches this one. The id is never
        /// looked up, so an unknown view gives 400 even for an unknown group. For example, GET
        /// .../views/foo returns "Unknown view name 'foo'. Valid views: fields, summary, tables."
        /// </summary>
        [InternalApi]
        [ExperimentalApi]
        [HttpGet("{id}/views/{view}")]
        [SwaggerOperation(Summary = "Returns 400 with the list of valid view names when the requested view is not recognized.")]
        [SwaggerResponse(400, "Unknown view name.")]
        public ActionResult UnknownView(string id, string view)
        {
            var knownViews = string.Join(", ", ViewNames.Value);
            return BadRequest(new ViewResponseDto<object>(
                $"Unknown view name '{view}'. Valid views: {knownViews}."));
        }

        /// <summary>
        /// Returns the first failing rule's message, or null when the request is valid. The order
        /// is: body present, name not blank, trimmed name unique, at least one member, every member
        /// with a non-blank AppId. Because uniqueness is checked before members, a duplicate name
        /// is reported even when the member list is also empty. A name of " A " is checked and
        /// reported as "A".
        /// </summary>
        private string? Validate(AppGroupRequestDto? dto, string? excludeId)
        {
            if (dto is null) return "Request body is required.";
            if (string.IsNullOrWhiteSpace(dto.Name)) return "Name is required.";
            if (appGroupService.NameExists(dto.Name.Trim(), excludeId)) return "An app group named '" + dto.Name.Trim() + "' already exists.";
            if (dto.Members is null || dto.Members.Count == 0) return "At least one member is required.";
            if (dto.Members.Any(m => string.IsNullOrWhiteSpace(m.AppId))) return "Every member must declare an AppId.";
            return null;
        }
    }
}
