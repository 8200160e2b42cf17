/*
 * The top node of an expression tree. It passes no parent or parse context to Node, and it keeps
 * the main Expression together with an optional OuterSetExpression. Equality compares both of them
 * and ignores position.
 */
using System;
using System.Collections.Generic;

namespace Dorretor.AST
{
    [Serializable]
    public class RootExpression : Node
    {
        public RootExpression(Expression root, OuterSetExpression outerSetExpression = null , Position specifiedPosition = null) : base(specifiedPosition, null, null)
        {
            // A root that is itself an OuterSetExpression is split: the outer node is kept as
            // OuterSetExpression, its inner expression becomes Expression, and the
            // outerSetExpression argument is not used. In that case the outer node, not the inner
            // expression, is the one whose Parent is set below.
            if (root is OuterSetExpression)
            {
                var outer = root as OuterSetExpression;
                OuterSetExpression = outer;
                Expression = outer.Expression;
            }
            else
            {
                Expression = root;
                OuterSetExpression = outerSetExpression;
            }
            // The root adopts its expression, so the tree can be walked from it.
            if (root != null)
                root.Parent = this;
        }
        public OuterSetExpression OuterSetExpression { get; }
        public Expression Expression { get; }

        public override bool Equals(object obj)
        {
            return obj is RootExpression expression && EqualityComparer<Expression>.Default.Equals(Expression, expression.Expression) && EqualityComparer<OuterSetExpression>.Default.Equals(OuterSetExpression, expression.OuterSetExpression);
        }

        protected override int ComputeHashCode()
        {
            // The two hashes are added together. Null parts add 0, so a root with no outer set
            // expression hashes from its expression alone.
            return -1489834557 + EqualityComparer<Expression>.Default.GetHashCode(Expression) + EqualityComparer<OuterSetExpression>.Default.GetHashCode(OuterSetExpression);
        }

        public static bool operator ==(RootExpression left, RootExpression right)
        {
            return EqualityComparer<RootExpression>.Default.Equals(left, right);
        }

        public static bool operator !=(RootExpression left, RootExpression right)
        {
            return !(left == right);
        }
    }
}
