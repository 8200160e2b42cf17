/*
 * Abstract serializable Node subtype with no members of its own beyond a constructor that forwards
 * position, parent and parser context.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class ElementSetExpression : Node
    {
        /// Constructors.
        public ElementSetExpression(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }
    }
}
