/*
 * Walks and converts trees for the AST layer. Both ProcessDescendants overloads visit nodes in
 * pre-order, parent before children, one over ANTLR rule contexts and one over AST Nodes.
 * ToParseTree builds a ParseTreeNode from a rule context, and the remaining helpers wrap
 * expressions as named or numbered Parameters.
 */
using System;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace Dorretor.AST
{
    public static class ParserExtensions
    {
        public static void ProcessDescendants(this ParserRuleContext rule, Action<ParserRuleContext> operation, bool includingMe = true)
        {
            if (includingMe) operation(rule);
            // Only ParserRuleContext children are visited, so terminal tokens are skipped. The
            // recursive call leaves includingMe at its default, so only the starting rule can be
            // left out.
            rule.children?.Where(it => it is ParserRuleContext).Select(it => it as ParserRuleContext).ToList().ForEach(child => child.ProcessDescendants(operation));
        }
        public static void ProcessDescendants(this Node node, Action<Node> operation, bool includingMe = true)
        {
            if (includingMe) operation(node);
            foreach (var child in node.Children)
                child.ProcessDescendants(operation);
        }

        public static ParseTreeNode ToParseTree(this ParserRuleContext node, IVocabulary vocabulary)
        {
            // The node is named by its type with "Context" removed, so PlusMinusOperatorContext
            // becomes PlusMinusOperator. Children are added only when the children collection is a
            // List<IParseTree>.
            var treeNode = new ParseTreeNode(node.GetType().Name.Replace("Context", string.Empty));
            (node.children as System.Collections.Generic.List<IParseTree>)?.ForEach(child => treeNode.AddChild(child, vocabulary));
            return treeNode;
        }

        /// <summary>Names an argument: the expression becomes the argument of a Parameter.</summary>
        public static Parameter RenameExpr(this Expression expression, string name)
        {
            // Position and parse-tree node are read with ?., so a null expression gives nulls for
            // both.
            return new Parameter(name, expression, expression?.SpecifiedPosition, null, expression?.ParseTreeNode);
        }

        /// <summary>The parameter names of a $(name(arguments)) expansion: $1, $2, ...</summary>
        public static string GetParameter(int index)
        {
            // Index is zero-based: 0 gives "$1" and 2 gives "$3".
            return "$" + (index + 1);
        }

        /// <summary>Server-side extension arguments have no known names; they are numbered.</summary>
        public static Parameter ToDummySSEParameter(Expression expression, int index, int count)
        {
            // Index 2 yields a Parameter named "Parameter3".
            return expression.RenameExpr("Parameter" + (index + 1));
        }
    }
}
