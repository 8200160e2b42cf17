/*
 * Represents one node of a parsed expression tree for display, linked to its parent and children.
 * Fields, Measures, Variables, Names and HasIdentifiers are recomputed on every access. Each one
 * flattens the subtree rooted at this node and reads each node's NameIdentifier, so it reflects
 * Children as they stand at that moment. Nodes start collapsed.
 */
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels.Syntax;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.ViewModels
{
    public class ExpressionNodeViewModel
    {
        public ExpressionNodeViewModel?       Parent { get; set; }
        public ExpressionNodePosition         Position { get; set; }
        public ExpressionNodeOffset           Offset { get; set; }
        /// <summary>
        /// Id is the position text with commas turned into underscores; a Position that prints as
        /// "1,2" yields "1_2".
        /// </summary>
        public string                         Id => Position.ToString().Replace(',', '_');
        public string                         Name { get; set; } = "";
        public string                         Text { get; set; } = "";
        public string                         Type { get; set; } = "";
        public int                      Depth { get; set; } = -1;
        public List<ExpressionNodeViewModel>  Children { get; set; } = new List<ExpressionNodeViewModel>();
        public ExpressionIdentifierViewModel? NameIdentifier { get; set; }

        public ExpressionNodeMarkup?          Markup { get; set; }
        public string                         TypeLabel { get; set; } = "";
        public string                         Commentary { get; set; } = "";
        public ExpressionNode.ExpressionArmCount? ArmCount { get; init; }
        public bool                           Collapsed { get; set; } = true;

        /// <summary>
        /// Drops nodes without a NameIdentifier, so the filters below never see null.
        /// </summary>
        private IEnumerable<ExpressionIdentifierViewModel> NameIdentifiers => Flatten(new[] { this })
                                    .Select(x => x.NameIdentifier)
                                    .Where(id => id != null);

        /// <summary>
        /// Each list keeps one copy of each identifier text and sorts with the default string
        /// ordering, e.g. field identifiers B, A, B give A, B.
        /// </summary>
        public IEnumerable<string> Fields => NameIdentifiers
            .Where(x => x.IdentifierType == ExpressionIdentifier.Type.Field)
            .Select(x => x.Identifier)
            .Distinct()
            .OrderBy(x => x);
        public IEnumerable<string> Measures => NameIdentifiers
            .Where(x => x.IdentifierType == ExpressionIdentifier.Type.Measure)
            .Select(x => x.Identifier)
            .Distinct()
            .OrderBy(x => x);
        public IEnumerable<string> Variables => NameIdentifiers
            .Where(x => x.IdentifierType == ExpressionIdentifier.Type.Variable)
            .Select(x => x.Identifier)
            .Distinct()
            .OrderBy(x => x);
        public IEnumerable<string> Names => NameIdentifiers
            .Where(x => x.IdentifierType == ExpressionIdentifier.Type.Name)
            .Select(x => x.Identifier)
            .Distinct()
            .OrderBy(x => x);

        public bool HasIdentifiers => NameIdentifiers.Any();

        /// <summary>
        /// Recurses into each node's children before yielding the nodes themselves, so descendants
        /// come before their ancestors. The recursion goes as deep as the tree.
        /// </summary>
        private static IEnumerable<ExpressionNodeViewModel> Flatten(IEnumerable<ExpressionNodeViewModel> node)
            => node.SelectMany(c => Flatten(c.Children)).Concat(node);
    }
}
