/*
 * An AST node for a plus or minus operator. Expression.ToOperator reads the operator kind from the
 * parse context, and equality and hashing depend only on that kind, so two operators at different
 * positions compare equal.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class PlusMinusOperator : Expression, IExpressionOperator
    {
        public PlusMinusOperator(Position specifiedPosition = null, Node parent = null,
            QlikParser.PlusMinusOperatorContext context = null)
            : base(specifiedPosition, parent, context)
        {
            Operator = Expression.ToOperator(context);
        }

        public ExpressionOperator Operator { get; }

        public override bool Equals(object obj)
        {
            return obj is PlusMinusOperator op && (Operator == op.Operator);
        }

        protected override int ComputeHashCode()
        {
            return (-2113050332 + Operator.GetHashCode());
        }

        public static bool operator ==(PlusMinusOperator left, PlusMinusOperator right)
        {
            // EqualityComparer.Default deals with nulls before calling Equals: two null references
            // are equal, and one null is unequal to any instance.
            return EqualityComparer<PlusMinusOperator>.Default.Equals(left, right);
        }

        public static bool operator !=(PlusMinusOperator left, PlusMinusOperator right)
        {
            return !(left == right);
        }
    }
}
