namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    using Antlr4.Runtime;

    /// <summary>
    /// A field selection with only a name specified
    /// </summary>
    [Serializable]
    public class SingleFieldSelection : FieldSelection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SingleFieldSelection"/> class.
        /// </summary>
        /// <param name="name">The specified name.</param>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The source parser rule context.</param>
        public SingleFieldSelection(
            Name name,
            Position specifiedPosition = null,
            Node parent = null,
            ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // The name is reparented to this node; a null name throws here.
            name.Parent = this;
            Name = name;
        }

        /// <summary>
        /// Gets the specified name.
        /// </summary>
        public override Name Name { get; set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is SingleFieldSelection other)
            {
                // Equality rests on the name alone; position and parent take no part.
                return EqualityComparer<Name>.Default.Equals(Name, other.Name);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // Mirrors Equals by hashing only the name. Because Name has a public setter, changing
            // it after the node is placed in a hashed collection can strand it there.
            return 539060726 + EqualityComparer<Name>.Default.GetHashCode(Name);
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(SingleFieldSelection left, SingleFieldSelection right)
        {
            // Null-safe through the default comparer; both null counts as equal.
            return EqualityComparer<SingleFieldSelection>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(SingleFieldSelection left, SingleFieldSelection right)
        {
            return !(left == right);
        }
    }
}
