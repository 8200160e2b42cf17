/*
 * Turns the parse tree's top-level expression context into a RootExpression, converting its inner
 * expression when present and passing null as the second argument.
 */
using Dorretor.AST;

namespace Dorretor.AST
{
    public static class ToASTTopLevelExtensions
    {
        public static RootExpression ToAst(
              this QlikParser.QlikExpressionContext node,
              bool considerPosition = true
            )
        {
            RootExpression root = new RootExpression(
                node.expression()?.ToAst(considerPosition), null,
                node.ToPosition(considerPosition)
            );
            return root;
        }
    }
}
