// Replacement for Excubo.Blazor.TreeViews (TreeView and Collapse), written from the product's usages:
// a nested list of Nodes (children from ChildSelector); each node shows ChildContent with context.Item,
// and a Collapse inside it hides or shows that node's children.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Excubo.Blazor.TreeViews
{
    public class ItemContent<T>
    {
        public T Item { get; set; }
        public int Depth { get; set; }
    }

    public class TreeView<T> : ComponentBase
    {
        [Parameter] public IEnumerable<T>? Nodes { get; set; }
        [Parameter] public Func<T, IEnumerable<T>>? ChildSelector { get; set; }
        [Parameter] public bool DisableEvents { get; set; }
        [Parameter] public RenderFragment<ItemContent<T>>? ChildContent { get; set; }

        internal void BuildList(RenderTreeBuilder b, IEnumerable<T>? nodes, int depth)
        {
            if (nodes == null) return;
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", "treeview");
            b.AddAttribute(2, "style", "list-style:none;padding-left:" + (depth == 0 ? "0" : "1.2em"));
            foreach (var node in nodes)
            {
                b.OpenComponent<TreeViewNode<T>>(3);
                b.AddComponentParameter(4, nameof(TreeViewNode<T>.View), this);
                b.AddComponentParameter(5, nameof(TreeViewNode<T>.Item), node);
                b.AddComponentParameter(6, nameof(TreeViewNode<T>.Depth), depth);
                b.CloseComponent();
            }
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b) => BuildList(b, Nodes, 0);
    }

    /// <summary>What a Collapse inside a node's content talks to.</summary>
    public interface ITreeNode
    {
        bool HasChildren { get; }
        void SetCollapsed(bool collapsed);
    }

    public class TreeViewNode<T> : ComponentBase, ITreeNode
    {
        [Parameter] public TreeView<T> View { get; set; }
        [Parameter] public T Item { get; set; }
        [Parameter] public int Depth { get; set; }

        private bool _collapsed;
        private IEnumerable<T> Children => View.ChildSelector?.Invoke(Item) ?? Enumerable.Empty<T>();
        public bool HasChildren => Children.Any();

        public void SetCollapsed(bool collapsed)
        {
            if (_collapsed == collapsed) return;
            _collapsed = collapsed;
            InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "li");
            b.OpenComponent<CascadingValue<ITreeNode>>(1);
            b.AddComponentParameter(2, "Value", this);
            b.AddComponentParameter(3, "IsFixed", true);
            b.AddComponentParameter(4, "ChildContent", View.ChildContent?.Invoke(new ItemContent<T> { Item = Item, Depth = Depth }));
            b.CloseComponent();
            if (!_collapsed) View.BuildList(b, Children.ToList() is { Count: > 0 } c ? c : null, Depth + 1);
            b.CloseElement();
        }
    }

    public class Collapse : ComponentBase
    {
        [CascadingParameter] public ITreeNode? Node { get; set; }
        [Parameter] public bool Collapsed { get; set; }
        [Parameter] public EventCallback<bool> CollapsedChanged { get; set; }

        protected override void OnParametersSet() => Node?.SetCollapsed(Collapsed);

        private async Task Toggle()
        {
            Collapsed = !Collapsed;
            Node?.SetCollapsed(Collapsed);
            await CollapsedChanged.InvokeAsync(Collapsed);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "collapse-toggle");
            b.AddAttribute(2, "style", "cursor:pointer;display:inline-block;width:1em");
            if (Node?.HasChildren == true)
            {
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, Toggle));
                b.AddContent(4, Collapsed ? "\u25B8" : "\u25BE");
            }
            b.CloseElement();
        }
    }
}
