/*
 * A node holding an ordered list of field selections, each adopted as a child. Two modifiers are
 * equal when their selections match in order. The hash folds each selection's hash into a seed, so
 * two modifiers with empty lists are equal and both hash to the seed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class SetModifier : Node
    {
        public SetModifier(List<FieldSelection> fieldSelections, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // fieldSelections must not be null, because ForEach is called on it directly.
            fieldSelections.ForEach(child => child.Parent = this);
            FieldSelections = fieldSelections;
        }

        public List<FieldSelection> FieldSelections { get; }

        public override bool Equals(object obj)
        {
            return obj is SetModifier modifier && FieldSelections.SequenceEqual(modifier.FieldSelections);
        }

        protected override int ComputeHashCode()
        {
            var hashCode = -2067105040;
            // Each step multiplies the running hash before adding a child's hash, so the same
            // selections in another order usually hash differently.
            FieldSelections.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(SetModifier left, SetModifier right)
        {
            return EqualityComparer<SetModifier>.Default.Equals(left, right);
        }

        public static bool operator !=(SetModifier left, SetModifier right)
        {
            return !(left == right);
        }
    }
}
