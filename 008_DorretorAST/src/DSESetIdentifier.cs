/*
 * Wraps a dollar-sign expansion as a set identifier node, adopts it as a child, and compares two
 * such identifiers by that expansion alone.
 */
using System;
using System.Collections.Generic;

using Dorretor;

namespace Dorretor.AST
{
    [Serializable]
    public class DSESetIdentifier : SetIdentifier
    {
        /// <summary>
        /// A null dse throws a NullReferenceException at the Parent assignment, so an expansion is
        /// required.
        /// </summary>
        public DSESetIdentifier(DollarSignExpansion dse, Position specifiedPosition = null, Node parent = null, QlikParser.SetIdentifierContext context = null) : base(specifiedPosition, parent, context)
        {
            dse.Parent = this;
            DSE = dse;
        }

        public DollarSignExpansion DSE { get; private set; }

        /// <summary>
        /// Position, parent and context are not compared, so two identifiers at different places
        /// with equal expansions are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DSESetIdentifier other && EqualityComparer<DollarSignExpansion>.Default.Equals(DSE, other.DSE);
        }

        protected override int ComputeHashCode()
        {
            return -763236041 + EqualityComparer<DollarSignExpansion>.Default.GetHashCode(DSE);
        }

        public static bool operator ==(DSESetIdentifier left, DSESetIdentifier right)
        {
            return EqualityComparer<DSESetIdentifier>.Default.Equals(left, right);
        }

        public static bool operator !=(DSESetIdentifier left, DSESetIdentifier right)
        {
            return !(left == right);
        }
    }
}
