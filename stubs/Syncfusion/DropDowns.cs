// Stand-in for Syncfusion (Syncfusion.Blazor.DropDowns) written from the product's usages.
// SfDropDownList is a <select>, SfMultiSelect a multiple <select>, SfListBox a list with selection and
// drag-and-drop; the field settings name the item properties that give each option's text and value.
using System.Collections;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// Renders the drop-down components as native HTML controls: SfDropDownList and SfMultiSelect
    /// as select elements whose option values are item positions, and SfListBox as a list that
    /// selects items by click and Ctrl-click. Field settings, selection settings and event
    /// components reach their parent through the cascade. There are no popups, filtering, grouping
    /// or clear buttons, so ShowClearButton, ShowSelectAll, ShowDropDownIcon, the multi-select
    /// Mode, GroupBy and ShowCheckbox change nothing.
    /// </summary>
    public enum SelectionMode { Single, Multiple }
    public enum VisualMode { Default, Box, Delimiter, CheckBox }

    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public TItem ItemData { get; set; }
        public TItem PreviousItemData { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class ListBoxChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public List<TItem> Items { get; set; } = new();
    }

    public class DropEventArgs<T>
    {
        public int DropIndex { get; set; }
        public int PreviousIndex { get; set; }
        public IEnumerable<T> Items { get; set; } = Enumerable.Empty<T>();
        public bool Cancel { get; set; }
    }

    public class BeforeOpenEventArgs { public bool Cancel { get; set; } }

    /// <summary>What the field and selection settings of any drop-down register with.</summary>
    public interface IDropDownParent
    {
        void SetFields(string? text, string? value);
        void SetMode(SelectionMode mode);
    }

    /// <summary>What the field settings and event components register with.</summary>
    public abstract class DropDownBase<TValue, TItem> : SfBaseComponent, IDropDownParent
    {
        [Parameter] public IEnumerable<TItem>? DataSource { get; set; }
        [Parameter] public string? Placeholder { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }

        internal string? TextField { get; set; }
        internal string? ValueField { get; set; }
        internal object? Events { get; set; }

        public virtual void SetMode(SelectionMode mode) { }

        public void SetFields(string? text, string? value)
        {
            bool changed = TextField != text || ValueField != value;
            TextField = text;
            ValueField = value;
            if (changed) Refresh();
        }

        protected List<TItem> Items => DataSource?.ToList() ?? new List<TItem>();

        protected object? ItemValue(TItem item) => string.IsNullOrEmpty(ValueField) || item is string || item is ValueType ? item : SfUtil.GetValue(item, ValueField);

        protected string ItemText(TItem item) => Convert.ToString(string.IsNullOrEmpty(TextField) || item is string || item is ValueType ? item : SfUtil.GetValue(item, TextField)) ?? string.Empty;

        protected static T As<T>(object? value) => SfUtil.TryConvert(value, typeof(T), out var v) && v != null ? (T)v : default!;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<DropDownBase<TValue, TItem>>>(0);
            b.AddComponentParameter(1, "Value", this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            BuildInput(b);
        }

        protected abstract void BuildInput(RenderTreeBuilder b);
    }

    public class SfDropDownList<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }
        /// <summary>
        /// Index is accepted but never read, so it does not preselect an item as it does in
        /// Syncfusion.
        /// </summary>
        [Parameter] public int? Index { get; set; }

        private TItem? _item;

        private async Task OnChange(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var items = Items;
            var previous = _item;
            _item = int.TryParse(e.Value?.ToString(), out var i) && i >= 0 && i < items.Count ? items[i] : default;
            Value = _item == null ? default! : As<TValue>(ItemValue(_item));
            await ValueChanged.InvokeAsync(Value);
            if (Events is DropDownListEvents<TValue, TItem> ev)
                await ev.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = Value, ItemData = _item!, PreviousItemData = previous!, IsInteracted = true });
        }

        public async Task ClearAsync()
        {
            var previous = _item;
            _item = default;
            Value = default!;
            await ValueChanged.InvokeAsync(Value);
            if (Events is DropDownListEvents<TValue, TItem> ev)
                await ev.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = Value, PreviousItemData = previous!, IsInteracted = false });
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Both popup methods complete at once without doing anything, since this stub has no popup
        /// to open or close.
        /// </summary>
        public Task HidePopupAsync() => Task.CompletedTask;

        public Task ShowPopupAsync() => Task.CompletedTask;

        protected override void BuildInput(RenderTreeBuilder b)
        {
            var items = Items;
            int selected = Value == null ? -1 : items.FindIndex(x => Equals(Convert.ToString(ItemValue(x)), Convert.ToString(Value)));
            b.OpenElement(10, "select");
            b.AddAttribute(11, "class", ("e-dropdownlist e-input " + CssClass).Trim());
            if (SfUtil.Size(Width) is { } w) b.AddAttribute(12, "style", $"width:{w}");
            b.AddAttribute(13, "disabled", !Enabled || Readonly);
            b.AddAttribute(14, "value", selected.ToString());
            b.AddAttribute(15, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnChange));
            b.OpenElement(16, "option");
            b.AddAttribute(17, "value", "-1");
            b.AddContent(18, Placeholder);
            b.CloseElement();
            for (int i = 0; i < items.Count; i++)
            {
                b.OpenElement(19, "option");
                b.AddAttribute(20, "value", i.ToString());
                b.AddContent(21, ItemText(items[i]));
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class SfMultiSelect<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }
        [Parameter] public VisualMode Mode { get; set; }
        [Parameter] public bool ShowDropDownIcon { get; set; }
        [Parameter] public bool ShowSelectAll { get; set; }

        private async Task OnChange(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var items = Items;
            var picked = (e.Value as IEnumerable<string> ?? Array.Empty<string>()).Select(int.Parse).Where(i => i < items.Count).Select(i => ItemValue(items[i])).ToList();
            var element = typeof(TValue).IsArray ? typeof(TValue).GetElementType()! : typeof(object);
            var array = Array.CreateInstance(element, picked.Count);
            for (int i = 0; i < picked.Count; i++) array.SetValue(As<object>(SfUtil.TryConvert(picked[i], element, out var v) ? v : null), i);
            Value = As<TValue>(array);
            await ValueChanged.InvokeAsync(Value);
        }

        /// <summary>
        /// OnOpen fires when the select gains focus rather than when a popup opens, and setting
        /// Cancel on its arguments has no effect.
        /// </summary>
        private Task OnFocus() => Events is MultiSelectEvents<TValue, TItem> ev ? ev.OnOpen.InvokeAsync(new BeforeOpenEventArgs()) : Task.CompletedTask;

        protected override void BuildInput(RenderTreeBuilder b)
        {
            var items = Items;
            var chosen = (Value as IEnumerable)?.Cast<object>().Select(x => Convert.ToString(x)).ToHashSet() ?? new HashSet<string?>();
            b.OpenElement(10, "select");
            b.AddAttribute(11, "multiple", true);
            b.AddAttribute(12, "class", ("e-multiselect e-input " + CssClass).Trim());
            b.AddAttribute(13, "title", Placeholder);
            b.AddAttribute(14, "disabled", !Enabled || Readonly);
            b.AddAttribute(15, "onfocus", EventCallback.Factory.Create(this, OnFocus));
            b.AddAttribute(16, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnChange));
            for (int i = 0; i < items.Count; i++)
            {
                b.OpenElement(17, "option");
                b.AddAttribute(18, "value", i.ToString());
                b.AddAttribute(19, "selected", chosen.Contains(Convert.ToString(ItemValue(items[i]))));
                b.AddContent(20, ItemText(items[i]));
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class SfListBox<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public bool AllowDragAndDrop { get; set; }

        private SelectionMode Mode { get; set; } = SelectionMode.Multiple;

        public override void SetMode(SelectionMode mode) => Mode = mode;
        private readonly List<string?> _selected = new();
        private int _drag = -1;

        protected override void OnParametersSet()
        {
            if (Value is IEnumerable values && Value is not string) { _selected.Clear(); _selected.AddRange(values.Cast<object>().Select(x => Convert.ToString(x))); }
        }

        public async Task SelectItemsAsync(IEnumerable<string?> values, bool isSelect = true)
        {
            if (Mode == SelectionMode.Single && isSelect) _selected.Clear();
            foreach (var v in values) { _selected.Remove(v); if (isSelect) _selected.Add(v); }
            await Changed();
        }

        private async Task Click(TItem item, MouseEventArgs e)
        {
            var key = Convert.ToString(ItemValue(item));
            if (Mode == SelectionMode.Single || !e.CtrlKey) _selected.Clear();
            if (!_selected.Remove(key)) _selected.Add(key);
            await Changed();
        }

        private async Task Changed()
        {
            var items = Items.Where(x => _selected.Contains(Convert.ToString(ItemValue(x)))).ToList();
            Value = As<TValue>(typeof(TValue).IsArray ? _selected.ToArray() : _selected.FirstOrDefault());
            await ValueChanged.InvokeAsync(Value);
            if (Events is ListBoxEvents<TValue, TItem> ev) await ev.OnChange.InvokeAsync(new ListBoxChangeEventArgs<TValue, TItem> { Value = Value, Items = items });
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// The drop only raises OnDrop. The items are not reordered and Cancel on the arguments is
        /// ignored, whereas Syncfusion moves the dragged item within the list.
        /// </summary>
        private async Task Drop(int index)
        {
            var items = Items;
            if (_drag < 0 || _drag >= items.Count) return;
            var args = new DropEventArgs<TItem> { DropIndex = index, PreviousIndex = _drag, Items = new[] { items[_drag] } };
            _drag = -1;
            if (Events is ListBoxEvents<TValue, TItem> ev) await ev.OnDrop.InvokeAsync(args);
        }

        protected override void BuildInput(RenderTreeBuilder b)
        {
            var items = Items;
            b.OpenElement(10, "ul");
            b.AddAttribute(11, "class", ("e-listbox " + CssClass).Trim());
            b.AddAttribute(12, "style", "list-style:none;padding:0");
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                int index = i;
                b.OpenElement(13, "li");
                b.AddAttribute(14, "class", "e-list-item" + (_selected.Contains(Convert.ToString(ItemValue(item))) ? " e-selected e-active" : ""));
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => Click(item, e)));
                if (AllowDragAndDrop)
                {
                    b.AddAttribute(16, "draggable", "true");
                    b.AddAttribute(17, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, _ => _drag = index));
                    b.AddAttribute(18, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, _ => { }));
                    b.AddEventPreventDefaultAttribute(19, "ondragover", true);
                    b.AddAttribute(20, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, _ => Drop(index)));
                }
                b.AddContent(21, ItemText(item));
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public abstract class DropDownChildBase<TValue, TItem> : SfBaseComponent
    {
        [CascadingParameter] public DropDownBase<TValue, TItem>? Parent { get; set; }
        protected override void OnInitialized() { if (Parent != null) Parent.Events = this; }
    }

    public class DropDownListEvents<TValue, TItem> : DropDownChildBase<TValue, TItem>
    {
        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
    }

    public class MultiSelectEvents<TValue, TItem> : DropDownChildBase<TValue, TItem>
    {
        [Parameter] public EventCallback<BeforeOpenEventArgs> OnOpen { get; set; }
    }

    public class ListBoxEvents<TValue, TItem> : DropDownChildBase<TValue, TItem>
    {
        [Parameter] public EventCallback<ListBoxChangeEventArgs<TValue, TItem>> OnChange { get; set; }
        [Parameter] public EventCallback<DropEventArgs<TItem>> OnDrop { get; set; }
    }

    /// <summary>Names the item properties for text and value; the parent is found by the cascade of any drop-down.</summary>
    public abstract class FieldSettingsBase : SfBaseComponent
    {
        [CascadingParameter] public IDropDownParent? Parent { get; set; }
        [Parameter] public string? Text { get; set; }
        [Parameter] public string? Value { get; set; }
        [Parameter] public string? GroupBy { get; set; }

        protected override void OnParametersSet() => Parent?.SetFields(Text, Value);
    }

    public class DropDownListFieldSettings : FieldSettingsBase { }
    public class MultiSelectFieldSettings : FieldSettingsBase { }
    public class ListBoxFieldSettings : FieldSettingsBase { }

    public class ListBoxSelectionSettings : SfBaseComponent
    {
        [CascadingParameter] public IDropDownParent? Parent { get; set; }
        [Parameter] public SelectionMode Mode { get; set; }
        [Parameter] public bool ShowCheckbox { get; set; }

        protected override void OnParametersSet() => Parent?.SetMode(Mode);
    }
}
