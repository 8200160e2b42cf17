/*
 * Pairs an optional line-column position and an optional character offset with a class name.
 */
namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionNodeMarkup
{
    public ExpressionNodePosition? Position { get; set; }
    public ExpressionNodeOffset? Offset { get; set; }
    public string? Class { get; set; }
}
