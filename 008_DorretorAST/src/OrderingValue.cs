namespace Dorretor.AST;

/// <summary>
/// The ordering of the result
/// </summary>
public enum OrderingValue
{
    /// <summary>
    /// UNSPECIFIED is last, so it is not the default value of an uninitialised field.
    /// </summary>
    DESCENDING,
    ASCENDING,
    REVERSE,
    A2Z,
    Z2A,
    ORIGINAL,
    UNSPECIFIED
}
