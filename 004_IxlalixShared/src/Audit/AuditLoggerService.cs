/*
 * Writes audit events through the Audit.NET library, filling the Action and PerformedBy custom
 * fields. When no user is passed, the performer defaults to the name provider's IXLALIX name. Some
 * methods go through an audit scope, which Audit.NET saves when the scope ends. The others build
 * an AuditEvent by hand, run the caller's action between its start and end stamps, and hand the
 * event to the globally configured data provider.
 */
using Audit.Core;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.User;

using Microsoft.AspNetCore.Http;

namespace Ixlalix.Shared.Audit
{
    // Audit Service
    public class AuditLoggerService : IAuditLoggerService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Supplies the default performer name whenever a method receives a null user.
        /// </summary>
        private readonly IQSDANameProvider _nameProvider;

        public AuditLoggerService(
            IHttpContextAccessor httpContextAccessor,
            IQSDANameProvider nameProvider)
        {
            _httpContextAccessor = httpContextAccessor;
            _nameProvider = nameProvider;
        }

        /// <inheritdoc />
        public IAuditScope CreateAuditScope(string eventType, object target)
        {
            return AuditScope.Create(
                eventType,
                () => target,
                null);
        }

        /// <summary>
        /// Contains no await, so it finishes synchronously; the event is saved when the using
        /// declaration disposes the scope at method exit.
        /// </summary>
        public async Task LogAuditEventAsync(
            string eventType,
            object target,
            string action,
            string comment = "",
            string user = null)
        {
            // Only null triggers the lookup; an empty string is recorded as the performer as it
            // is, in every method here.
            if (user == null)
            {
                user = GetCurrentUser();
            }

            using var scope = CreateAuditScope(eventType, target);
            scope.Comment(comment);
            scope.Event.CustomFields["Action"] = action;
            scope.Event.CustomFields["PerformedBy"] = user;
        }

        /// <summary>
        /// Builds the event by hand with the deleted object as Target.Old and a null New, runs
        /// deleteAction between the start and end stamps, then saves. If the action throws, the
        /// exception propagates and no event is saved.
        /// </summary>
        public async Task LogDeletionAuditEventAsync(
            string eventType,
            object deletedObject,
            Action deleteAction,
            string action,
            string comment = "",
            string user = null)
        {
            if (user == null)
            {
                user = GetCurrentUser();
            }

            // Create audit event manually for deletion
            var auditEvent = new AuditEvent
            {
                EventType = eventType,
                StartDate = DateTime.UtcNow,
                Target = new AuditTarget
                {
                    Type = deletedObject?.GetType().Name ?? "Unknown",
                    Old = deletedObject,
                    New = null
                },
                CustomFields = new Dictionary<string, object>
                {
                    ["Action"] = action,
                    ["PerformedBy"] = user
                }
            };

            if (!string.IsNullOrEmpty(comment))
            {
                auditEvent.Comments = new List<string> { comment };
            }

            // Execute the deletion action
            deleteAction();

            auditEvent.EndDate = DateTime.UtcNow;
            // Elapsed time is truncated to whole milliseconds, so 1.7 ms is stored as 1; the other
            // hand-built events do the same.
            auditEvent.Duration = (int)(auditEvent.EndDate.Value - auditEvent.StartDate).TotalMilliseconds;

            // Save the audit event
            await SaveAuditEvent(auditEvent);
        }

        public async Task LogLogoutAuditEventAsync(
            string eventType,
            IxlalixUser userToLogout,
            Action logoutAction,
            string action,
            string comment = "",
            string user = null)
        {
            if (user == null)
            {
                user = GetCurrentUser();
            }

            // Create audit event manually for logout
            var auditEvent = new AuditEvent
            {
                EventType = eventType,
                StartDate = DateTime.UtcNow,
                Target = new AuditTarget
                {
                    Type = userToLogout?.GetType().Name ?? "Unknown",
                    Old = user,
                    New = null
                },
                CustomFields = new Dictionary<string, object>
                {
                    ["Action"] = action,
                    ["PerformedBy"] = user
                }
            };

            if (!string.IsNullOrEmpty(comment))
            {
                auditEvent.Comments = new List<string> { comment };
            }

            // Execute the logout action
            logoutAction();

            auditEvent.EndDate = DateTime.UtcNow;
            auditEvent.Duration = (int)(auditEvent.EndDate.Value - auditEvent.StartDate).TotalMilliseconds;

            // Save the audit event
            await SaveAuditEvent(auditEvent);
        }


        /// <summary>
        /// When no global data provider is configured, the event is silently dropped.
        /// </summary>
        private async Task SaveAuditEvent(AuditEvent auditEvent)
        {
            var dataProvider = global::Audit.Core.Configuration.DataProvider;
            if (dataProvider != null)
            {
                await dataProvider.InsertEventAsync(auditEvent);
            }
        }

