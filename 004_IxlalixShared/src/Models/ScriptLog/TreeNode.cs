namespace Ixlalix.Shared.Models.ScriptLog;

/// <summary>
/// Represents a node in a code/expression structure tree (e.g., parsed QlikView expression).
/// </summary>
public class TreeNode
{
    /// <summary>
    /// The parsed token value (identifier, literal, operator).
    /// </summary>
    public string? Value { get; init; }

    /// <summary>
    /// The display text shown in the tree.
    /// </summary>
    public string Text { get; init; } = string.Empty;

    /// <summary>
    /// The node type/category (e.g., "Function", "Identifier", "Literal", "Operator").
    /// </summary>
    public string NodeType { get; init; } = string.Empty;

    /// <summary>
    /// Optional icon identifier or CSS class for visual distinction.
    /// </summary>
    public string? Icon { get; init; }

    /// <summary>
    /// CSS class to apply for styling this node.
    /// </summary>
    public string CssClass { get; init; } = string.Empty;

    /// <summary>
    /// Child nodes in the tree hierarchy.
    /// </summary>
    public List<TreeNode> Children { get; init; } = new();

    /// <summary>
    /// Whether this node has children.
    /// </summary>
    public bool HasChildren => Children.Count > 0;

    /// <summary>
    /// Whether this node should be expanded in the UI by default.
    /// </summary>
    public bool IsExpanded { get; set; } = true;

    /// <summary>
    /// Line number in the source expression (1-based) that this node represents.
    /// </summary>
    public int Line { get; init; }

    /// <summary>
    /// Column number in the source expression (1-based) where this node starts.
    /// </summary>
    public int Column { get; init; }

    /// <summary>
    /// Optional unique identifier for the node, auto-generated if not provided.
    /// </summary>
    public string Id { get; init; } = Guid.NewGuid().ToString();
}
