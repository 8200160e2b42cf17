namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// A set expression that consists of an element set
    /// e.g.
    ///     (h1)  where h1 <...>
    /// </summary>
    [Serializable]
    public class SingleElementSetExpression : ElementSetExpression
    {
        private ElementSet _elementSet;
        private bool _isComplement;

        /// <summary>
        /// Creates a new instance of the <see cref="SingleElementSetExpression"></see> class.
        /// </summary>
        /// <param name="elementSet">The <see cref="ElementSet"/>.</param>
        /// <param name="isComplement">The value indicates whether it is a complement.</param>
        /// <param name="specifiedPosition">The custom position.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The source parser rule context.</param>
        public SingleElementSetExpression(
            ElementSet elementSet,
            bool isComplement = false,
            Position specifiedPosition = null,
            Node parent = null,
            Antlr4.Runtime.ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // The element set is linked back to this node before it is stored, so a null element
            // set throws here rather than leaving a node with no child.
            elementSet.Parent = this;
            IsComplement = isComplement;
            ElementSet = elementSet;
        }

        /// <summary>
        /// Gets the <see cref="ElementSet"/>.
        /// </summary>
        public ElementSet ElementSet
        {
            get
            {
                return _elementSet;
            }
            private set
            {
                _elementSet = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is a complement.
        /// </summary>
        public bool IsComplement
        {
            get
            {
                return _isComplement;
            }
            private set
            {
                _isComplement = value;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is SingleElementSetExpression other)
            {
                // The element set and IsComplement are compared; position and parent are ignored.
                return IsComplement == other.IsComplement &&
                    EqualityComparer<ElementSet>.Default.Equals(ElementSet, other.ElementSet);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // The hash covers the same members that Equals compares, which keeps equal nodes
            // hashing alike.
            return unchecked((1064368309 + EqualityComparer<ElementSet>.Default.GetHashCode(ElementSet)) * -1521134295
                + IsComplement.GetHashCode());
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(SingleElementSetExpression left, SingleElementSetExpression right)
        {
            // Going through the default comparer handles null on either side: two nulls are equal,
            // and one null is unequal, without calling Equals on null.
            return EqualityComparer<SingleElementSetExpression>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(SingleElementSetExpression left, SingleElementSetExpression right)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(left == right);
        }
    }
}
