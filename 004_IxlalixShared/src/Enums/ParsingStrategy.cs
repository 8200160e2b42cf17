/*
 * Parsing strategies. Parser and Error alias PARSER and ERROR, while Failed keeps a value of its
 * own.
 */
namespace Ixlalix.Shared.Enums;

public enum ParsingStrategy
{
    PARSER,
    SCANNER,
    ERROR,
    None,
    Dynamic,
    Failed,
    BaseExpressionMathFunctionsMasterItems,
    SqRvFunction,
    Parser = PARSER,
    Error = ERROR
}
