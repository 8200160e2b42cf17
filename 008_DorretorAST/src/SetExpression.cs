/*
 * Abstract base node for set expressions. It adds no members and passes position, parent and parse
 * context straight to Node.
 */
using System;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class SetExpression : Node
    {
        public SetExpression
            (Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {

        }
    }
}
