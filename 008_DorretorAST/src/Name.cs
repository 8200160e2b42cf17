/*
 * A dotted name node keeps its QlikId parts in order, sets each part's Parent to itself, and
 * rebuilds its text by joining the ids with dots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>A field or variable name: one id, or several joined by dots.</summary>
    [Serializable]
    public class Name : Expression
    {
        public Name(List<QlikId> ids, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            ids.ForEach(id => id.Parent = this);
            Ids = ids;
        }

        public List<QlikId> Ids { get; }

        /// <summary>
        /// For ids "Sales" and "Year" this gives "Sales.Year"; a single id gives that id alone, and
        /// an empty list gives "".
        /// </summary>
        public override string GetName() => string.Join(".", Ids.Select(id => id.Id));

        /// <summary>
        /// Order matters: "A.B" and "B.A" are different names.
        /// </summary>
        public override bool Equals(object obj) => obj is Name other && Ids.SequenceEqual(other.Ids);

        protected override int ComputeHashCode()
        {
            var hashCode = 1385396371;
            // Folds each id into the hash in order, starting from a fixed seed; an empty list
            // keeps the seed.
            Ids.ForEach(id => hashCode = hashCode * -1521134295 + id.GetHashCode());
            return hashCode;
        }
    }
}
