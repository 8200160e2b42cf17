using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>
    /// An AST node for a relational operator. Expression.ToOperator reads the operator kind from
    /// the parse context, and equality and hashing use only that kind, so operators from different
    /// places in the text compare equal.
    /// </summary>
    [Serializable]
    public class RelationalOperator : Expression, IExpressionOperator
    {
        public RelationalOperator(Position specifiedPosition = null, Node parent = null, 
            QlikParser.RelationalOperatorContext context = null)
            : base(specifiedPosition, parent, context)
        {
            Operator = Expression.ToOperator(context);
        }

        public ExpressionOperator Operator { get; }
        public override bool Equals(object obj)
        {
            return obj is RelationalOperator op && (Operator == op.Operator);
        }

        protected override int ComputeHashCode()
        {
            return (-1444762713 + Operator.GetHashCode());
        }
        /// <summary>
        /// EqualityComparer.Default deals with nulls first: two null references are equal, and one
        /// null never equals an instance.
        /// </summary>
        public static bool operator ==(RelationalOperator left, RelationalOperator right)
        {
            return EqualityComparer<RelationalOperator>.Default.Equals(left, right);
        }

        public static bool operator !=(RelationalOperator left, RelationalOperator right)
        {
            return !(left == right);
        }
    }
}
