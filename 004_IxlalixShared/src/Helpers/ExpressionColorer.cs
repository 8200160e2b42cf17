/*
 * Turns an expression into HTML in which recognised parts are wrapped in spans carrying a CSS
 * class. The text is parsed by a per-thread parser into a view-model tree. QlikId nodes are pruned
 * from it, and the rest is flattened into one list. Each node's line and column position is
 * converted to a character offset using the table from GetExpressionLineSizes. The text is then
 * walked once: gaps are HTML-encoded and each chosen node's range is wrapped in a span.
 */
using Dorretor;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlalix.Shared.Helpers;

public class ExpressionColorer {
    private static readonly ThreadLocal<QlikParserFacade> _qlikParserLocal = new(() => new QlikParserFacade());

    public static async Task<string> Colorize(string text, List<ExpressionIdentifierViewModel> nameList) {
        var tree = await ParseExpression(text, nameList);
        var expressions = tree.Children;
        if (expressions.Count == 0) {
            return WebUtility.HtmlEncode(text);
        }
        expressions.ForEach(node => CleanNode(node)); // skip Names 
        return Colorize(text, Flatten(expressions));
    }

    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    private sealed class OffsetBias {
        public int InputStartOffset { get; init; }
        public int InputEndOffset { get; set; }

        public int OutputStartOffset { get; init; }
        public int OutputEndOffset { get; set; }
    }

    private static string Colorize(string text, IEnumerable<ExpressionNodeViewModel> nodes) {
        List<OffsetBias> offsetBiases = [];

        if (nodes == null || !nodes.Any())
            return "";

        var nodesWithMarkup = nodes
       .Where(x => !string.IsNullOrEmpty(x.Markup.Class))
       .ToList();

        var lineSizes = GetExpressionLineSizes(text);

        nodesWithMarkup.ForEach(x => {
            x.Markup.Offset = GetOffset(x.Markup.Position, lineSizes);
        });

        // OrderBy is stable, so among nodes with the same start the order from Flatten holds, and
        // children come before their parent.
        nodesWithMarkup = nodesWithMarkup
            .OrderBy(x => x.Markup.Offset.StartOffset)
            .ToList();

        if (nodesWithMarkup == null || nodesWithMarkup.Count == 0) {
            return WebUtility.HtmlEncode(text);
        }

        var sb = new StringBuilder();
        var index = 0;
        var i = 0;
        while (index < text.Length) {

            // Nodes starting before the current index lie inside text already written, so they are
            // skipped. For example, after a span covering offsets 0 to 5, a nested node starting
            // at 4 is dropped and only the outer colour shows.
            while (i < nodesWithMarkup.Count && nodesWithMarkup[i].Markup.Offset.StartOffset < index) {
                i++;
            }
            var node = i < nodesWithMarkup.Count ? nodesWithMarkup[i] : null;

            if (node == null) {
                offsetBiases.Add(new OffsetBias() { InputStartOffset = index, InputEndOffset = text.Length - 1, OutputStartOffset = sb.Length - 1 });
                sb.Append(WebUtility.HtmlEncode(text[index..]));
                offsetBiases[offsetBiases.Count - 1].OutputEndOffset = sb.Length - 1;
                index = text.Length;
                break;
            }

            offsetBiases.Add(new OffsetBias() { InputStartOffset = index, InputEndOffset = node.Markup.Offset.StartOffset - 1, OutputStartOffset = sb.Length - 1 });
            // The range end is exclusive, so this writes the gap up to, but not including, the
            // node's first character; the gap is empty when the node starts at index.
            sb.Append(WebUtility.HtmlEncode(text[index..node.Markup.Offset.StartOffset]));
            offsetBiases[offsetBiases.Count - 1].OutputEndOffset = sb.Length - 1;
            index = node.Markup.Offset.StartOffset;

            offsetBiases.Add(new OffsetBias() { InputStartOffset = node.Markup.Offset.StartOffset, InputEndOffset = node.Markup.Offset.EndOffset, OutputStartOffset = sb.Length - 1 });
            //append span
            sb.Append($"<span class=\"q-expr-element-{node.Markup.Class}\">");
            sb.Append(WebUtility.HtmlEncode(text.Substring(index, node.Markup.Offset.Length)));
            sb.Append("</span>");
            offsetBiases[offsetBiases.Count - 1].OutputEndOffset = sb.Length - 1;

            index += node.Markup.Offset.Length;
        }

        return sb.ToString();
    }

    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    private sealed class ExpressionLineSize {
        public int LineNo { get; set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public int Length { get; set; }
    }

    /// <summary>
    /// A tree not marked correct gives a new, empty view model. When no names are passed, they are
    /// collected from every Name node, taking the first Id of each together with its start line and
    /// column.
    /// </summary>
    private static async Task<ExpressionNodeViewModel> ParseExpression(string expression, List<ExpressionIdentifierViewModel>? nameList = null) {
        var tree = _qlikParserLocal.Value.GetTreeForText(expression, true);

        if (tree.Correct) {
            if (nameList == null) {
                var names = tree.Root.DescendantsByType<Dorretor.AST.Name>();
                nameList = names.Select(x =>
                new ExpressionIdentifierViewModel() { Identifier = x.Ids[0].Id, IdentifierType = Model.Syntax.ExpressionIdentifier.Type.Name, StartLine = x.SpecifiedPosition.Start.Line, StartColumn = x.SpecifiedPosition.Start.Column }).ToList();
            }

            return MapExpressionNodeExt.ToView(new ExpressionNode(tree.Root, nameList, 1, null));
        }

        return new ExpressionNodeViewModel();
    }

    private static void CleanNode(ExpressionNodeViewModel node) {
        node.Children = node.Children.Where(x => x.Type != "QlikId").ToList();
        foreach (var child in node.Children) {
            CleanNode(child);
        }
    }

    /// <summary>
    /// Post-order: each node's descendants are listed before the node itself, and the input nodes
    /// come last.
    /// </summary>
    private static IEnumerable<ExpressionNodeViewModel> Flatten(IEnumerable<ExpressionNodeViewModel> node) {
        return node.SelectMany(c => Flatten(c.Children)).Concat(node);
    }

    private static ExpressionNodeOffset GetOffset(ExpressionNodePosition position, List<ExpressionLineSize> sizes) {
        var startOffset = sizes[position.StartLine - 1].StartOffset + position.StartColumn;
        var endOffset = sizes[position.EndLine - 1].StartOffset + position.EndColumn;
        return new ExpressionNodeOffset(startOffset, endOffset, endOffset - startOffset + 1);
    }

    /// <summary>
    /// The capturing group makes Regex.Split keep each matched line with its newline, and empty
    /// pieces are dropped, so the offsets add up along the text. Example: a, newline, bc gives a
    /// line of length 2 at offset 0 and bc at offset 2. A split running past five seconds throws.
    /// </summary>
    private static List<ExpressionLineSize> GetExpressionLineSizes(string expression) {
        var lineStartIndexes = new List<ExpressionLineSize>();
        var pattern = @"(.*\n)";
        var lines = Regex.Split(expression, pattern, RegexOptions.None,
                   TimeSpan.FromSeconds(5)).Where(x => x.Length > 0).ToArray();

        var startOffset = 0;
        for (var i = 0; i < lines.Length; i++) {
            lineStartIndexes.Add(new ExpressionLineSize() { LineNo = i + 1, StartOffset = startOffset, EndOffset = startOffset + lines[i].Length - 1, Length = lines[i].Length });
            startOffset += lines[i].Length;
        }
        return lineStartIndexes;
    }
}
