/*
 * Abstract serializable Node subtype with no state, only a constructor that forwards position,
 * parent and parser context to Node.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class FieldOnTheFly : Node
    {
        /// Constructors.
        public FieldOnTheFly(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }
    }
}
