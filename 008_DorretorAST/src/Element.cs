/*
 * Abstract base for element nodes; it adds nothing to Node beyond forwarding position, parent and
 * parser context.
 */
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public abstract class Element : Node
    {
        /// Constructors.
        public Element(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }
    }
}
