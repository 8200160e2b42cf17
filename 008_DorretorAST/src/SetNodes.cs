/*
 * Set-analysis nodes: an identifier given by name, a chain of element sets joined by one set
 * operator, and a numeric search made of unary comparisons. As elsewhere in the tree, each
 * constructor points every child it receives at the new node through Parent. Equality and hash
 * codes use only content, list order included, so the same children in another order make a
 * different node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>A set identifier given by name (alternate state or bookmark).</summary>
    [Serializable]
    public class NameSetIdentifier : SetIdentifier
    {
        public NameSetIdentifier(Name name, Position specifiedPosition = null, Node parent = null, QlikParser.SetIdentifierContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // name must not be null, or setting its Parent throws.
            name.Parent = this;
            Name = name;
        }

        public Name Name { get; }

        public override bool Equals(object obj) => obj is NameSetIdentifier other && EqualityComparer<Name>.Default.Equals(Name, other.Name);

        protected override int ComputeHashCode() => 1257146522 + EqualityComparer<Name>.Default.GetHashCode(Name);
    }

    /// <summary>Element sets combined by + - * / .</summary>
    [Serializable]
    public class MultipleElementSetExpression : ElementSetExpression
    {
        public MultipleElementSetExpression(SetOperator op, List<ElementSetExpression> elementSetExpressions, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // A null list throws here; an empty list is accepted and gives a node with no element
            // sets.
            elementSetExpressions.ForEach(e => e.Parent = this);
            // A single operator applies between all the listed sets, so a mixed chain such as A +
            // B - C needs more than one node.
            Operator = op;
            ElementSetExpressions = elementSetExpressions;
        }

        public SetOperator Operator { get; }

        public List<ElementSetExpression> ElementSetExpressions { get; }

        /// <summary>Any token other than PLUS, MINUS or STAR is read as DIVISION.</summary>
        public static SetOperator ToOperator(IToken token) =>
            token.Type switch
            {
                QlikLexer.PLUS => SetOperator.ADDITION,
                QlikLexer.MINUS => SetOperator.SUBTRACTION,
                QlikLexer.STAR => SetOperator.MULTIPLICATION,
                _ => SetOperator.DIVISION
            };

        /// <summary>
        /// Requires the same operator and the same sets in the same order; {A, B} and {B, A}
        /// differ.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is MultipleElementSetExpression other && Operator == other.Operator && ElementSetExpressions.SequenceEqual(other.ElementSetExpressions);

        protected override int ComputeHashCode()
        {
            // Seeded with the operator's hash, then each set is folded in order; an empty list
            // leaves only the seed plus the operator hash.
            var hashCode = -1926478140 + Operator.GetHashCode();
            ElementSetExpressions.ForEach(e => hashCode = hashCode * -1521134295 + e.GetHashCode());
            return hashCode;
        }
    }

    /// <summary>A numeric search such as &gt;=2020 &lt;2025.</summary>
    [Serializable]
    public class NumericSearch : Element
    {
        public NumericSearch(List<UnaryNumericExpression> searches, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // The summary's ">=2020 <2025" is two entries in Searches, one per comparison.
            searches.ForEach(s => s.Parent = this);
            Searches = searches;
        }

        public List<UnaryNumericExpression> Searches { get; }

        /// <summary>
        /// Order-sensitive, like the other list nodes.
        /// </summary>
        public override bool Equals(object obj) => obj is NumericSearch other && Searches.SequenceEqual(other.Searches);

        protected override int ComputeHashCode()
        {
            var hashCode = 583020481;
            Searches.ForEach(s => hashCode = hashCode * -1521134295 + s.GetHashCode());
            return hashCode;
        }
    }
}
