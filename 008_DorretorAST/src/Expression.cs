/*
 * Abstract base for expression nodes. It also maps a parser rule context to an ExpressionOperator
 * by checking which operator tokens the context contains directly.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class Expression : Element
    {
        /// Constructors.
        public Expression(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }

        /// <summary>
        /// Tests for tokens in a fixed order and returns the first match, falling back to UNKNOWN;
        /// a null ctx throws at the first GetToken call. GetToken(type, 0) returns the first direct
        /// child terminal of that type or null, so only tokens directly under ctx count.
        /// </summary>
        public static ExpressionOperator ToOperator(ParserRuleContext ctx)
        {
            // Two-token operators are checked before single tokens. With LT and EQ present the
            // result is LESS_OR_EQUAL, whereas testing LT alone first would return LESS.
            if (ctx.GetToken(QlikParser.LT, 0) != null && ctx.GetToken(QlikParser.EQ, 0) != null)
            {
                return ExpressionOperator.LESS_OR_EQUAL;
            } 
            else if (ctx.GetToken(QlikParser.GT, 0) != null && ctx.GetToken(QlikParser.EQ, 0) != null) 
            {
                return ExpressionOperator.GREATER_OR_EQUAL;
            } 
            else if (ctx.GetToken(QlikParser.LT, 0) != null && ctx.GetToken(QlikParser.GT, 0) != null) 
            {
                return ExpressionOperator.DIFFERENT;
            } 
            else if (ctx.GetToken(QlikParser.PLUS, 0) != null) 
            {
                return ExpressionOperator.ADDITION;
            } 
            else if (ctx.GetToken(QlikParser.MINUS, 0) != null) 
            {
                return ExpressionOperator.SUBTRACTION;
            } 
            else if (ctx.GetToken(QlikParser.STAR, 0) != null) 
            {
                return ExpressionOperator.MULTIPLICATION;
            } 
            else if (ctx.GetToken(QlikParser.DIV, 0) != null) 
            {
                return ExpressionOperator.DIVISION;
            } 
            else if (ctx.GetToken(QlikParser.BAND, 0) != null) 
            {
                return ExpressionOperator.AND;
            } 
            else if (ctx.GetToken(QlikParser.BOR, 0) != null) 
            {
                return ExpressionOperator.OR;
            } 
            else if (ctx.GetToken(QlikParser.BXOR, 0) != null) 
            {
                return ExpressionOperator.XOR;
            } 
            else if (ctx.GetToken(QlikParser.LT, 0) != null) 
            {
                return ExpressionOperator.LESS;
            } 
            else if (ctx.GetToken(QlikParser.GT, 0) != null) 
            {
                return ExpressionOperator.GREATER;
            } 
            else if (ctx.GetToken(QlikParser.PRECEDES, 0) != null) 
            {
                return ExpressionOperator.PRECEDES;
            } 
            else if (ctx.GetToken(QlikParser.FOLLOWS, 0) != null) 
            {
                return ExpressionOperator.FOLLOWS;
            } 
            else if (ctx.GetToken(QlikParser.EQ, 0) != null) 
            {
                return ExpressionOperator.EQUAL;
            } 
            else if (ctx.GetToken(QlikParser.TWOPOINTS, 0) != null) 
            {
                return ExpressionOperator.CONCATENATION;
            } 
            else if (ctx.GetToken(QlikParser.LIKE, 0) != null) 
            {
                return ExpressionOperator.LIKE;
            } 
            else 
            {
                return ExpressionOperator.UNKNOWN;
            }
        }
    }
}
