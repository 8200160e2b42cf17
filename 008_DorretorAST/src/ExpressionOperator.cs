namespace Dorretor.AST;

/// <summary>
/// The operation to perform on an expression
/// </summary>
public enum ExpressionOperator
{
    /// <summary>
    /// UNKNOWN comes first, so it is the default value of an uninitialised ExpressionOperator.
    /// </summary>
    UNKNOWN,

    ADDITION,
    SUBTRACTION,
    MULTIPLICATION,
    DIVISION,

    AND,
    OR,
    XOR,

    LESS,
    GREATER,
    LESS_OR_EQUAL,
    GREATER_OR_EQUAL,
    DIFFERENT,
    PRECEDES,
    FOLLOWS,
    EQUAL,

    CONCATENATION,
    LIKE,
}

// For fieldname =|+=|-=|/=|*= expression
public enum FieldSelectionOperator
{
    /// <summary>
    /// Each member matches one of the field assignment forms listed above, with ASSIGN for plain
    /// "=".
    /// </summary>
    ADD_ASSIGN,
    SUBTRACT_ASSIGN,
    MULTIPLY_ASSIGN,
    DIVIDE_ASSIGN,
    ASSIGN
}

/// <summary>
/// An interface for an element that implements a mathematical or logical operator
/// </summary>
public interface IExpressionOperator
{
    ExpressionOperator Operator { get; }
}
