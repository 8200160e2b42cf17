// Stand-in for Syncfusion (Syncfusion.Blazor.Popups) written from the product's usages.
// SfDialog shows its header, content and buttons while Visible; SfDialogService shows confirm/alert
// boxes through the SfDialogProvider in the layout; SfTooltip sets a title on its content or target.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Syncfusion.Blazor.Popups
{
    public enum Position { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
    public enum ResizeDirection { South, North, East, West, NorthEast, NorthWest, SouthEast, SouthWest, All }

    public class BeforeCloseEventArgs { public bool Cancel { get; set; } public bool IsInteracted { get; set; } }
    public class CloseEventArgs { public bool IsInteracted { get; set; } }
    public class OpenEventArgs { public bool Cancel { get; set; } }

    public class SfDialog : SfBaseComponent
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string? Header { get; set; }
        [Parameter] public string? Content { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? Height { get; set; }
        [Parameter] public string? MinHeight { get; set; }
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        /// <summary>
        /// CloseOnEscape, AllowDragging, EnableResize, ResizeHandles, Target and AllowPrerender are
        /// accepted but never read in this stub, so the dialog does not close on Escape, move,
        /// resize or render inside Target as the Syncfusion dialog does.
        /// </summary>
        [Parameter] public bool CloseOnEscape { get; set; } = true;
        [Parameter] public bool AllowDragging { get; set; }
        [Parameter] public bool EnableResize { get; set; }
        [Parameter] public ResizeDirection[]? ResizeHandles { get; set; }
        [Parameter] public string? Target { get; set; }
        [Parameter] public double ZIndex { get; set; } = 1000;
        [Parameter] public bool AllowPrerender { get; set; }

        internal DialogTemplates? Templates { get; set; }
        internal DialogEvents? Events { get; set; }
        internal DialogButtons? Buttons { get; set; }
        internal DialogPositionData? PositionData { get; set; }
        private bool _shown;
        private bool? _lastParam;

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            await base.SetParametersAsync(parameters);
            // Visible given by the parent counts only when it changes; ShowAsync/HideAsync set it in between.
            if (_lastParam != Visible) { _lastParam = Visible; _shown = Visible; }
        }

        /// <summary>
        /// isFullScreen is ignored in this stub; Syncfusion shows the dialog full screen when it is
        /// true.
        /// </summary>
        public async Task ShowAsync(bool? isFullScreen = null)
        {
            if (_shown) return;
            _shown = true;
            await VisibleChanged.InvokeAsync(true);
            if (Events != null) await Events.Opened.InvokeAsync(new OpenEventArgs());
            await InvokeAsync(StateHasChanged);
        }

        public async Task HideAsync()
        {
            if (!_shown) return;
            var args = new BeforeCloseEventArgs();
            if (Events != null) await Events.OnClose.InvokeAsync(args);
            if (args.Cancel) return;
            _shown = false;
            await VisibleChanged.InvokeAsync(false);
            if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs());
            await InvokeAsync(StateHasChanged);
        }

        internal void Changed() => Refresh();

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "style", _shown ? null : "display:none");
            if (IsModal)
            {
                b.OpenElement(2, "div");
                b.AddAttribute(3, "class", "e-dlg-overlay");
                b.AddAttribute(4, "style", $"position:fixed;inset:0;background:rgba(0,0,0,.3);z-index:{ZIndex - 1}");
                b.CloseElement();
            }
            b.OpenElement(5, "div");
            b.AddAttribute(6, "class", ("e-dialog e-popup " + CssClass).Trim());
            b.AddAttribute(7, "role", "dialog");
            b.AddAttribute(8, "style", $"position:fixed;left:50%;top:50%;transform:translate(-50%,-50%);background:#fff;border:1px solid #ccc;padding:8px;overflow:auto;max-height:95vh;max-width:98vw;z-index:{ZIndex};"
                + (SfUtil.Size(Width) is { } w ? $"width:{w};" : "") + (SfUtil.Size(Height) is { } h && h != "auto" ? $"height:{h};" : "") + (SfUtil.Size(MinHeight) is { } mh ? $"min-height:{mh};" : ""));
            b.OpenElement(9, "div");
            b.AddAttribute(10, "class", "e-dlg-header-content");
            if (ShowCloseIcon)
            {
                b.OpenElement(11, "button");
                b.AddAttribute(12, "class", "e-dlg-closeicon-btn");
                b.AddAttribute(13, "style", "float:right");
                b.AddAttribute(14, "onclick", EventCallback.Factory.Create(this, HideAsync));
                b.AddContent(15, "\u00D7");
                b.CloseElement();
            }
            b.OpenElement(16, "div");
            b.AddAttribute(17, "class", "e-dlg-header");
            if (Templates?.Header != null) b.AddContent(18, Templates.Header); else b.AddContent(19, Header);
            b.CloseElement();
            b.CloseElement();
            b.OpenElement(20, "div");
            b.AddAttribute(21, "class", "e-dlg-content");
            b.OpenComponent<CascadingValue<SfDialog>>(22);
            b.AddComponentParameter(23, "Value", this);
            b.AddComponentParameter(24, "IsFixed", true);
            b.AddComponentParameter(25, "ChildContent", ChildContent);
            b.CloseComponent();
            if (Templates?.Content != null) b.AddContent(26, Templates.Content); else b.AddContent(27, Content);
            b.CloseElement();
            if (Templates?.FooterTemplate != null || Buttons != null)
            {
                b.OpenElement(28, "div");
                b.AddAttribute(29, "class", "e-footer-content");
                b.AddContent(30, Templates?.FooterTemplate);
                b.AddContent(31, Buttons?.ChildContent);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }

    public abstract class DialogChildBase : SfBaseComponent
    {
        [CascadingParameter] public SfDialog? Dialog { get; set; }
    }

    public class DialogTemplates : DialogChildBase
    {
        [Parameter] public RenderFragment? Header { get; set; }
        [Parameter] public RenderFragment? Content { get; set; }
        [Parameter] public RenderFragment? FooterTemplate { get; set; }

        protected override void OnParametersSet()
        {
            if (Dialog == null) return;
            bool first = Dialog.Templates == null;
            Dialog.Templates = this;
            if (first) Dialog.Changed();
        }
    }

    public class DialogEvents : DialogChildBase
    {
        [Parameter] public EventCallback<BeforeCloseEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<CloseEventArgs> Closed { get; set; }
        [Parameter] public EventCallback<OpenEventArgs> Opened { get; set; }

        protected override void OnInitialized() { if (Dialog != null) Dialog.Events = this; }
    }

    /// <summary>Its buttons are rendered by the dialog in its footer.</summary>
    public class DialogButtons : DialogChildBase
    {
        protected override void OnInitialized() { if (Dialog != null) { Dialog.Buttons = this; Dialog.Changed(); } }
        protected override void BuildRenderTree(RenderTreeBuilder b) { }
    }

    public class DialogButton : SfBaseComponent
    {
        [Parameter] public string? Content { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "class", ("e-btn " + (IsPrimary ? "e-primary " : "") + CssClass).Trim());
            b.AddAttribute(2, "disabled", Disabled);
            b.AddAttribute(3, "onclick", OnClick);
            b.AddContent(4, Content);
            b.AddContent(5, ChildContent);
            b.CloseElement();
        }
    }

    public class DialogPositionData : DialogChildBase
    {
        /// <summary>
        /// X and Y are stored but never applied, so the stub always centres the dialog; Syncfusion
        /// positions it by these values.
        /// </summary>
        [Parameter] public string? X { get; set; }
        [Parameter] public string? Y { get; set; }
        protected override void OnInitialized() { if (Dialog != null) Dialog.PositionData = this; }
    }

    public class DialogOptions
    {
        public string? PrimaryButtonText { get; set; }
        public string? CancelButtonText { get; set; }
    }

    /// <summary>Confirm and alert boxes; shown by the SfDialogProvider that the layout renders.</summary>
    public class SfDialogService
    {
        internal event System.Action? Changed;
        internal (string Content, string Title, bool Confirm, TaskCompletionSource<bool> Done)? Current { get; private set; }

        /// <summary>
        /// The options argument is ignored in this stub, and the buttons always read OK and Cancel;
        /// in Syncfusion the options can change the buttons.
        /// </summary>
        public Task<bool> ConfirmAsync(string content, string title = "", DialogOptions? options = null) => Open(content, title, true);

        public Task AlertAsync(string content, string title = "", DialogOptions? options = null) => Open(content, title, false);

        private Task<bool> Open(string content, string title, bool confirm)
        {
            var done = new TaskCompletionSource<bool>();
            Current = (content, title, confirm, done);
            Changed?.Invoke();
            return done.Task;
        }

        internal void Close(bool result)
        {
            var current = Current;
            Current = null;
            Changed?.Invoke();
            current?.Done.TrySetResult(result);
        }
    }

    public class SfDialogProvider : SfBaseComponent, IDisposable
    {
        [Inject] private SfDialogService Service { get; set; }

        protected override void OnInitialized() => Service.Changed += OnChanged;
        private void OnChanged() => InvokeAsync(StateHasChanged);
        public void Dispose() => Service.Changed -= OnChanged;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (Service.Current is not { } c) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-dlg-overlay");
            b.AddAttribute(2, "style", "position:fixed;inset:0;background:rgba(0,0,0,.3);z-index:2000");
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "e-dialog e-popup");
            b.AddAttribute(5, "role", "alertdialog");
            b.AddAttribute(6, "style", "position:fixed;left:50%;top:30%;transform:translate(-50%,-50%);background:#fff;border:1px solid #ccc;padding:12px;min-width:300px");
            b.OpenElement(7, "div");
            b.AddAttribute(8, "class", "e-dlg-header");
            b.AddContent(9, c.Title);
            b.CloseElement();
            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "e-dlg-content");
            b.AddContent(12, c.Content);
            b.CloseElement();
            b.OpenElement(13, "div");
            b.AddAttribute(14, "class", "e-footer-content");
            b.OpenElement(15, "button");
            b.AddAttribute(16, "class", "e-btn e-primary");
            b.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, () => Service.Close(true)));
            b.AddContent(18, "OK");
            b.CloseElement();
            if (c.Confirm)
            {
                b.OpenElement(19, "button");
                b.AddAttribute(20, "class", "e-btn");
                b.AddAttribute(21, "onclick", EventCallback.Factory.Create(this, () => Service.Close(false)));
                b.AddContent(22, "Cancel");
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }
    }

    /// <summary>Shows Content as the title (hover text) of its child content, or of the elements Target selects.</summary>
    public class SfTooltip : SfBaseComponent
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Parameter] public string? Content { get; set; }
        /// <summary>
        /// ContentTemplate, Position, OpensOn and Width are ignored in this stub, and the hover
        /// text is the browser's native title; Syncfusion shows a styled popup placed by Position
        /// and opened by OpensOn.
        /// </summary>
        [Parameter] public RenderFragment? ContentTemplate { get; set; }
        [Parameter] public string? Target { get; set; }
        [Parameter] public Position Position { get; set; }
        [Parameter] public object? OpensOn { get; set; }
        [Parameter] public string? Width { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!string.IsNullOrEmpty(Target) && !string.IsNullOrEmpty(Content))
            {
                try { await JS.InvokeVoidAsync("sfBlazorStandIn.tooltip", Target, Content); }
                catch (JSException) { }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (ChildContent == null) return;
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", ("e-tooltip " + CssClass).Trim());
            b.AddAttribute(2, "title", Content);
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }
}
