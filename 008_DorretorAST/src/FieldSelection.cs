/*
 * Abstract serializable Node subtype whose only member is a name that subclasses may override and
 * callers may reassign.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class FieldSelection : Node
    {
        /// Constructors.
        public FieldSelection(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }

        public virtual Name Name { get; set; }
    }
}
