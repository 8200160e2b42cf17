/*
 * Converts ANTLR tokens and rule contexts into Point and Position values and adds child lookups on
 * rule contexts. Token ends are computed rather than read: Point's + operator advances the token's
 * start over its text, so both line and column follow any newlines inside the token.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace Dorretor.AST
{ 
    public static class PositionExtensions
    {
        public static Point StartPoint(this IToken token)
        {
            return new Point(token.Line, token.Column);

        }
        public static Point EndPoint(this IToken token)
        {
            // For example, a token at 2:4 with text "abc" ends at 2:7, and a token whose text
            // contains a newline ends on a later line.
            return token.StartPoint() + token.Text;
        }
        public static bool HasChildren(this RuleContext rule)
        {
            return rule.ChildCount > 0;
        }

        /// <summary>
        /// Returns null rather than throwing when the rule has no children, and LastChild does the
        /// same.
        /// </summary>
        public static IParseTree FirstChild(this RuleContext rule)
        {
            if (rule.HasChildren())
            {
                return rule.GetChild(0);
            }
            return null;
        }
        public static IParseTree LastChild(this RuleContext rule)
        {
            if (rule.HasChildren())
            {
                return rule.GetChild(rule.ChildCount -1);
            }
            return null;
        }

        public static Position ToPosition(this ITerminalNode node, bool considerPosition = true)
        {
            // When considerPosition is false the caller gets null instead of a span.
            if (considerPosition)
            {
                return new Position(node.Symbol.StartPoint(), node.Symbol.EndPoint());
            }
            return null;
        }

        /// <summary>
        /// The span from the first to the last token of the rule (the first token when the rule
        /// matched none); null when considerPosition is false.
        /// </summary>
        public static Position ToPosition(this ParserRuleContext ctx, bool considerPosition = true)
        {
            if (considerPosition)
            {
                return new Position(ctx.Start.StartPoint(), (ctx.Stop ?? ctx.Start).EndPoint());
            }
            return null;
        }
    }
}
