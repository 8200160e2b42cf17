/*
 * Defines three AST nodes with value equality: a numeric operand with an optional leading
 * operator, an operator node whose value is read from a unary numeric parse context, and the star
 * wildcard element. Each node overrides Equals and ComputeHashCode to compare content rather than
 * references. Its == and != go through EqualityComparer<T>.Default, which treats two nulls as
 * equal and a single null as unequal, and otherwise calls Equals.
 */
using Antlr4.Runtime;
using Dorretor.AST;
using System;
using System.Collections.Generic;

namespace Dorretor.AST
{
    [Serializable()]
    public class UnaryNumericExpression : NumericExpression
    {
        private NumericOperator operatr;
        private Expression expression;

        /// <summary>
        /// The operand is required because its Parent is set unconditionally, while the operator
        /// may be null. Both children are reparented to this node before being stored.
        /// </summary>
        public UnaryNumericExpression
            (
            NumericOperator op, Expression expression,
            Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null
            ) : base(specifiedPosition, parent, context)
        {
            if (op != null)
                op.Parent = this;

            expression.Parent = this;

            Operator = op;
            Expression = expression;
        }
        public NumericOperator Operator { get => operatr; private set => operatr = value; }

        public Expression Expression { get => expression; private set => expression = value; }

        /// <summary>
        /// For example, an operator whose text is &lt; with an operand 5 gives "&lt; 5". With no
        /// operator the result is the operand's text alone, or empty when the operand is null.
        /// </summary>
        public override string GetText() =>
            Operator == null ? Expression?.GetText() ?? string.Empty : $"{Operator.GetText()} {Expression.GetText()}";

        public override bool Equals(object obj)
        {
            return obj is UnaryNumericExpression expression &&
                Operator == expression.Operator &&
                   EqualityComparer<Expression>.Default.Equals(Expression, expression.Expression);
        }

        protected override int ComputeHashCode()
        {
            int hashCode = -415820240;
            // If Operator is null, the lifted sum is null and the running hash becomes -1 before
            // the operand's hash is mixed in.
            hashCode = (hashCode + Operator?.GetHashCode()) ?? -1;
            hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Expression);
            return hashCode;
        }

        public static bool operator ==(UnaryNumericExpression left, UnaryNumericExpression right)
        {
            return EqualityComparer<UnaryNumericExpression>.Default.Equals(left, right);
        }

        public static bool operator !=(UnaryNumericExpression left, UnaryNumericExpression right)
        {
            return !(left == right);
        }
    }

    [Serializable()]
    public class UnaryNumericOperator : Expression, IExpressionOperator
    {
        private ExpressionOperator op;

        public UnaryNumericOperator
            (
            Position specifiedPosition = null, Node parent = null, QlikParser.UnaryNumericExprContext context = null
            ) : base(specifiedPosition, parent, context)
        {
            // The operator value is derived from the parse context once, at construction, and
            // never changes afterwards.
            Operator = ToOperator(context);
        }

        public ExpressionOperator Operator { get => op; private set => op = value; }

        public override bool Equals(object obj)
        {
            return obj is UnaryNumericOperator @operator &&
                   Operator == @operator.Operator;
        }

        protected override int ComputeHashCode()
        {
            int hashCode = -2143411836;
            hashCode = hashCode + Operator.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(UnaryNumericOperator left, UnaryNumericOperator right)
        {
            return EqualityComparer<UnaryNumericOperator>.Default.Equals(left, right);
        }

        public static bool operator !=(UnaryNumericOperator left, UnaryNumericOperator right)
        {
            return !(left == right);
        }
    }

    //     : STAR
    public class Wildcard : Element
    {
        public Wildcard
           (
            Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null
           ) : base(specifiedPosition, parent, context)
        {
        }


        /// <summary>
        /// Every Wildcard equals every other regardless of position, so the constant hash 0 keeps
        /// equal instances hashing alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Wildcard;
        }

        protected override int ComputeHashCode()
        {
            return 0;
        }
        public static bool operator ==(Wildcard left, Wildcard right)
        {
            return EqualityComparer<Wildcard>.Default.Equals(left, right);
        }

        public static bool operator !=(Wildcard left, Wildcard right)
        {
            return !(left == right);
        }
    }
}
