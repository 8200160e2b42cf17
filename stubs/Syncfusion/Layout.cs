// Stand-in for Syncfusion (Syncfusion.Blazor.Cards, .Notifications, .ProgressBar, .Spinner, .Layouts) written from the product's usages.
// Cards are divs, SfToast lists the messages shown by ShowAsync until their timeout, SfMessage is a
// div, SfProgressBar a <progress>, SfSpinner a busy text while Visible, SfSplitter a flex row/column of panes.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Cards
{
    public enum CardOrientation { Vertical, Horizontal }

    public abstract class CardPart : SfBaseComponent
    {
        protected abstract string Class { get; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", (Class + " " + CssClass).Trim());
            BuildBody(b);
            b.AddContent(9, ChildContent);
            b.CloseElement();
        }

        protected virtual void BuildBody(RenderTreeBuilder b) { }
    }

    public class SfCard : CardPart
    {
        [Parameter] public CardOrientation Orientation { get; set; }
        protected override string Class => "e-card" + (Orientation == CardOrientation.Horizontal ? " e-card-horizontal" : "");
    }

    public class CardHeader : CardPart
    {
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? SubTitle { get; set; }
        /// <summary>
        /// ImageUrl is accepted but never rendered in this stub, whereas the Syncfusion card header
        /// shows the image.
        /// </summary>
        [Parameter] public string? ImageUrl { get; set; }
        protected override string Class => "e-card-header";

        protected override void BuildBody(RenderTreeBuilder b)
        {
            if (Title != null) { b.OpenElement(2, "div"); b.AddAttribute(3, "class", "e-card-header-title"); b.AddContent(4, Title); b.CloseElement(); }
            if (SubTitle != null) { b.OpenElement(5, "div"); b.AddAttribute(6, "class", "e-card-sub-title"); b.AddContent(7, SubTitle); b.CloseElement(); }
        }
    }

    public class CardContent : CardPart
    {
        [Parameter] public string? Content { get; set; }
        protected override string Class => "e-card-content";
        protected override void BuildBody(RenderTreeBuilder b) => b.AddContent(2, Content);
    }

    public class CardFooter : CardPart
    {
        protected override string Class => "e-card-actions";
    }
}

namespace Syncfusion.Blazor.Notifications
{
    public enum MessageSeverity { Normal, Success, Info, Warning, Error }

    public class ToastModel
    {
        public string? Title { get; set; }
        public string? Content { get; set; }
        public string? CssClass { get; set; }
        public int Timeout { get; set; } = 5000;
    }

