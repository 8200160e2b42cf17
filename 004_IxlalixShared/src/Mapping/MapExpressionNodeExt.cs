/*
 * Copies a syntax-tree node and all its children, recursively, into view models with the same tree
 * shape. Offset is always left null.
 */
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.Mapping;

public static class MapExpressionNodeExt
{
    public static ExpressionNodeViewModel ToView(this Model.Syntax.ExpressionNode node)
    {
        // precheck
        if (node == null)
        {
            return null;
        }

        // create node
        ExpressionNodeViewModel vm = new()
        {
            Name = node.Name,
            Text = node.Text,
            Type = node.Type,
            Depth = node.Depth,
            Markup = node.Markup,
            ArmCount = node.ArmCount,
            Position = node.Position,
            Offset = null,
            TypeLabel = node.TypeLabel,
            Commentary = node.Commentary,
            NameIdentifier = node.NameIdentifier
        };

        // create children
        vm.Children = [.. node.Children.Select(child =>
        {
            ExpressionNodeViewModel childvm = ToView(child);
            // Each child view points back to its parent view, so the view tree can be walked
            // upward as well as down.
            childvm.Parent = vm;
            return childvm;
        })];
        return vm;
    }

}
