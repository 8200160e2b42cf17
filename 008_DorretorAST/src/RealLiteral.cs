/*
 * A numeric literal node whose text is parsed as a double. The text is read with the invariant
 * culture, so "1.5" gives 1.5 whatever the current culture. Text that is not a number makes the
 * constructor throw a FormatException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class RealLiteral : Expression
    {
        public RealLiteral(string valueText, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            Value = double.Parse(valueText, CultureInfo.InvariantCulture.NumberFormat);
        }

        public double Value { get; }

        public override bool Equals(object obj)
        {
            // Values are compared with ==, so literals holding NaN are never equal, even to
            // themselves.
            return obj is RealLiteral literal && (Value == literal.Value);
        }

        public bool Equals(RealLiteral other)
        {
            // The != here goes through EqualityComparer, which returns before calling Equals when
            // one side is null. A null argument therefore gives false without recursing.
            return other != (RealLiteral) null && (Value == other.Value);
        }

        protected override int ComputeHashCode()
        {
            return (-1937169414 + Value.GetHashCode());
        }

        public static bool operator ==(RealLiteral left, RealLiteral right)
        {
            return EqualityComparer<RealLiteral>.Default.Equals(left, right);
        }

        public static bool operator !=(RealLiteral left, RealLiteral right)
        {
            return !(left == right);
        }
    }
}