    public class SfToast : SfBaseComponent
    {
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? Content { get; set; }
        [Parameter] public int Timeout { get; set; } = 5000;
        [Parameter] public bool ShowCloseButton { get; set; }
        /// <summary>
        /// ShowProgressBar and Height are accepted but unused in this stub, so no countdown bar is
        /// drawn; Syncfusion draws one under the toast when ShowProgressBar is true.
        /// </summary>
        [Parameter] public bool ShowProgressBar { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? Height { get; set; }

        internal ToastPosition? Position { get; set; }
        private readonly List<ToastModel> _shown = new();

        public async Task ShowAsync(ToastModel? toast = null)
        {
            var model = toast ?? new ToastModel { Title = Title, Content = Content, CssClass = CssClass, Timeout = Timeout };
            _shown.Add(model);
            await InvokeAsync(StateHasChanged);
            if (model.Timeout > 0)
                _ = Task.Delay(model.Timeout).ContinueWith(_ => InvokeAsync(() => { _shown.Remove(model); StateHasChanged(); }));
        }

        public Task HideAsync(object? toast = null)
        {
            if (toast is ToastModel m) _shown.Remove(m); else _shown.Clear();
            return InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfToast>>(0);
            b.AddComponentParameter(1, "Value", this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (_shown.Count == 0) return;
            var x = (Position?.X ?? "Right").ToLowerInvariant();
            var y = (Position?.Y ?? "Bottom").ToLowerInvariant();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-toast-container");
            b.AddAttribute(6, "style", $"position:fixed;z-index:3000;{(y == "top" ? "top" : "bottom")}:10px;{(x == "left" ? "left:10px" : x == "center" ? "left:50%" : "right:10px")}");
            foreach (var t in _shown.ToList())
            {
                b.OpenElement(7, "div");
                b.AddAttribute(8, "class", ("e-toast " + t.CssClass).Trim());
                b.AddAttribute(9, "role", "alert");
                b.AddAttribute(10, "style", "background:#fff;border:1px solid #ccc;padding:8px;margin:4px;min-width:250px" + (SfUtil.Size(Width) is { } w ? $";width:{w}" : ""));
                if (ShowCloseButton)
                {
                    b.OpenElement(11, "span");
                    b.AddAttribute(12, "class", "e-toast-close-icon");
                    b.AddAttribute(13, "style", "float:right;cursor:pointer");
                    b.AddAttribute(14, "onclick", EventCallback.Factory.Create(this, () => _shown.Remove(t)));
                    b.AddContent(15, "\u00D7");
                    b.CloseElement();
                }
                b.OpenElement(16, "div");
                b.AddAttribute(17, "class", "e-toast-title");
                b.AddContent(18, t.Title);
                b.CloseElement();
                b.OpenElement(19, "div");
                b.AddAttribute(20, "class", "e-toast-content");
                b.AddContent(21, t.Content);
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class ToastPosition : SfBaseComponent
    {
        [CascadingParameter] public SfToast? Toast { get; set; }
        [Parameter] public string? X { get; set; }
        [Parameter] public string? Y { get; set; }
        protected override void OnInitialized() { if (Toast != null) Toast.Position = this; }
    }

    public class SfMessage : SfBaseComponent
    {
        [Parameter] public MessageSeverity Severity { get; set; }
        [Parameter] public string? Content { get; set; }
        /// <summary>
        /// ShowCloseIcon and ShowIcon have no effect in this stub, which renders neither a severity
        /// icon nor a close icon; Syncfusion shows these when the flags are true.
        /// </summary>
        [Parameter] public bool ShowCloseIcon { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter] public bool Visible { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ($"e-message e-{Severity.ToString().ToLowerInvariant()} " + CssClass).Trim());
            b.AddAttribute(2, "role", "alert");
            b.AddContent(3, Content);
            b.AddContent(4, ChildContent);
            b.CloseElement();
        }
    }
}

namespace Syncfusion.Blazor.ProgressBar
{
    public enum ProgressType { Linear, Circular }

    public class SfProgressBar : SfBaseComponent
    {
        [Parameter] public double? Value { get; set; }
        [Parameter] public double? Minimum { get; set; }
        [Parameter] public double? Maximum { get; set; }
        /// <summary>
        /// Type is ignored in this stub, so a Circular bar still renders as a linear element;
        /// Syncfusion draws a circular bar for Circular.
        /// </summary>
        [Parameter] public ProgressType Type { get; set; }
        [Parameter] public bool IsIndeterminate { get; set; }
        [Parameter] public bool ShowProgressValue { get; set; }
        /// <summary>
        /// Height is never read in this stub, while Syncfusion sizes the bar by it.
        /// </summary>
        [Parameter] public string? Height { get; set; }
        [Parameter] public string? Width { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "progress");
            b.AddAttribute(1, "class", ("e-progressbar " + CssClass).Trim());
            if (SfUtil.Size(Width) is { } w) b.AddAttribute(2, "style", $"width:{w}");
            b.AddAttribute(3, "max", ((Maximum ?? 100) - (Minimum ?? 0)).ToString(CultureInfo.InvariantCulture));
            if (!IsIndeterminate && Value.HasValue) b.AddAttribute(4, "value", (Value.Value - (Minimum ?? 0)).ToString(CultureInfo.InvariantCulture));
            b.CloseElement();
            if (ShowProgressValue && Value.HasValue) b.AddContent(5, $" {Value.Value.ToString(CultureInfo.CurrentCulture)}%");
        }
    }
}

namespace Syncfusion.Blazor.Spinner
{
    public class SfSpinner : SfBaseComponent
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string? Label { get; set; }
        /// <summary>
        /// Size is ignored in this stub, whereas Syncfusion sizes the spinner by it.
        /// </summary>
        [Parameter] public string? Size { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-spinner-pane " + CssClass).Trim());
            b.AddAttribute(2, "role", "status");
            b.AddContent(3, Label ?? "\u2026");
            b.CloseElement();
        }
    }
}

namespace Syncfusion.Blazor.Layouts
{
    public enum Orientation { Horizontal, Vertical }

