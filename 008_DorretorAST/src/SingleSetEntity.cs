namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    using Antlr4.Runtime;

    /// <summary>
    /// An single set. e.g. $(alt)
    /// </summary>
    [Serializable]
    public class SingleSetEntity : SetExpression
    {
        private SetIdentifier _setIdentifier;
        private SetModifier _setModifier;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SingleSetEntity"/> class.
        /// </summary>
        /// <param name="setIdentifier">The set identifier.</param>
        /// <param name="setModifier">The set modifier.</param>
        /// <param name="parent">the parent node.</param>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="context">The source parser rule context.</param>
        public SingleSetEntity(
            SetIdentifier setIdentifier = null,
            SetModifier setModifier = null,
            Position specifiedPosition = null,
            Node parent = null,
            ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Both parts are optional, so each is reparented only when present, and a missing
            // identifier or modifier stays null.
            if (setIdentifier != null)
            {
                setIdentifier.Parent = this;
            }

            if (setModifier != null)
            {
                setModifier.Parent = this;
            }

            SetIdentifier = setIdentifier;
            SetModifier = setModifier;
        }

        /// <summary>
        /// Gets the <see cref="SetIdentifier"/>. eg. $, $1, $_1 ..
        /// </summary>
        public SetIdentifier SetIdentifier
        {
            get
            {
                return _setIdentifier;
            }

            private set
            {
                _setIdentifier = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="SetModifier"/>. eg. (alt).
        /// </summary>
        public SetModifier SetModifier
        {
            get
            {
                return _setModifier;
            }

            private set
            {
                _setModifier = value;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is SingleSetEntity other)
            {
                // Both parts must match, and a null part equals only a null part. The
                // null-conditional on other is never needed, because the type pattern has already
                // excluded null.
                return EqualityComparer<SetIdentifier>.Default.Equals(SetIdentifier, other?.SetIdentifier) &&
                    EqualityComparer<SetModifier>.Default.Equals(SetModifier, other?.SetModifier);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // Combines the two part hashes in order, for example (-617384854 + h1) * -1521134295 +
            // h2. Swapping the identifier and modifier hashes gives a different result. A null
            // part contributes 0.
            return ((-617384854 + EqualityComparer<SetIdentifier>.Default.GetHashCode(SetIdentifier)) * -1521134295) + EqualityComparer<SetModifier>.Default.GetHashCode(SetModifier);
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(SingleSetEntity left, SingleSetEntity right)
        {
            // Null-safe through the default comparer.
            return EqualityComparer<SingleSetEntity>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(SingleSetEntity left, SingleSetEntity right)
        {
            return !(left == right);
        }
    }
}
