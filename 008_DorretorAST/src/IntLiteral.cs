/*
 * Integer literal expression holding a 64-bit value; both its text and its equality come from that
 * value alone.
 */
using System;
using System.Collections.Generic;

using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class IntLiteral : Expression
    {
        /// Constructors.
        public IntLiteral(long value, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        {
            Value = value;
        }

        public long Value { get; private set; }

        /// <summary>
        /// The text is rebuilt from Value, so it does not depend on the parser context; for
        /// example, Value 42 gives "42".
        /// </summary>
        public override string GetText()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Compares only Value, so literals at different positions with the same number are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is IntLiteral other && Value == other.Value;
        }

        protected override int ComputeHashCode()
        {
            return -1937169414 + Value.GetHashCode();
        }

        public static bool operator ==(IntLiteral left, IntLiteral right)
        {
            return EqualityComparer<IntLiteral>.Default.Equals(left, right);
        }

        public static bool operator !=(IntLiteral left, IntLiteral right)
        {
            return !(left == right);
        }
    }
}
