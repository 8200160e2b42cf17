namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An star/slash operator.
    /// </summary>
    [Serializable]
    public class StarSlashOperator : Expression, IExpressionOperator
    {
        private ExpressionOperator _operator;

        /// <summary>
        /// Initializes a new instance of the <see cref="StarSlashOperator"/> class.
        /// </summary>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The source parser rule context.</param>
        public StarSlashOperator(
            Position specifiedPosition = null,
            Node parent = null,
            QlikParser.StarSlashOperatorContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // The operator is derived from the parser context. Whether a null context, which the
            // parameter default allows, is accepted depends on ToOperator.
            Operator = ToOperator(context);
        }

        /// <summary>
        /// Gets the expression operator.
        /// </summary>
        public ExpressionOperator Operator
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
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is StarSlashOperator other)
            {
                // Two star/slash nodes are equal when they carry the same operator value, wherever
                // they appear in the source.
                return Operator == other.Operator;
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // Hashes only the operator value, matching Equals.
            return -1325466666 + Operator.GetHashCode();
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(StarSlashOperator left, StarSlashOperator right)
        {
            // Null-safe through the default comparer.
            return EqualityComparer<StarSlashOperator>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(StarSlashOperator left, StarSlashOperator right)
        {
            return !(left == right);
        }
    }
}