    public class SfSplitter : SfBaseComponent
    {
        [Parameter] public Orientation Orientation { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? Height { get; set; }

        internal List<SplitterPane> Panes { get; } = new();

        public Task CollapseAsync(int index) => SetPane(index, p => p.CollapsedNow = true);
        public Task ExpandAsync(int index) => SetPane(index, p => p.CollapsedNow = false);
        /// <summary>
        /// In this stub, removal only flags the pane hidden and keeps it in Panes, and SetPane
        /// skips flagged panes when counting indexes; Syncfusion takes the pane out of the
        /// splitter.
        /// </summary>
        public Task RemovePaneAsync(int index) => SetPane(index, p => p.Removed = true);

        private Task SetPane(int index, Action<SplitterPane> change)
        {
            var panes = Panes.Where(p => !p.Removed).ToList();
            if (index < 0 || index >= panes.Count) return Task.CompletedTask;
            change(panes[index]);
            panes[index].Refresh();
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-splitter " + CssClass).Trim());
            b.AddAttribute(2, "style", $"display:flex;flex-direction:{(Orientation == Orientation.Vertical ? "column" : "row")};" + (SfUtil.Size(Width) is { } w ? $"width:{w};" : "") + (SfUtil.Size(Height) is { } h ? $"height:{h};" : ""));
            b.OpenComponent<CascadingValue<SfSplitter>>(3);
            b.AddComponentParameter(4, "Value", this);
            b.AddComponentParameter(5, "IsFixed", true);
            b.AddComponentParameter(6, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class SplitterPanes : SfBaseComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class SplitterPane : SfBaseComponent, IDisposable
    {
        [CascadingParameter] public SfSplitter? Splitter { get; set; }
        [Parameter] public string? Size { get; set; }
        /// <summary>
        /// Min, Max, Collapsible and Resizable are ignored: this stub draws no separator bar, so
        /// users cannot drag panes to resize them or collapse them as they can in Syncfusion.
        /// </summary>
        [Parameter] public string? Min { get; set; }
        [Parameter] public string? Max { get; set; }
        [Parameter] public bool Collapsed { get; set; }
        [Parameter] public bool Collapsible { get; set; }
        [Parameter] public bool Resizable { get; set; } = true;
        [Parameter] public RenderFragment? ContentTemplate { get; set; }
        [Parameter] public string? Content { get; set; }

        internal bool CollapsedNow { get; set; }
        internal bool Removed { get; set; }
        private bool? _lastParam;

        protected override void OnInitialized() => Splitter?.Panes.Add(this);
        public void Dispose() => Splitter?.Panes.Remove(this);

        protected override void OnParametersSet()
        {
            if (_lastParam != Collapsed) { _lastParam = Collapsed; CollapsedNow = Collapsed; }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-pane " + CssClass).Trim());
            b.AddAttribute(2, "style", CollapsedNow || Removed ? "display:none" : SfUtil.Size(Size) is { } s ? $"flex:0 0 {s};overflow:auto" : "flex:1 1 auto;overflow:auto");
            b.AddContent(3, ContentTemplate);
            b.AddContent(4, Content);
            b.AddContent(5, ChildContent);
            b.CloseElement();
        }
    }
}
