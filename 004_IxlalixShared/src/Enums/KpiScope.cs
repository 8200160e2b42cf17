namespace Ixlalix.Shared.Enums;

/// <summary>
/// Values follow declaration order, so All is 0 and the default.
/// </summary>
public enum KpiScope
{
    All,
    Base,
    User
}
