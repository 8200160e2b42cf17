/*
 * Abstract base for keyword nodes such as DistinctKeyword; it adds nothing but a constructor that
 * forwards to Node.
 */
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public abstract class Keyword : Node
    {
        /// Constructors.
        public Keyword(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }
    }
}