        /// <summary>
        /// Builds the deleted marker first, while the object is still intact, then opens a scope
        /// whose starting target is the original. After deleteAction runs, the target getter is
        /// replaced so the ending state recorded is the marker, or null for types other than
        /// IxlalixUserBase. If the action throws, the using declaration still disposes the scope,
        /// but the getter is never swapped.
        /// </summary>
        public async Task LogDeletionAuditEventWithDeletedStateAsync<T>(
            string eventType,
            T deletedObject,
            Action deleteAction,
            string action,
            string comment = "",
            string user = null) where T : class
        {
            if (user == null)
            {
                user = GetCurrentUser();
            }

            // Create the deleted version of the object before deletion
            var deletedVersion = CreateDeletedVersion(deletedObject);

            using var scope = CreateAuditScope(eventType, deletedObject);
            // The comment is added even when it is empty, whereas the hand-built events skip empty
            // comments.
            scope.Comment(comment);
            scope.Event.CustomFields["Action"] = action;
            scope.Event.CustomFields["PerformedBy"] = user;

            // Perform the deletion
            deleteAction();

            // Update the audit event to show the deleted state
            scope.SetTargetGetter(() => deletedVersion);
        }

        /// <summary>
        /// Only IxlalixUserBase instances get a marker, with an empty-Guid Id, the name "[DELETED]"
        /// and both edit rights false. Any other type, and null, gives null.
        /// </summary>
        private object CreateDeletedVersion<T>(T originalObject) where T : class
        {
            if (originalObject == null)
                return null;

            // For system users, create a marker showing it was deleted
            if (originalObject is IxlalixUserBase systemUser)
            {
                // An anonymous object, so only these listed fields reach the audit record.
                return new
                {
                    Id = Guid.Empty.ToString(),
                    Name = "[DELETED]",
                    Created = systemUser.Created,
                    CreatedBy = systemUser.CreatedBy,
                    LastUsed = systemUser.LastUsed,
                    Status = systemUser.Status,
                    CanEditRules = false,
                    CanEditUsers = false,
                };
            }

            return null;
        }


        private void EnrichScope(IAuditScope scope, string user)
        {
            scope.SetCustomField("PerformedBy", user);
        }

        /// <summary>
        /// Adds the request path plus query string, such as /api/users?id=5, and the HTTP method;
        /// outside a request nothing is added.
        /// </summary>
        private void GetHttpContextData(IAuditScope scope)
        {
            if (_httpContextAccessor.HttpContext != null)
            {
                var request = _httpContextAccessor.HttpContext.Request;
                scope.Event.CustomFields["RequestPath"] = $"{request.Path}{request.QueryString}";
                scope.Event.CustomFields["RequestMethod"] = request.Method;
            }
        }

        private string GetCurrentUser()
        {
            return _nameProvider.GetIXLALIXName();
        }

        private string GetClientIp()
        {
            // Falls back to Unknown when there is no request or no remote address.
            return _httpContextAccessor.HttpContext?.Connection.RemoteIpAddress?.ToString() ?? "Unknown";
        }

        /// <summary>
        /// Unlike the deletion variant, the target and custom fields are attached only after
        /// createAction returns, with the object in New and Old null. A throwing action leaves no
        /// event.
        /// </summary>
        public async Task LogCreationAuditEventAsync(
            string eventType,
            object createdObject,
            Action createAction,
            string action,
            string comment = "",
            string user = null)
        {
            if (user == null)
            {
                user = GetCurrentUser();
            }

            var auditEvent = new AuditEvent
            {
                EventType = eventType,
                StartDate = DateTime.UtcNow,
            };

            // Execute the create action
            createAction();

            // Set target after creation to capture the created object state
            auditEvent.Target = new AuditTarget
            {
                Type = createdObject?.GetType().Name ?? "Unknown",
                Old = null,
                New = createdObject
            };

            auditEvent.CustomFields = new Dictionary<string, object>
            {
                ["Action"] = action,
                ["PerformedBy"] = user
            };

            if (!string.IsNullOrEmpty(comment))
            {
                auditEvent.Comments = new List<string> { comment };
            }

            auditEvent.EndDate = DateTime.UtcNow;
            auditEvent.Duration = (int)(auditEvent.EndDate.Value - auditEvent.StartDate).TotalMilliseconds;

            await SaveAuditEvent(auditEvent);
        }

        /// <summary>
        /// The caller supplies both states, and the target type is taken from the original object.
        /// editAction itself is not inspected, so updatedObject must already reflect the edit, or
        /// be the object the edit changes.
        /// </summary>
        public async Task LogEditAuditEventAsync(
            string eventType,
            object originalObject,
            object updatedObject,
            Action editAction,
            string action,
            string comment = "",
            string user = null)
        {
            if (user == null)
            {
                user = GetCurrentUser();
            }

            var auditEvent = new AuditEvent
            {
                EventType = eventType,
                StartDate = DateTime.UtcNow,
            };

            // Execute the edit action
            editAction();

            // Set target after edit to capture the updated object state
            auditEvent.Target = new AuditTarget
            {
                Type = originalObject?.GetType().Name ?? "Unknown",
                Old = originalObject,
                New = updatedObject
            };

            auditEvent.CustomFields = new Dictionary<string, object>
            {
                ["Action"] = action,
                ["PerformedBy"] = user
            };

            if (!string.IsNullOrEmpty(comment))
            {
                auditEvent.Comments = new List<string> { comment };
            }

            auditEvent.EndDate = DateTime.UtcNow;
            auditEvent.Duration = (int)(auditEvent.EndDate.Value - auditEvent.StartDate).TotalMilliseconds;

            await SaveAuditEvent(auditEvent);
        }
        

    }


}
