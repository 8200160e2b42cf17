// Stand-in for Syncfusion (Syncfusion.Blazor.Buttons, Syncfusion.Blazor.SplitButtons) written from the product's usages.
// Buttons, check boxes and radio buttons are plain inputs; the drop-down button is a button with a list of items.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Buttons
{
    public class ChangeEventArgs<T> { public T Checked { get; set; } public bool IsInteracted { get; set; } }
    public class ChangeArgs<T> { public T Value { get; set; } public bool IsInteracted { get; set; } }

    public class SfButton : SfBaseComponent
    {
        [Parameter] public string? Content { get; set; }
        [Parameter] public string? IconCss { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string? Type { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", Type ?? "button");
            b.AddAttribute(2, "class", ("e-btn " + (IsPrimary ? "e-primary " : "") + CssClass).Trim());
            b.AddAttribute(3, "disabled", Disabled);
            b.AddAttribute(4, "onclick", OnClick);
            if (!string.IsNullOrEmpty(IconCss)) { b.OpenElement(5, "span"); b.AddAttribute(6, "class", "e-btn-icon " + IconCss); b.CloseElement(); }
            b.AddContent(7, Content);
            b.AddContent(8, ChildContent);
            b.CloseElement();
        }
    }

    public class SfCheckBox<TChecked> : SfBaseComponent
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>>? CheckedExpression { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TChecked>> ValueChange { get; set; }
        [Parameter] public string? Label { get; set; }
        [Parameter] public bool Disabled { get; set; }

        private async Task OnChange(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            Checked = (TChecked)(object)(e.Value is true);
            await CheckedChanged.InvokeAsync(Checked);
            await ValueChange.InvokeAsync(new ChangeEventArgs<TChecked> { Checked = Checked, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", ("e-checkbox-wrapper " + CssClass).Trim());
            b.OpenElement(2, "input");
            b.AddAttribute(3, "type", "checkbox");
            b.AddAttribute(4, "checked", Checked is true);
            b.AddAttribute(5, "disabled", Disabled);
            b.AddAttribute(6, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnChange));
            b.CloseElement();
            b.AddContent(7, Label);
            b.CloseElement();
        }
    }

    public class SfRadioButton<TChecked> : SfBaseComponent
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>>? CheckedExpression { get; set; }
        [Parameter] public EventCallback<ChangeArgs<TChecked>> ValueChange { get; set; }
        [Parameter] public string? Value { get; set; }
        [Parameter] public string? Name { get; set; }
        [Parameter] public string? Label { get; set; }
        [Parameter] public bool Disabled { get; set; }

        private async Task OnChange()
        {
            SfUtil.TryConvert(Value, typeof(TChecked), out var v);
            Checked = (TChecked)v!;
            await CheckedChanged.InvokeAsync(Checked);
            await ValueChange.InvokeAsync(new ChangeArgs<TChecked> { Value = Checked, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", ("e-radio-wrapper " + CssClass).Trim());
            b.OpenElement(2, "input");
            b.AddAttribute(3, "type", "radio");
            b.AddAttribute(4, "name", Name);
            b.AddAttribute(5, "value", Value);
            b.AddAttribute(6, "checked", Equals(Checked?.ToString(), Value));
            b.AddAttribute(7, "disabled", Disabled);
            b.AddAttribute(8, "onchange", EventCallback.Factory.Create(this, OnChange));
            b.CloseElement();
            b.AddContent(9, Label);
            b.CloseElement();
        }
    }
}

namespace Syncfusion.Blazor.SplitButtons
{
    public class MenuEventArgs { public DropDownMenuItem Item { get; set; } }

    public class SfDropDownButton : SfBaseComponent
    {
        [Parameter] public string? Content { get; set; }
        [Parameter] public string? IconCss { get; set; }
        [Parameter] public bool Disabled { get; set; }

        internal DropDownButtonEvents? Events { get; set; }
        private bool _open;

        internal async Task Select(DropDownMenuItem item)
        {
            _open = false;
            if (Events != null) await Events.Selected.InvokeAsync(new MenuEventArgs { Item = item });
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-dropdown-btn " + CssClass).Trim());
            b.AddAttribute(2, "style", "display:inline-block;position:relative");
            b.OpenElement(3, "button");
            b.AddAttribute(4, "class", "e-btn");
            b.AddAttribute(5, "disabled", Disabled);
            b.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, () => _open = !_open));
            if (!string.IsNullOrEmpty(IconCss)) { b.OpenElement(7, "span"); b.AddAttribute(8, "class", "e-btn-icon " + IconCss); b.CloseElement(); }
            b.AddContent(9, Content);
            b.CloseElement();
            b.OpenElement(10, "ul");
            b.AddAttribute(11, "class", "e-dropdown-popup e-popup");
            b.AddAttribute(12, "style", _open ? "position:absolute;z-index:1000;background:#fff;border:1px solid #ccc;list-style:none;padding:4px" : "display:none");
            b.OpenComponent<CascadingValue<SfDropDownButton>>(13);
            b.AddComponentParameter(14, "Value", this);
            b.AddComponentParameter(15, "IsFixed", true);
            b.AddComponentParameter(16, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class DropDownMenuItems : SfBaseComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class DropDownMenuItem : SfBaseComponent
    {
        [CascadingParameter] public SfDropDownButton? Button { get; set; }
        [Parameter] public string? Id { get; set; }
        [Parameter] public string? Text { get; set; }
        [Parameter] public string? IconCss { get; set; }
        [Parameter] public string? Url { get; set; }
        [Parameter] public string? UrlPath { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool IsSeparator { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "li");
            if (IsSeparator) { b.AddAttribute(1, "class", "e-separator"); b.OpenElement(2, "hr"); b.CloseElement(); b.CloseElement(); return; }
            b.AddAttribute(3, "class", "e-item" + (Disabled ? " e-disabled" : ""));
            var url = UrlPath ?? Url;
            b.OpenElement(4, "a");
            if (!string.IsNullOrEmpty(url) && !Disabled) b.AddAttribute(5, "href", url);
            if (!Disabled && Button != null) b.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, () => Button.Select(this)));
            if (!string.IsNullOrEmpty(IconCss)) { b.OpenElement(7, "span"); b.AddAttribute(8, "class", IconCss); b.CloseElement(); }
            b.AddContent(9, Text);
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class DropDownButtonEvents : SfBaseComponent
    {
        [CascadingParameter] public SfDropDownButton? Button { get; set; }
        [Parameter] public EventCallback<MenuEventArgs> Selected { get; set; }

        protected override void OnInitialized() { if (Button != null) Button.Events = this; }
    }

    /// <summary>A button that shows it is busy from its click until EndProgressAsync (or Duration ms).</summary>
    public class SfProgressButton : SfBaseComponent
    {
        [Parameter] public string? Content { get; set; }
        [Parameter] public string? IconCss { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public double Duration { get; set; } = 2000;
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        private bool _busy;

        private async Task Click(MouseEventArgs e)
        {
            _busy = true;
            var duration = Duration;
            _ = Task.Delay(TimeSpan.FromMilliseconds(duration)).ContinueWith(_ => EndProgressAsync());
            await OnClick.InvokeAsync(e);
        }

        public Task EndProgressAsync()
        {
            _busy = false;
            return InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", ("e-btn e-progress-btn " + (IsPrimary ? "e-primary " : "") + (_busy ? "e-progress-active " : "") + CssClass).Trim());
            b.AddAttribute(3, "disabled", Disabled || _busy);
            b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            b.AddContent(5, Content);
            b.AddContent(6, ChildContent);
            // While busy, this stub only appends an ellipsis to the button text. Syncfusion's
            // progress button shows a spinner inside the button instead.
            if (_busy) b.AddContent(7, " \u2026");
            b.CloseElement();
        }
    }
}
