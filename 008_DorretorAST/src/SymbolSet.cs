namespace Dorretor.AST;

/// <summary>
/// The type of symbol used for a variable name
/// </summary>
public enum SymbolSet
{
    /// <summary>
    /// INTEGER comes first, so it is the default value of an uninitialised SymbolSet.
    /// </summary>
    INTEGER,
    DOLLAR,
    DOLLAR_NUMBER,
    DOLLAR_UNDER_NUMBER
}
