// Stand-in for Syncfusion (Syncfusion.Blazor.Inputs) written from the product's usages.
// SfTextBox is an <input> (or <textarea>), SfSlider an <input type="range">.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Inputs
{
    public enum InputType { Text, Password, Email, Number, Tel, Url, Search }
    public enum FloatLabelType { Never, Always, Auto }
    public enum SliderType { Default, MinRange, Range }
    public enum Placement { Before, After, Both, None }

    public class ChangedEventArgs
    {
        public string? Value { get; set; }
        public string? PreviousValue { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class SliderChangeEventArgs<T>
    {
        public T Value { get; set; }
        public T PreviousValue { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class SfTextBox : SfBaseComponent
    {
        [Parameter] public string? Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>>? ValueExpression { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnBlur { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnFocus { get; set; }
        [Parameter] public string? Placeholder { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public InputType Type { get; set; }
        /// <summary>
        /// FloatLabelType is accepted but never read when rendering, so no floating label is drawn;
        /// the Syncfusion SfTextBox uses it to float the placeholder as a label above the input.
        /// </summary>
        [Parameter] public FloatLabelType FloatLabelType { get; set; }
        [Parameter] public bool IsReadOnly { get; set; }
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Multiline { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? ID { get; set; }

        private async Task Change(string? value)
        {
            var previous = Value;
            Value = value;
            await ValueChanged.InvokeAsync(value);
            await ValueChange.InvokeAsync(new ChangedEventArgs { Value = value, PreviousValue = previous, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, Multiline ? "textarea" : "input");
            if (!Multiline) b.AddAttribute(1, "type", Type.ToString().ToLowerInvariant());
            b.AddAttribute(2, "class", ("e-input " + CssClass).Trim());
            b.AddAttribute(3, "id", ID);
            if (SfUtil.Size(Width) is { } w) b.AddAttribute(4, "style", $"width:{w}");
            b.AddAttribute(5, "placeholder", Placeholder);
            b.AddAttribute(6, "readonly", IsReadOnly || Readonly);
            b.AddAttribute(7, "disabled", !Enabled);
            b.AddAttribute(8, "value", Value);
            b.AddAttribute(9, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Change(e.Value?.ToString())));
            b.AddAttribute(10, "onblur", OnBlur);
            b.AddAttribute(11, "onfocus", OnFocus);
            b.CloseElement();
            if (ShowClearButton && !string.IsNullOrEmpty(Value) && Enabled && !IsReadOnly)
            {
                b.OpenElement(12, "span");
                b.AddAttribute(13, "class", "e-clear-icon");
                b.AddAttribute(14, "style", "cursor:pointer");
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, () => Change(string.Empty)));
                b.AddContent(16, "\u00D7");
                b.CloseElement();
            }
        }
    }

    public class SfSlider<TValue> : SfBaseComponent
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }
        [Parameter] public double Min { get; set; }
        [Parameter] public double Max { get; set; } = 100;
        [Parameter] public double Step { get; set; } = 1;
        /// <summary>
        /// Type is stored but never read, so every slider renders one range input with a single
        /// handle, whereas the Syncfusion SfSlider draws two handles for SliderType.Range.
        /// </summary>
        [Parameter] public SliderType Type { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;

        internal SliderEvents<TValue>? Events { get; set; }

        public Task RepositionAsync() => InvokeAsync(StateHasChanged);

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && Events != null) await Events.Created.InvokeAsync(null);
        }

        private async Task Change(string? text)
        {
            var previous = Value;
            SfUtil.TryConvert(text, typeof(TValue), out var v);
            Value = (TValue)v!;
            await ValueChanged.InvokeAsync(Value);
            if (Events != null)
            {
                var args = new SliderChangeEventArgs<TValue> { Value = Value, PreviousValue = previous, IsInteracted = true };
                await Events.ValueChange.InvokeAsync(args);
                await Events.OnTooltipChange.InvokeAsync(args);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfSlider<TValue>>>(0);
            b.AddComponentParameter(1, "Value", this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "input");
            b.AddAttribute(5, "type", "range");
            b.AddAttribute(6, "class", ("e-slider " + CssClass).Trim());
            if (SfUtil.Size(Width) is { } w) b.AddAttribute(7, "style", $"width:{w}");
            b.AddAttribute(8, "min", Min.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(9, "max", Max.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(10, "step", Step.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(11, "value", Convert.ToString(Value, CultureInfo.InvariantCulture));
            b.AddAttribute(12, "disabled", !Enabled);
            b.AddAttribute(13, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Change(e.Value?.ToString())));
            b.CloseElement();
            b.OpenElement(14, "span");
            b.AddAttribute(15, "class", "e-slider-value");
            b.AddContent(16, " " + Convert.ToString(Value, CultureInfo.CurrentCulture));
            b.CloseElement();
        }
    }

    public class SliderEvents<TValue> : SfBaseComponent
    {
        [CascadingParameter] public SfSlider<TValue>? Slider { get; set; }
        [Parameter] public EventCallback<SliderChangeEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<SliderChangeEventArgs<TValue>> OnTooltipChange { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnInitialized() { if (Slider != null) Slider.Events = this; }
    }

    /// <summary>Tick settings: kept, not drawn.</summary>
    public class SliderTicks : SfBaseComponent
    {
        [Parameter] public Placement Placement { get; set; }
        [Parameter] public double LargeStep { get; set; }
        [Parameter] public double SmallStep { get; set; }
        [Parameter] public bool ShowSmallTicks { get; set; }
        [Parameter] public bool ShowButtons { get; set; }
    }
}
