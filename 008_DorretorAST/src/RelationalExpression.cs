/*
 * A binary comparison node holding a left side, a RelationalOperator and a right side. The
 * constructor adopts all three, so none may be null. Equality ignores position and checks the
 * operator kind and both sides in place, which makes a < b differ from b < a. Unlike Left and
 * Right, Operator has a public setter.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class RelationalExpression : Expression
    {
        public RelationalExpression(RelationalOperator op, Expression left, Expression right, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            op.Parent = this;
            left.Parent = this;
            right.Parent = this;
            Left = left;
            Operator = op;
            Right = right;
        }
        public Expression Left { get; }
        public RelationalOperator Operator { get; set; }
        public Expression Right { get; }
        public override bool Equals(object obj)
        {
            // Operator == uses RelationalOperator's overload, so two operators match by kind
            // alone.
            return obj is RelationalExpression expression && (Operator == expression.Operator) && EqualityComparer<Expression>.Default.Equals(Left, expression.Left) && EqualityComparer<Expression>.Default.Equals(Right, expression.Right);
        }

        protected override int ComputeHashCode()
        {
            // The hash mixes the operator, then Left, then Right, following the order Equals
            // checks them.
            return (((1700424018 + Operator.GetHashCode()) * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Left))
                * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Right));
        }

        public static bool operator ==(RelationalExpression left, RelationalExpression right)
        {
            return EqualityComparer<RelationalExpression>.Default.Equals(left, right);
        }

        public static bool operator !=(RelationalExpression left, RelationalExpression right)
        {
            return !(left == right);
        }
    }
}
