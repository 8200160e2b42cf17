/*
 * Execution modes, numbered 0 to 2 by declaration order because no values are set.
 */
namespace Ixlalix.Shared.Enums;

public enum ExecutionMode
{
    Service,
    Process,
    Mixed
}
