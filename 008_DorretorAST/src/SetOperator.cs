namespace Dorretor.AST;

/// <summary>
/// The operation between two sets
/// </summary>
public enum SetOperator
{
    /// <summary>
    /// Operators that combine two sets, kept apart from ExpressionOperator.
    /// </summary>
    ADDITION,
    SUBTRACTION,
    MULTIPLICATION,
    DIVISION
}
