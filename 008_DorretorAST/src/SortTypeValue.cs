namespace Dorretor.AST;

/// <summary>
/// The type of values taken into account for the ordering in a set operation
/// </summary>
public enum SortTypeValue
{
    /// <summary>
    /// UNSPECIFIED is last, so the default value of this enum is NUMERIC.
    /// </summary>
    NUMERIC,
    TEXT,
    FREQUENCY,
    LOAD_ORDER,
    UNSPECIFIED
}
