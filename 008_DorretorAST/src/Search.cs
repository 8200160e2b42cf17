/*
 * Abstract base for elements that wrap an optional inner Element. A given element is made a child
 * of the search, and a null one is stored as null.
 */
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public abstract class Search : Element
    {
        public Search(Element element = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            if (element != null)
            {
                element.Parent = this;
            }
            Element = element;
        }
        public Element Element { get; }
    }
}
