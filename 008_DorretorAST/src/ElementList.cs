/*
 * Element-set node holding an ordered list of elements, each adopted as a child; equality and
 * hashing follow the list items in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public class ElementList : ElementSet
    {
        /// Constructors.
        public ElementList(List<Element> elements, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        {
            elements.ForEach(c => c.Parent = this);
            Elements = elements;
        }

        public List<Element> Elements { get; private set; }

        public override bool Equals(object obj)
        {
            // SequenceEqual compares item by item using each element's Equals, so [x, y] and [y,
            // x] are unequal, while two empty lists are equal.
            return obj is ElementList other
                && Elements != null
                && other.Elements != null
                && Elements.SequenceEqual(other.Elements);
        }

        protected override int ComputeHashCode()
        {
            int hashCode = 1573927372;
            Elements?.ForEach(e => hashCode = hashCode * -1521134295 + EqualityComparer<Element>.Default.GetHashCode(e));
            return hashCode;
        }

        public static bool operator ==(ElementList left, ElementList right)
        {
            return EqualityComparer<ElementList>.Default.Equals(left, right);
        }

        public static bool operator !=(ElementList left, ElementList right)
        {
            return !(left == right);
        }
    }
}
