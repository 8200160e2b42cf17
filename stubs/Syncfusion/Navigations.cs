// Stand-in for Syncfusion (Syncfusion.Blazor.Navigations) written from the product's usages.
// SfTab shows its headers and the selected item's content; SfMenu is a list of links that raises
// ItemSelected; SfToolbar is a row of its items.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    public enum HeaderPosition { Top, Bottom, Left, Right }
    public enum OverflowMode { Scrollable, Popup, Extended, MultiRow }
    public enum ItemType { Button, Separator, Input, Spacer }
    public enum Orientation { Horizontal, Vertical }

    public class SelectEventArgs
    {
        public int SelectedIndex { get; set; }
        public int PreviousIndex { get; set; }
        public bool IsSwiped { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class MenuEventArgs<TValue>
    {
        public TValue Item { get; set; }
    }

    public class SfTab : SfBaseComponent
    {
        [Parameter] public string? Height { get; set; }
        [Parameter] public string? Width { get; set; }
        /// <summary>
        /// Only the row or column direction changes here, and the headers are always rendered
        /// before the content, so Bottom puts them above and Right puts them to the left;
        /// Syncfusion places them below or to the right.
        /// </summary>
        [Parameter] public HeaderPosition HeaderPlacement { get; set; }
        /// <summary>
        /// OverflowMode and EnablePersistence are ignored in this stub; Syncfusion uses them to
        /// handle headers that do not fit and to keep the selected tab across page reloads.
        /// </summary>
        [Parameter] public OverflowMode OverflowMode { get; set; }
        [Parameter] public bool EnablePersistence { get; set; }
        [Parameter] public int SelectedItem { get; set; }
        [Parameter] public EventCallback<int> SelectedItemChanged { get; set; }

        internal List<TabItem> Items { get; } = new();
        internal TabEvents? Events { get; set; }
        private int _selected;
        private int? _lastParam;

        protected override void OnParametersSet()
        {
            if (_lastParam != SelectedItem) { _lastParam = SelectedItem; _selected = SelectedItem; }
        }

        internal void Add(TabItem item)
        {
            Items.Add(item);
            if (item.IsSelected) _selected = Items.Count - 1;
            Refresh();
        }

        internal void Remove(TabItem item)
        {
            Items.Remove(item);
            Refresh();
        }

        public async Task SelectAsync(int index)
        {
            if (index < 0 || index >= Items.Count) return;
            var args = new SelectEventArgs { SelectedIndex = index, PreviousIndex = _selected };
            _selected = index;
            await SelectedItemChanged.InvokeAsync(index);
            if (Events != null) await Events.Selected.InvokeAsync(args);
            await InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            bool vertical = HeaderPlacement is HeaderPosition.Left or HeaderPosition.Right;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-tab " + CssClass).Trim());
            b.AddAttribute(2, "style", $"display:flex;flex-direction:{(vertical ? "row" : "column")};" + (SfUtil.Size(Height) is { } h ? $"height:{h};" : "") + (SfUtil.Size(Width) is { } w ? $"width:{w};" : ""));
            b.OpenComponent<CascadingValue<SfTab>>(3);
            b.AddComponentParameter(4, "Value", this);
            b.AddComponentParameter(5, "IsFixed", true);
            b.AddComponentParameter(6, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(7, "div");
            b.AddAttribute(8, "class", "e-tab-header");
            b.AddAttribute(9, "style", $"display:flex;flex-direction:{(vertical ? "column" : "row")};overflow:auto;flex:none");
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                int index = i;
                if (!item.Visible) continue;
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-toolbar-item" + (index == _selected ? " e-active" : "") + (item.Disabled ? " e-disable" : ""));
                b.AddAttribute(12, "style", "cursor:pointer;padding:4px 8px;" + (index == _selected ? "border-bottom:2px solid #0d6efd;" : ""));
                if (!item.Disabled) b.AddAttribute(13, "onclick", EventCallback.Factory.Create(this, () => SelectAsync(index)));
                if (item.HeaderTemplate != null) b.AddContent(14, item.HeaderTemplate);
                else b.AddContent(15, item.Header?.Text);
                b.CloseElement();
            }
            b.CloseElement();
            b.OpenElement(16, "div");
            b.AddAttribute(17, "class", "e-content");
            b.AddAttribute(18, "style", "flex:1;overflow:auto");
            if (_selected >= 0 && _selected < Items.Count)
            {
                var item = Items[_selected];
                b.OpenElement(19, "div");
                b.SetKey(item);
                b.AddContent(20, item.ContentTemplate);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class TabItems : SfBaseComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class TabItem : SfBaseComponent, IDisposable
    {
        [CascadingParameter] public SfTab? Tab { get; set; }
        [Parameter] public RenderFragment? ContentTemplate { get; set; }
        [Parameter] public RenderFragment? HeaderTemplate { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        /// <summary>
        /// Index is ignored in this stub, and tabs are ordered by the order in which they
        /// initialize.
        /// </summary>
        [Parameter] public int Index { get; set; }
        [Parameter] public bool IsSelected { get; set; }

        internal TabHeader? Header { get; set; }

        protected override void OnInitialized() => Tab?.Add(this);

        public void Dispose() => Tab?.Remove(this);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<TabItem>>(0);
            b.AddComponentParameter(1, "Value", this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
        }
    }

    public class TabHeader : SfBaseComponent
    {
        [CascadingParameter] public TabItem? Item { get; set; }
        [Parameter] public string? Text { get; set; }
        /// <summary>
        /// IconCss is stored but no icon is rendered in this stub, unlike Syncfusion, which shows
        /// it in the tab header.
        /// </summary>
        [Parameter] public string? IconCss { get; set; }

        protected override void OnParametersSet()
        {
            if (Item == null) return;
            bool changed = Item.Header?.Text != Text;
            Item.Header = this;
            if (changed) Item.Tab?.Refresh();
        }
    }

    public class TabEvents : SfBaseComponent
    {
        [CascadingParameter] public SfTab? Tab { get; set; }
        [Parameter] public EventCallback<SelectEventArgs> Selected { get; set; }

        protected override void OnInitialized() { if (Tab != null) Tab.Events = this; }
    }

    /// <summary>Animation settings: kept, not played.</summary>
    public class TabAnimationSettings : SfBaseComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class TabAnimationPrevious : SfBaseComponent
    {
        [Parameter] public AnimationEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; }
    }

    public class TabAnimationNext : SfBaseComponent
    {
        [Parameter] public AnimationEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; }
    }

    public class SfToolbar : SfBaseComponent
    {
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? Height { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-toolbar " + CssClass).Trim());
            b.AddAttribute(2, "style", "display:flex;align-items:center;gap:4px");
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }

    public class ToolbarItems : SfBaseComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class ToolbarItem : SfBaseComponent
    {
        [Parameter] public ItemType Type { get; set; }
        [Parameter] public string? Text { get; set; }
        [Parameter] public string? Id { get; set; }
        /// <summary>
        /// PrefixIcon and Align are not rendered in this stub, and only a Spacer item pushes later
        /// items to the right; Syncfusion shows the icon and aligns items by Align.
        /// </summary>
        [Parameter] public string? PrefixIcon { get; set; }
        [Parameter] public string? TooltipText { get; set; }
        [Parameter] public string? Align { get; set; }
        [Parameter] public RenderFragment? Template { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-toolbar-item " + CssClass).Trim());
            b.AddAttribute(2, "title", TooltipText);
            if (Type == ItemType.Spacer) b.AddAttribute(3, "style", "margin-left:auto");
            b.AddContent(4, Template ?? ChildContent);
            b.AddContent(5, Text);
            b.CloseElement();
        }
    }

    /// <summary>Non-generic: markup that gives TValue passes it as an ignored attribute.</summary>
    public class SfMenu : SfBaseComponent
    {
        [Parameter] public Orientation Orientation { get; set; }

        internal Func<MenuItem, Task>? OnSelected { get; set; }

        internal Task Select(MenuItem item) => OnSelected?.Invoke(item) ?? Task.CompletedTask;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "nav");
            b.AddAttribute(1, "class", ("e-menu-wrapper " + (Orientation == Orientation.Vertical ? "e-vertical " : "e-horizontal ") + CssClass).Trim());
            b.OpenComponent<CascadingValue<SfMenu>>(2);
            b.AddComponentParameter(3, "Value", this);
            b.AddComponentParameter(4, "IsFixed", true);
            b.AddComponentParameter(5, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class MenuItems : SfBaseComponent
    {
        [CascadingParameter] public SfMenu? Menu { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", "e-menu");
            b.AddAttribute(2, "style", $"list-style:none;margin:0;padding:0;display:flex;flex-direction:{(Menu?.Orientation == Orientation.Vertical ? "column" : "row")};gap:8px");
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }

    public class MenuItem : SfBaseComponent
    {
        [CascadingParameter] public SfMenu? Menu { get; set; }
        [Parameter] public string? Id { get; set; }
        [Parameter] public string? Text { get; set; }
        [Parameter] public string? Url { get; set; }
        [Parameter] public string? IconCss { get; set; }
        [Parameter] public string? Tooltip { get; set; }
        [Parameter] public bool Separator { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public Dictionary<string, object>? HtmlAttributes { get; set; }

        private bool _open;

        private async Task Click()
        {
            // Submenus open and close on click in this stub; Syncfusion opens them on hover by
            // default.
            if (ChildContent != null) _open = !_open;
            if (Menu != null) await Menu.Select(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            b.OpenElement(0, "li");
            b.AddMultipleAttributes(1, HtmlAttributes);
            b.AddAttribute(2, "class", Separator ? "e-separator" : "e-menu-item" + (Disabled ? " e-disabled" : ""));
            b.AddAttribute(3, "style", "position:relative");
            if (!Separator)
            {
                b.OpenElement(4, "a");
                b.AddAttribute(5, "title", Tooltip);
                if (!string.IsNullOrEmpty(Url) && Url != "#" && !Disabled) b.AddAttribute(6, "href", Url);
                if (!Disabled) b.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, Click));
                if (!string.IsNullOrEmpty(IconCss)) { b.OpenElement(8, "span"); b.AddAttribute(9, "class", "e-menu-icon " + IconCss); b.CloseElement(); }
                b.AddContent(10, Text);
                b.CloseElement();
                if (ChildContent != null)
                {
                    b.OpenElement(11, "div");
                    b.AddAttribute(12, "class", "e-menu-popup");
                    b.AddAttribute(13, "style", _open ? "position:absolute;z-index:1000;background:#fff;border:1px solid #ccc;padding:4px" : "display:none");
                    b.AddContent(14, ChildContent);
                    b.CloseElement();
                }
            }
            b.CloseElement();
        }
    }

    public class MenuEvents<TValue> : SfBaseComponent
    {
        [CascadingParameter] public SfMenu? Menu { get; set; }
        [Parameter] public EventCallback<MenuEventArgs<TValue>> ItemSelected { get; set; }

        protected override void OnInitialized()
        {
            if (Menu != null) Menu.OnSelected = item => item is TValue value ? ItemSelected.InvokeAsync(new MenuEventArgs<TValue> { Item = value }) : Task.CompletedTask;
        }
    }
}

namespace Syncfusion.Blazor.Navigations.Internal
{
    /// <summary>The product imports this namespace; nothing of it is used.</summary>
    public static class NavigationsInternal { }
}
