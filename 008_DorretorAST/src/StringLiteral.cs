namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An string literal.
    /// </summary>
    [Serializable]
    public class StringLiteral : Expression
    {
        private string _text;
        private List<DollarSignExpansion> _expressions;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringLiteral"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="expressions">The collection of dollar sign expansions.</param>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The source parser rule context.</param>
        public StringLiteral(
            string text,
            List<DollarSignExpansion> expressions,
            Position specifiedPosition = null,
            Node parent = null,
            Antlr4.Runtime.ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Each expansion is reparented to the literal. The list itself must not be null, or
            // this line throws.
            expressions.ForEach(c => c.Parent = this);
            Text = text;
            // The caller's list is stored without copying, so later changes to that list show up
            // in this node, including in its equality and hash.
            InterpolatedExpressions = expressions;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            private set
            {
                _text = value;
            }
        }

        /// <summary>
        /// Gets the dollar sign expansions.
        /// </summary>
        public List<DollarSignExpansion> InterpolatedExpressions
        {
            get
            {
                return _expressions;
            }
            private set
            {
                _expressions = value;
            }
        }

        /// <summary>
        /// Gets the exposed text.
        /// </summary>
        /// <returns>The exposed text.</returns>
        public override string GetText()
        {
            // Returns the stored text as it is; the expansions are not applied to it.
            return Text;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is StringLiteral other)
            {
                if (Text != other.Text)
                {
                    return false;
                }

                // After the constructor this list cannot be null, because ForEach would already
                // have thrown. This branch only covers the case where the list is set to null some
                // other way.
                if (InterpolatedExpressions == null)
                {
                    return InterpolatedExpressions == null &&
                        other.InterpolatedExpressions == null;
                }

                // Expansions must match in number and order. SequenceEqual throws if the other
                // literal's list is null.
                return InterpolatedExpressions.SequenceEqual(other?.InterpolatedExpressions);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            var hashCode = -1186002987;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Text);
            // Each expansion adds hash*31, so the list's order does not affect the hash even
            // though Equals is order-sensitive. That is allowed, since equal lists still hash
            // alike. Integer overflow wraps in the default unchecked context.
            InterpolatedExpressions.ForEach(c => hashCode += c.GetHashCode() * 31);
            return hashCode;
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(StringLiteral left, StringLiteral right)
        {
            // Null-safe through the default comparer.
            return EqualityComparer<StringLiteral>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(StringLiteral left, StringLiteral right)
        {
            return !(left == right);
        }
    }
}
