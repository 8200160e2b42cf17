namespace Ixlalix.Shared.Enums;

/// <summary>
/// Three states a dimension reference can take; Missing keeps unresolved references listable.
/// </summary>
public enum DimensionType
{
    Named,
    Calculated,
    Missing
}
