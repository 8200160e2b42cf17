/*
 * Renders a parsed expression as HTML markup in which each syntax node with a markup class becomes
 * a span with anchor id "node_{Id}", and keeps that markup in sync with a node tree, identifier
 * highlights and URL fragments. On initialization the expression is sent to the analysis service,
 * EXPR nodes are pruned from the returned tree, the tree is flattened, and HighlightExpression
 * builds the markup while recording an offset map between input characters and output characters.
 * HighlightNode later uses that map to insert a highlight span into freshly rebuilt markup. Tree
 * selection, identifier clicks and fragment navigation all rebuild or edit the shared
 * _markupString and scroll through the JS function "AnnotatedExpression".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;
using Ixlalix.UI.Service;
using Ixlalix.UI.Resources.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

public sealed partial class ExpressionDecoder : ComponentBase, IDisposable
{
    [Parameter]
    public string Expression { get; set; } = string.Empty;
    [Parameter]
    public string ComplexityScore { get; set; } = string.Empty;
    /// <summary>
    /// Identifiers matched to tree nodes by start line and column in HighlightIdentifier; it is
    /// also passed to the parser.
    /// </summary>
    [Parameter]
    public List<ExpressionIdentifierViewModel> NameLookup { get; set; }
    [Inject]
    public Microsoft.JSInterop.IJSRuntime JS { get; set; }
    [Inject]
    public IAnalysisService AnalysisService { get; set; }
    [Inject]
    public ILogger<ExpressionDecoder> Logger { get; set; }
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Inject]
    public IOpenAIService OpenAiService { get; set; }

    /// <summary>
    /// Current rendered expression; every highlight operation rewrites this string, and
    /// ResetHighlight regenerates it from Expression.
    /// </summary>
    private MarkupString _markupString;
    private SfSplitter splitter;
    private List<ExpressionNodeViewModel> _treeRoot;
    /// <summary>
    /// Deferred LINQ sequence from ConvertTreeToList, so each enumeration walks the tree again;
    /// null until a parse produces children.
    /// </summary>
    private IEnumerable<ExpressionNodeViewModel> _allTreeNodes;
    private ExpressionNodeViewModel _selectedNode;
    private string _logMessage = string.Empty;
    /// <summary>
    /// Segments written by HighlightExpression, in output order, that HighlightNode uses to
    /// translate input offsets into markup offsets.
    /// </summary>
    private List<OffsetBias> _offsetmap;
    /// <summary>
    /// Raw (unencoded) identifiers currently wrapped in mark tags; cleared whenever the markup is
    /// rebuilt.
    /// </summary>
    private readonly HashSet<string> _highlightedNames = [];
    private bool _initialized;
    private bool _statsPanelVisible = true;

    #region Annotations initialization
    protected override void OnInitialized()
    {
        // Subscribed here and removed in Dispose so the navigation manager does not keep calling a
        // discarded component.
        NavigationManager.LocationChanged += HandleLocationChanged;
        base.OnInitialized();
    }

    protected override async Task OnInitializedAsync()
    {
        await ParseExpression();
        _initialized = true;
    }

    void IDisposable.Dispose()
    {
        NavigationManager.LocationChanged -= HandleLocationChanged;
    }

    /// <summary>
    /// Treats the URL fragment as a node id: the node's ancestors are expanded, it is selected, and
    /// the page scrolls to it; the fragment is then dropped by navigating to the part before '#',
    /// which raises this handler again but with no fragment, so that second call does nothing.
    /// </summary>
    private async void HandleLocationChanged(object sender, LocationChangedEventArgs args)
    {
        var uriParts = NavigationManager.Uri.Split('#');
        var elementId = uriParts.Length > 1 ? uriParts[1] : null;

        if (elementId != null)
        {
            var node = _allTreeNodes?.FirstOrDefault(x => x.Id == elementId);
            if (node != null)
            {
                ExpandTreeToRoot(node);
                await SelectTreeNode(node);
                StateHasChanged();
                await JS.InvokeVoidAsync("AnnotatedExpression", elementId);
            }

            NavigationManager.NavigateTo(uriParts[0], false, false);
        }
    }

    /// <summary>
    /// Clears Collapsed on the node and on every ancestor up to the root so the node is visible in
    /// the tree.
    /// </summary>
    private static void ExpandTreeToRoot(ExpressionNodeViewModel item)
    {
        if (item != null)
        {
            var pathToRoot = GetPathToRoot(item);
            pathToRoot.ForEach(x => x.Collapsed = false);
        }
    }

    /// <summary>
    /// Toggles selection: choosing the selected node again deselects it, rebuilds plain markup and
    /// removes splitter pane 1; any other node gets markup rebuilt first and then its highlight
    /// span inserted, because HighlightNode needs markup that matches the current offset map.
    /// </summary>
    private async Task SelectTreeNode(ExpressionNodeViewModel item)
    {
        _selectedNode = _selectedNode != item ? item : null;

        if (_selectedNode == null)
        {
            ResetHighlight();
            await splitter.RemovePaneAsync(1);
        }
        else
        {
            ResetHighlight();
            _markupString = HighlightNode(_selectedNode.Position);
            await JS.InvokeVoidAsync("AnnotatedExpression", $"node_{_selectedNode.Id}");
        }
    }

    /// <summary>
    /// Toggles mark tags around every occurrence of the HTML-encoded identifier in the current
    /// markup; on adding, it also scrolls to the node whose start line and column equal the
    /// identifier's lookup entry.
    /// </summary>
    private async Task HighlightIdentifier(string str)
    {
        var encodedName = WebUtility.HtmlEncode(str);

        if (_highlightedNames.Contains(str))
        {
            // Remove highlighting
            _markupString = (MarkupString)(_markupString.ToString().Replace($"<mark>{encodedName}</mark>", encodedName));
            _highlightedNames.Remove(str);
        }
        else
        {
            _markupString = (MarkupString)(_markupString.ToString().Replace(encodedName, $"<mark>{encodedName}</mark>"));
            _highlightedNames.Add(str);

            var nameTarget = NameLookup.FirstOrDefault(x => x.Identifier == str);
            if (nameTarget != null)
            {
                var expressionNode = _allTreeNodes.FirstOrDefault(x =>
                    x.Position.StartLine == nameTarget.StartLine &&
                    x.Position.StartColumn == nameTarget.StartColumn);

                if (expressionNode != null)
                    await JS.InvokeVoidAsync("AnnotatedExpression", $"node_{expressionNode.Id}");
            }
        }
    }

    /// <summary>
    /// Any parse failure or exception still leaves _markupString as the encoded expression, with
    /// the reason in _logMessage.
    /// </summary>
    private async Task ParseExpression()
    {
        try
        {
            _logMessage = string.Empty;

            // Handle non-breaking spaces from qlik
            Expression = Expression.Replace('\u00A0', ' ');
            var parseResponse = await AnalysisService.ParseExpression(Expression, NameLookup);

            if (parseResponse.IsSuccessful)
            {
                var children = parseResponse.Data.Children;

                if (children.Count > 0)
                {
                    // Hide non-function ancestors
                    foreach (var item in children)
                    {
                        // Only the children of each returned child are pruned; the returned
                        // children themselves are kept whatever their Type.
                        RemoveEmptyChildren(item);
                    }

                    // Build tree structure
                    _treeRoot = children;

                    var nodeList = ConvertTreeToList(children);

                    // Create annotated expression string
                    _allTreeNodes = nodeList;
                    _markupString = HighlightExpression(Expression, nodeList);
                }
                else
                    _markupString = (MarkupString)WebUtility.HtmlEncode(Expression);
            }
            else
            {
                _logMessage = parseResponse.Message;
                _markupString = (MarkupString)WebUtility.HtmlEncode(Expression);
            }

        }
        catch (Exception e)
        {
            _logMessage = e.Message;
            _markupString = (MarkupString)WebUtility.HtmlEncode(Expression);
        }
    }
    #endregion

    #region Annotations rendering

    /// <summary>
    /// Converts an expression string into Html web safe Markup
    /// </summary>
    /// <param name="expression">The input string to convert</param>
    /// <param name="nodeList">An ordered list of QlikInputNode</param>
    /// <returns>MarkupString containing spanned QlikNode elements - all other characters in both string
    /// and in expression identifiers are HtmlEncoded</returns>
    private MarkupString HighlightExpression(string expression, IEnumerable<ExpressionNodeViewModel> nodeList)
    {
        // Walks the expression left to right, emitting encoded plain text between nodes and a span
        // per node, and records one OffsetBias per emitted segment. Because the flattened list
        // puts descendants before their ancestors and OrderBy is stable, a child sharing its
        // parent's start offset wins; afterwards lastIndex is past the child, so the parent and
        // any node starting inside an emitted span are skipped and spans never nest.
        var text = expression;
        _highlightedNames.Clear();
        _offsetmap = [];

        if (nodeList == null || !nodeList.Any())
        {
            return (MarkupString)string.Empty;
        }

        // Filter on non-zero length nodes and convert absolute column position to string character offset then order the output
        var treeNodes = nodeList.Where(x => !string.IsNullOrEmpty(x.Markup.Class)).ToList();

        // Line sizes are recomputed for each node; the result is the same every time for the given
        // text.
        treeNodes.ForEach(x => x.Markup.Offset = GetCharOffset(x.Markup.Position, GetExpressionLines(text)));

        treeNodes = treeNodes.OrderBy(x => x.Markup.Offset.StartOffset).ToList();

        if (treeNodes == null || treeNodes.Count == 0)
        {
            return (MarkupString)WebUtility.HtmlEncode(text);
        }

        var sb = new StringBuilder();
        // Input index of the next character to emit; it only moves forward, so the loop ends once
        // it reaches text.Length.
        var lastIndex = 0;

        // Iterate the input expression string
        while (lastIndex < text.Length)
        {
            // Get next node and eject from loop if there is none
            // Node must start after index. Index start is incremented by end of previous node ('lastIndex')
            var node = treeNodes.FirstOrDefault(x => x.Markup.Offset.StartOffset >= lastIndex);

            if (node == null)
            {
                // OutputStartOffset is the index of the last character already written (-1 at the
                // start); OutputEndOffset is the index of the segment's last output character.
                _offsetmap.Add(new OffsetBias
                {
                    InputStartOffset = lastIndex,
                    InputEndOffset = text.Length - 1,
                    OutputStartOffset = sb.Length - 1,
                });

                // Just append the rest of the string
                sb.Append(WebUtility.HtmlEncode(text.Substring(lastIndex)));
                _offsetmap[^1].OutputEndOffset = sb.Length - 1;
                lastIndex = text.Length;
            }
            else
            {
                // When a node starts exactly at lastIndex this gap entry is empty, with
                // InputEndOffset one below InputStartOffset.
                _offsetmap.Add(new OffsetBias
                {
                    InputStartOffset = lastIndex,
                    InputEndOffset = node.Markup.Offset.StartOffset - 1,
                    OutputStartOffset = sb.Length - 1,
                });

                // Then any text before this node starts
                sb.Append(WebUtility.HtmlEncode(text.Substring(lastIndex, node.Markup.Offset.StartOffset - lastIndex)));
                _offsetmap[^1].OutputEndOffset = sb.Length - 1;
                lastIndex = node.Markup.Offset.StartOffset;

                // Then append the node as spanned substring with a unique id
                _offsetmap.Add(new OffsetBias
                {
                    InputStartOffset = node.Markup.Offset.StartOffset,
                    InputEndOffset = node.Markup.Offset.EndOffset,
                    OutputStartOffset = sb.Length - 1,
                });

                // Example: node id 7, class "fn", text "Sum(x)" produces a span with id "node_7"
                // holding an anchor named "node_7" followed by the encoded "Sum(x)".
                sb.Append($"<span class=\"{node.Markup.Class}\" id=\"node_{node.Id}\"><a name=\"node_{node.Id}\"></a>");
                sb.Append(WebUtility.HtmlEncode(text.Substring(lastIndex, node.Markup.Offset.Length)));
                sb.Append("</span>");
                _offsetmap[^1].OutputEndOffset = sb.Length - 1;
                lastIndex += node.Markup.Offset.Length;
            }
        }

        return (MarkupString)sb.ToString();
    }

    /// <summary>
    /// Translates a position into an output position for highlighting
    /// </summary>
    /// <param name="position">The input position</param>
    /// <returns>MarkupString containing spanned QlikNode elements - all other characters in both string and
    /// in expression identifiers are HtmlEncoded</returns>
    private MarkupString HighlightNode(ExpressionNodePosition position)
    {
        // Inserts a crimson bold span around the node's text into the current markup. Example: a
        // plain segment with input 0..4 and output -1..4 gives a start bias of -1 - 0 + 1 = 0, so
        // an input offset of 2 becomes markup index 2. Any exception is logged and the markup is
        // returned unchanged.
        string output;

        try
        {
            var offset = GetCharOffset(position, GetExpressionLines(Expression));
            // The entry whose input range contains the start offset; when that entry is a node
            // span, the tag is inserted where the span's opening tag begins.
            var startOffSetCorrection = _offsetmap.Find(x => x.InputStartOffset <= offset.StartOffset && x.InputEndOffset >= offset.StartOffset);
            // The entry before the first one that starts after the node's end supplies the end
            // bias; if no such entry is found, or the found one is the first, the last entry is
            // used instead.
            var startBiasIndex = _offsetmap.FindIndex(x => x.InputStartOffset > offset.EndOffset);
            var endOffSetCorrection = startBiasIndex > 0 ? _offsetmap[startBiasIndex - 1] : _offsetmap[^1];

            var indexStart = startOffSetCorrection == null
                ? offset.StartOffset
                : offset.StartOffset + (startOffSetCorrection.OutputStartOffset - startOffSetCorrection.InputStartOffset) + 1;

            const string highlightOpenTag = "<span style=\"color:crimson; font-weight: bold\">";
            output = _markupString.ToString().Insert(indexStart, highlightOpenTag);

            // The added opening tag length accounts for the text inserted just before this point.
            var indexEnd = endOffSetCorrection == null
                ? output.Length - 1
                : offset.EndOffset + (endOffSetCorrection.OutputEndOffset - endOffSetCorrection.InputEndOffset) + 1 + highlightOpenTag.Length;

            output = output.Insert(indexEnd, "</span>");
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return _markupString;
        }

        return (MarkupString)output;
    }

    private void ResetHighlight()
    {
        _markupString = HighlightExpression(Expression, _allTreeNodes);
    }

    /// <summary>
    /// Converts a node position into a string offset using line length information
    /// </summary>
    /// <param name="position">Node to offset</param>
    /// <param name="expressionLineSize">Line size information</param>
    /// <returns></returns>
    private static ExpressionNodeOffset GetCharOffset(ExpressionNodePosition position, List<ExpressionLineSize> expressionLineSize)
    {
        // Lines are 1-based and columns are added straight to the line's start offset; the end is
        // inclusive. Example: a line starting at 10, columns 3..5, gives offsets 13..15, length 3.
        var startOffset = expressionLineSize[position.StartLine - 1].StartOffset + position.StartColumn;
        var endOffset = expressionLineSize[position.EndLine - 1].StartOffset + position.EndColumn;
        return new ExpressionNodeOffset(startOffset, endOffset, endOffset - startOffset + 1);
    }
    #endregion

    #region Tree view

    private int GetExpressionHeight()
    {
        // Example: 2 lines give 44, raised to the minimum of 60; 40 lines give 880, capped at 800.
        return Math.Min(Math.Max(GetExpressionLines(Expression).Count * 22, 60), 800);
    }

    private async Task ToggleStatsPanel()
    {
        // Pane 1 of the splitter is expanded or collapsed to match the new flag.
        _statsPanelVisible = !_statsPanelVisible;

        if (_statsPanelVisible)
            await splitter.ExpandAsync(1);
        else
            await splitter.CollapseAsync(1);
    }
    #endregion

    #region Expression analysis

    private static List<ExpressionLineSize> GetExpressionLines(string expression)
    {
        var lineSize = new List<ExpressionLineSize>();
        // Empty lines are dropped, so line numbers count only non-empty lines; the split throws
        // RegexMatchTimeoutException after 100 ms.
        var lines = Regex.Split(expression, "\r\n|\r|\n", RegexOptions.None, TimeSpan.FromMilliseconds(100))
            .Where(x => x.Length > 0).ToArray();

        var offset = 0;

        for (var i = 0; i < lines.Length; i++)
        {
            lineSize.Add(new ExpressionLineSize
            {
                LineNo = i + 1,
                StartOffset = offset,
                EndOffset = offset + lines[i].Length - 1,
                Length = lines[i].Length
            });

            // Offsets accumulate line lengths only, without the line break characters.
            offset += lines[i].Length;
        }

        return lineSize;
    }

    /// <summary>
    /// Removes the EXPR nodes from the (partial) tree
    /// </summary>
    /// <param name="node">The tree</param>
    private static void RemoveEmptyChildren(ExpressionNodeViewModel node)
    {
        // Removing an EXPR child also drops its whole subtree, since recursion runs only on the
        // kept children.
        node.Children = node.Children.Where(x => x.Type != "EXPR").ToList();
        foreach (var child in node.Children)
        {
            RemoveEmptyChildren(child);
        }
    }

    /// <summary>
    /// Returns an enumerable tree view as a flat list
    /// </summary>
    /// <param name="nodes">Tree containing the nodes</param>
    /// <returns></returns>
    private static IEnumerable<ExpressionNodeViewModel> ConvertTreeToList(IEnumerable<ExpressionNodeViewModel> nodes) =>
        nodes.SelectMany(c => ConvertTreeToList(c.Children)).Concat(nodes);

    /// <summary>
    /// Gets a list of nodes in the path from root to this node, inclusive
    /// </summary>
    /// <param name="item">The node to start from</param>
    /// <returns></returns>
    private static List<ExpressionNodeViewModel> GetPathToRoot(ExpressionNodeViewModel item)
    {
        // The list starts with the item itself and ends with the root.
        var result = new List<ExpressionNodeViewModel>();
        GetPathToRoot(item, ref result);
        return result;
    }

    /// <summary>
    /// Gets a list of nodes in the path from root to this node, inclusive, using recursion
    /// </summary>
    /// <param name="item">The node to start from</param>
    /// <param name="list">A list being recursively populated with nodes along the way</param>
    private static void GetPathToRoot(ExpressionNodeViewModel item, ref List<ExpressionNodeViewModel> list)
    {
        if (item != null)
        {
            list.Add(item);
            GetPathToRoot(item.Parent, ref list);
        }
    }
    #endregion

    #region Helper classes
    /// <summary>
    /// Offsets are in the break-free numbering of GetExpressionLines; EndOffset is inclusive.
    /// </summary>
    private sealed class ExpressionLineSize
    {
        public int LineNo { get; set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public int Length { get; set; }
    }

    /// <summary>
    /// Input offsets form an inclusive range in the expression; output offsets run from the index
    /// just before the segment to its last index in the markup.
    /// </summary>
    private sealed class OffsetBias
    {
        public int InputStartOffset { get; init; }
        public int InputEndOffset { get; set; }
        public int OutputStartOffset { get; init; }
        public int OutputEndOffset { get; set; }
    }
    #endregion
}
