/*
 * Keyword node with no state of its own: every instance equals every other, and its hash comes
 * from the fixed string that GetName returns.
 */
using System;
using System.Collections.Generic;
using Dorretor;

namespace Dorretor.AST
{
    public class DistinctKeyword : Keyword
    {
        /// Constructors.
        public DistinctKeyword(Position specifiedPosition = null, Node parent = null, Antlr4.Runtime.ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }

        /// <summary>
        /// Any DistinctKeyword matches, whatever its position or parent. The hash stays consistent
        /// with this because GetName returns the same string for every instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DistinctKeyword;
        }

        protected override int ComputeHashCode()
        {
            return GetName().GetHashCode();
        }

        public static bool operator ==(DistinctKeyword left, DistinctKeyword right)
        {
            return EqualityComparer<DistinctKeyword>.Default.Equals(left, right);
        }

        public static bool operator !=(DistinctKeyword left, DistinctKeyword right)
        {
            return !(left == right);
        }

        public override string GetName()
        {
            return "UNREADABLE_KEYWORD_NAME";
        }
    }
}
