/*
 * Abstract base for function-call nodes. It takes a QlikId as the function name and makes itself
 * that id's parent, and GetName returns the id's text.
 */
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public abstract class QlikFunction : Expression
    {
        public QlikFunction(QlikId id, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            id.Parent = this;
            Id = id;
        }

        public QlikId Id { get; protected set; }

        public override string GetName()
        {
            return Id.Id;
        }
    }
}
