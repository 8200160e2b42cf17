/*
 * Pairs an identifier's text with its ExpressionIdentifier.Type kind.
 */
using Ixlalix.Shared.Model.Syntax;

namespace Ixlalix.Shared.ViewModels
{
    public class IdentifierViewModel
    {
        public string Identifier { get; set; }
        public ExpressionIdentifier.Type Type { get; set; }
    }
}
