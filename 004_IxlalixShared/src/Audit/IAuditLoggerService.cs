/*
 * Contract for recording audit events around create, edit, delete and logout actions. Every method
 * takes an optional comment and a user, where null lets the implementation supply the current user
 * name.
 */
using Audit.Core;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.Shared.Audit;

public interface IAuditLoggerService
{
    Task LogAuditEventAsync(string eventType, object target, string action, string comment = "", string user = null);
    IAuditScope CreateAuditScope(string eventType, object target);

    // For Deleting users or rules:
    Task LogDeletionAuditEventAsync(string eventType, object deletedObject, Action deleteAction, string action, string comment = "", string user = null);
    Task LogDeletionAuditEventWithDeletedStateAsync<T>(string eventType, T deletedObject, Action deleteAction, string action, string comment = "", string user = null) where T : class;
    Task LogCreationAuditEventAsync(string eventType, object createdObject, Action createAction, string action, string comment = "", string user = null);
    /// <summary>
    /// A default interface method that forwards its arguments unchanged to
    /// LogCreationAuditEventAsync. Implementers need not define it, and it can be called only
    /// through an IAuditLoggerService reference, not through the class type.
    /// </summary>
    Task LogCreateAuditEventAsync(string eventType, object createdObject, Action createAction, string action, string comment = "", string user = null) => LogCreationAuditEventAsync(eventType, createdObject, createAction, action, comment, user);
    Task LogEditAuditEventAsync(string eventType, object originalObject, object updatedObject, Action editAction, string action, string comment = "", string user = null);
    Task LogLogoutAuditEventAsync(string eventType, IxlalixUser userToLogout, Action logoutAction, string action, string comment = "", string user = null);
}
