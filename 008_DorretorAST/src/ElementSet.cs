/*
 * Abstract serializable base that ElementList and ElementFunction extend; it only forwards
 * position, parent and context to Node.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class ElementSet : Node
    {
        /// Constructors.
        public ElementSet(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }
    }
}
