/*
 * Set identifier with no content: every instance equals every other, whatever its position or
 * parent.
 */
using System;
using System.Collections.Generic;

using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class EmptySetIdentifier : SetIdentifier
    {
        /// Constructors.
        public EmptySetIdentifier(Position specifiedPosition = null, Node parent = null, QlikParser.SetIdentifierContext context = null) : base(specifiedPosition, parent, context)
        { 
        }

        public override bool Equals(object obj)
        {
            return obj is EmptySetIdentifier;
        }

        /// <summary>
        /// A constant hash fits Equals, because all instances compare equal and so must share one
        /// hash.
        /// </summary>
        protected override int ComputeHashCode()
        {
            return 0;
        }

        /// <summary>
        /// The default comparer returns true for two nulls and false when only one side is null;
        /// otherwise it falls back to Equals.
        /// </summary>
        public static bool operator ==(EmptySetIdentifier left, EmptySetIdentifier right)
        {
            return EqualityComparer<EmptySetIdentifier>.Default.Equals(left, right);
        }

        public static bool operator !=(EmptySetIdentifier left, EmptySetIdentifier right)
        {
            return !(left == right);
        }
    }
}
