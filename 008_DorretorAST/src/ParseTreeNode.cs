/*
 * Builds a printable tree from an ANTLR parse tree: AddChild turns each child into a labelled
 * node, and MultiLineString walks the nodes depth first, writing one label per line.
 */
using System.Collections.Generic;
using System.Text;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace Dorretor.AST
{
    /// <summary>Display form of an ANTLR parse tree: rule names, and SYMBOL:text for tokens.</summary>
    public class ParseTreeNode
    {
        public ParseTreeNode(string label)
        {
            Label = label;
        }

        public string Label { get; }

        public List<ParseTreeNode> Children { get; } = new List<ParseTreeNode>();

        public void AddChild(IParseTree child, IVocabulary vocabulary)
        {
            // Rule contexts go through ToParseTree; terminals become a leaf labelled with the
            // token's symbolic name and text, such as "ID:Sales"; any other kind of child is
            // skipped without error.
            if (child is ParserRuleContext rule)
                Children.Add(rule.ToParseTree(vocabulary));
            else if (child is ITerminalNode terminal)
                Children.Add(new ParseTreeNode($"{vocabulary.GetSymbolicName(terminal.Symbol.Type)}:{terminal.GetText()}"));
        }

        /// <summary>One line per node, children indented by two spaces.</summary>
        public string MultiLineString()
        {
            var sb = new StringBuilder();
            Append(sb, string.Empty);
            return sb.ToString();
        }

        private void Append(StringBuilder sb, string indent)
        {
            // Lines end with '\n' on every platform; for example, a root "expr" with a leaf "ID:x"
            // gives "expr\n  ID:x\n".
            sb.Append(indent).Append(Label).Append('\n');
            foreach (var child in Children)
                child.Append(sb, indent + "  ");
        }
    }
}
