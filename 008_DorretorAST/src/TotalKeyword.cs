/*
 * Represents the Total keyword with an optional list of names, each reparented to the keyword on
 * construction. Two keywords are equal when both lists are null, or when both hold equal names in
 * the same order.
 */
using Antlr4.Runtime;
using Dorretor.AST;
using System.Collections.Generic;
using System.Linq;

namespace Dorretor.AST
{
    public class TotalKeyword : Keyword
    {
        private List<Name> names;

        public TotalKeyword(List<Name> names = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        {
            names?.ForEach(c => c.Parent = this);
            Names = names;
        }

        public List<Name> Names { get => names; private set => names = value; }

        public override bool Equals(object obj)
        {
            return obj is TotalKeyword keyword &&
                   ((Names == null && keyword.Names == null) || (Names != null && keyword.Names != null && Names.SequenceEqual(keyword.Names)));
        }

        protected override int ComputeHashCode()
        {
            int hashCode = 1635486599;
            // Because ?? binds loosest, a null name resets the running hash to -1. A null or empty
            // list leaves the seed value.
            Names?.ForEach(c => hashCode = hashCode * -1521134295 + c?.GetHashCode() ?? -1);
            return hashCode;
        }

        public static bool operator ==(TotalKeyword left, TotalKeyword right)
        {
            return EqualityComparer<TotalKeyword>.Default.Equals(left, right);
        }

        public static bool operator !=(TotalKeyword left, TotalKeyword right)
        {
            return !(left == right);
        }

        public override string GetName() => "Total";
    }
}
