/*
 * Defines syntax-tree nodes for numeric and logical operators, not, a set expression written
 * before an expression, the NODISTINCT keyword and date variables. Each constructor hands
 * position, parent and parser context to its base and points every child it receives at the new
 * node through Parent, so links run from child up to parent. Operator nodes read their kind from
 * the ANTLR context once, at construction. Equals compares only a node's own content (its operator
 * or its children), not position or parent, and ComputeHashCode hashes that same content, so
 * identical subtrees from different places compare equal.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>Base of the numeric (arithmetic) expressions.</summary>
    [Serializable]
    public abstract class NumericExpression : Expression
    {
        public NumericExpression(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
        }
    }

    /// <summary>+ - * / (and the comparison of a numeric search); the kind is read from the context.</summary>
    [Serializable]
    public class NumericOperator : Expression, IExpressionOperator
    {
        public NumericOperator(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Without a context there is nothing to read, so the kind is UNKNOWN; otherwise
            // ToOperator works it out from the context.
            Operator = context == null ? ExpressionOperator.UNKNOWN : ToOperator(context);
        }

        public ExpressionOperator Operator { get; }

        /// <summary>
        /// Only the operator kind counts: two "+" nodes at different positions are equal.
        /// </summary>
        public override bool Equals(object obj) => obj is NumericOperator op && Operator == op.Operator;

        /// <summary>
        /// Hashes only Operator, in line with Equals, so equal nodes hash alike.
        /// </summary>
        protected override int ComputeHashCode() => -1729876436 + Operator.GetHashCode();
    }

    /// <summary>Base of the logical expressions (and, or, xor, not).</summary>
    [Serializable]
    public abstract class LogicalExpression : Expression
    {
        public LogicalExpression(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
        }
    }

    /// <summary>and / or / xor.</summary>
    [Serializable]
    public class LogicalOperator : Expression, IExpressionOperator
    {
        public LogicalOperator(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Checked in the order AND, OR, XOR, and the first token found wins; a null context
            // turns every check into null and yields UNKNOWN, as does a context holding none of
            // the three.
            Operator = context?.GetToken(QlikParser.AND, 0) != null ? ExpressionOperator.AND
                : context?.GetToken(QlikParser.OR, 0) != null ? ExpressionOperator.OR
                : context?.GetToken(QlikParser.XOR, 0) != null ? ExpressionOperator.XOR
                : ExpressionOperator.UNKNOWN;
        }

        public ExpressionOperator Operator { get; }

        public override bool Equals(object obj) => obj is LogicalOperator op && Operator == op.Operator;

        protected override int ComputeHashCode() => 1232437690 + Operator.GetHashCode();
    }

    [Serializable]
    public class NotExpression : LogicalExpression
    {
        public NotExpression(Expression expression, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // expression must not be null: setting its Parent would throw a NullReferenceException
            // before anything is stored.
            expression.Parent = this;
            Expression = expression;
        }

        public Expression Expression { get; }

        public override bool Equals(object obj) => obj is NotExpression other && EqualityComparer<Expression>.Default.Equals(Expression, other.Expression);

        protected override int ComputeHashCode() => 1916217212 + EqualityComparer<Expression>.Default.GetHashCode(Expression);
    }

    /// <summary>A set expression written in front of an expression: {&lt;...&gt;} expression.</summary>
    [Serializable]
    public class OuterSetExpression : Expression
    {
        public OuterSetExpression(SetExpression setExpression, Expression expression, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Either part may be null here; only the non-null ones are re-parented.
            if (setExpression != null)
                setExpression.Parent = this;
            if (expression != null)
                expression.Parent = this;
            SetExpression = setExpression;
            Expression = expression;
        }

        public SetExpression SetExpression { get; }

        public Expression Expression { get; }

        /// <summary>
        /// EqualityComparer.Default treats two nulls as equal, so two nodes missing the same part
        /// can still match.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is OuterSetExpression other && EqualityComparer<SetExpression>.Default.Equals(SetExpression, other.SetExpression) && EqualityComparer<Expression>.Default.Equals(Expression, other.Expression);

        /// <summary>
        /// Combined as (seed + hash of the set expression) * multiplier + hash of the expression,
        /// so the order of the parts matters; a null part contributes 0.
        /// </summary>
        protected override int ComputeHashCode() =>
            (-649283725 + EqualityComparer<SetExpression>.Default.GetHashCode(SetExpression)) * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Expression);
    }

    /// <summary>Keyword NODISTINCT of Aggr.</summary>
    public class NoDistinctKeyword : Keyword
    {
        public NoDistinctKeyword(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
        }

        public override string GetName() => "NoDistinct";

        /// <summary>
        /// Any two NoDistinctKeyword nodes are equal, since the keyword has no content; the hash
        /// from the fixed name "NoDistinct" is the same for every instance, in keeping with that.
        /// </summary>
        public override bool Equals(object obj) => obj is NoDistinctKeyword;

        protected override int ComputeHashCode() => GetName().GetHashCode();
    }

    /// <summary>A date variable; QlikParserFacade.VerifyASTTree reports each one as a semantic issue.</summary>
    [Serializable]
    public class DateVariable : Expression
    {
        public DateVariable(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
        }

        /// <summary>
        /// Exposes the base's SpecifiedPosition under the name Position.
        /// </summary>
        public Position Position => SpecifiedPosition;
    }
}
