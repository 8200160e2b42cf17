namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An string expression.
    /// </summary>
    [Serializable]
    public class StringExpression : Expression
    {
        private Expression _left;
        private StringOperator _operator;
        private Expression _right;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringExpression"/> class.
        /// </summary>
        /// <param name="op">The string operator.</param>
        /// <param name="left">The left expression.</param>
        /// <param name="right">The right expression.</param>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The source parser rule context.</param>
        public StringExpression(
            StringOperator op,
            Expression left,
            Expression right,
            Position specifiedPosition = null,
            Node parent = null,
            Antlr4.Runtime.ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // All three children are reparented before being stored. A null operator, left or
            // right throws here, so every string expression has all three parts.
            op.Parent = this;
            left.Parent = this;
            right.Parent = this;
            Operator = op;
            Left = left;
            Right = right;
        }

        /// <summary>
        /// Gets the left expression.
        /// </summary>
        public Expression Left
        {
            get
            {
                return _left;
            }

            private set
            {
                _left = value;
            }
        }

        /// <summary>
        /// Gets the string operator.
        /// </summary>
        public StringOperator Operator
        {
            get
            {
                return _operator;
            }

            private set
            {
                _operator = value;
            }
        }

        /// <summary>
        /// Gets the right expression.
        /// </summary>
        public Expression Right
        {
            get
            {
                return _right;
            }

            private set
            {
                _right = value;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is StringExpression other)
            {
                // Operator comparison uses StringOperator's overloaded ==, so it is by value. The
                // order matters: a op b is not equal to b op a.
                return Operator == other.Operator &&
                    EqualityComparer<Expression>.Default.Equals(Left, other.Left) &&
                    EqualityComparer<Expression>.Default.Equals(Right, other.Right);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // An order-sensitive combination of operator, left and right hashes. A null side
            // contributes 0 from the default comparer.
            return ((((1700424018 + Operator.GetHashCode()) * -1521134295) + EqualityComparer<Expression>.Default.GetHashCode(Left)) * -1521134295) + EqualityComparer<Expression>.Default.GetHashCode(Right);
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(StringExpression left, StringExpression right)
        {
            // Null-safe through the default comparer.
            return EqualityComparer<StringExpression>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(StringExpression left, StringExpression right)
        {
            return !(left == right);
        }
    }
}
