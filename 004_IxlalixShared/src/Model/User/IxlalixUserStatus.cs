/*
 * User statuses; NEW and ACTIVE are aliases of Created and Validated.
 */
namespace Ixlalix.Shared.Model.User;

public enum IxlalixUserStatus
{
    Created,
    Validated,
    Quarantined,
    Deleted,
    NEW = Created,
    ACTIVE = Validated
}
