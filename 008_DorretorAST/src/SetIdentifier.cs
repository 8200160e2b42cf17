/*
 * Abstract Element base for set identifiers. Its constructor takes the parse context as a
 * SetIdentifierContext before passing it on.
 */
using System;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public abstract class SetIdentifier : Element
    {
        public SetIdentifier
            (Position specifiedPosition = null, Node parent = null, QlikParser.SetIdentifierContext context = null)
            : base(specifiedPosition, parent, context)
        {
        }
    }
}
