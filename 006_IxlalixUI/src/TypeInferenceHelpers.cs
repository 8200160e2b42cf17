using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;

// The generic type-inference helpers that compiled markup calls: each opens one component and
// passes the caller's values, which arrive by position (sequence number, value, ...), to named
// parameters. Grid flags are, in order: AllowPaging, AllowSorting, AllowFiltering, AllowResizing,
// AllowExcelExport, AllowSelection, AllowGrouping, AllowReordering, AllowTextWrap,
// ShowColumnChooser.
internal static class InferenceRender
{
    /// <summary>
    /// Helpers pass their flags by position, and each flag takes the name at the same index here.
    /// Inserting or reordering a name changes which option every existing caller sets.
    /// </summary>
    private static readonly string[] GridFlags =
    {
        "AllowPaging", "AllowSorting", "AllowFiltering", "AllowResizing", "AllowExcelExport",
        "AllowSelection", "AllowGrouping", "AllowReordering", "AllowTextWrap", "ShowColumnChooser"
    };

    /// <summary>Opens an SfGrid; values holds (sequence, value) pairs: the named ones, then the flags.</summary>
    public static void Grid<T>(RenderTreeBuilder b, int seq, (int Seq, string Name, object Value)[] named, (int Seq, bool Value)[] flags,
        int captureSeq, Action<SfGrid<T>> capture)
    {
        // Named parameters go in first, then flags, then the reference capture. Blazor requires a
        // component's attribute frames before any other frame, so the capture must stay last.
        b.OpenComponent<SfGrid<T>>(seq);
        foreach (var (s, name, value) in named)
        {
            // A null name drops the entry, so a caller can leave a parameter out without shifting
            // the others.
            if (name != null)
            {
                b.AddComponentParameter(s, name, value);
            }
        }
        // Both lengths bound the loop. Flags beyond the ten names are ignored, and a short list
        // sets only the leading options: two flags set AllowPaging and AllowSorting and leave the
        // rest at the grid's defaults.
        for (int i = 0; i < flags.Length && i < GridFlags.Length; i++)
        {
            b.AddComponentParameter(flags[i].Seq, GridFlags[i], flags[i].Value);
        }
        // The cast holds because the captured instance is the SfGrid<T> opened above.
        b.AddComponentReferenceCapture(captureSeq, o => capture((SfGrid<T>)o));
        b.CloseComponent();
    }

    public static void Validation<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> field)
    {
        // ValidationMessage needs a cascading EditContext and a For expression. It throws without
        // either, so this only renders inside an EditForm.
        b.OpenComponent<ValidationMessage<T>>(seq);
        b.AddComponentParameter(s0, "For", field);
        b.CloseComponent();
    }

    public static void Number<T>(RenderTreeBuilder b, int seq, int min0, int min, int id0, string id, int css0, string css,
        int v0, T value, int c0, EventCallback<T> changed, int e0, Expression<Func<T>> expression, int ph0 = 0, string placeholder = null)
    {
        b.OpenComponent<InputNumber<T>>(seq);
        // min, id and class are added as attributes, not parameters, so InputNumber passes them on
        // to the rendered input element.
        b.AddAttribute(min0, "min", min);
        b.AddAttribute(id0, "id", id);
        b.AddAttribute(css0, "class", css);
        // The placeholder attribute is emitted only when one is given. Otherwise ph0 goes unused,
        // which is why it can default to 0.
        if (placeholder != null)
        {
            b.AddAttribute(ph0, "placeholder", placeholder);
        }
        b.AddComponentParameter(v0, "Value", value);
        b.AddComponentParameter(c0, "ValueChanged", changed);
        // InputNumber throws when ValueExpression is missing. Value and ValueChanged alone do not
        // identify the field for the EditContext.
        b.AddComponentParameter(e0, "ValueExpression", expression);
        b.CloseComponent();
    }

    public static void Radio<T>(RenderTreeBuilder b, int seq, int l0, string label, int n0, string name, int v0, string radioValue,
        int css0, string css, int c0, T checkedValue, int cc0, EventCallback<T> changed, int e0, Expression<Func<T>> expression)
    {
        b.OpenComponent<SfRadioButton<T>>(seq);
        b.AddComponentParameter(l0, "Label", label);
        b.AddComponentParameter(n0, "Name", name);
        b.AddComponentParameter(v0, "Value", radioValue);
        // CssClass is sent only when a class is given. aqf and aqs pass null with sequence 0, so
        // their radios keep the component's default.
        if (css != null)
        {
            b.AddComponentParameter(css0, "CssClass", css);
        }
        b.AddComponentParameter(c0, "Checked", checkedValue);
        b.AddComponentParameter(cc0, "CheckedChanged", changed);
        b.AddComponentParameter(e0, "CheckedExpression", expression);
        b.CloseComponent();
    }

    public static void CheckBox<T>(RenderTreeBuilder b, int seq, int l0, string label, int c0, T checkedValue, int cc0, EventCallback<T> changed,
        int e0, Expression<Func<T>> expression, int d0 = 0, bool? disabled = null)
    {
        b.OpenComponent<SfCheckBox<T>>(seq);
        // Label and Disabled are left out when null so the check box keeps its defaults; d0 is
        // then unused.
        if (label != null)
        {
            b.AddComponentParameter(l0, "Label", label);
        }
        if (disabled != null)
        {
            b.AddComponentParameter(d0, "Disabled", disabled.Value);
        }
        b.AddComponentParameter(c0, "Checked", checkedValue);
        b.AddComponentParameter(cc0, "CheckedChanged", changed);
        b.AddComponentParameter(e0, "CheckedExpression", expression);
        b.CloseComponent();
    }
}

/// <summary>PageServerConnection's form fields.</summary>
internal static class ac
{
    public static void aqa<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqb<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqd<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqg<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqi<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aql<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqm<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqn<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqo<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqp<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqq<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqu<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqv<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqw<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqx<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void aqz<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);
    public static void arc<T>(RenderTreeBuilder b, int seq, int s0, Expression<Func<T>> f) => InferenceRender.Validation(b, seq, s0, f);

    public static void aqc<T>(RenderTreeBuilder b, int seq, int s0, bool spin, int s1, int min, int s2, string id, int s3, string css,
        int s4, T value, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Number(b, seq, s1, min, s2, id, s3, css, s4, value, s5, changed, s6, e);
    public static void aqh<T>(RenderTreeBuilder b, int seq, int s0, bool spin, int s1, int min, int s2, string id, int s3, string css,
        int s4, T value, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Number(b, seq, s1, min, s2, id, s3, css, s4, value, s5, changed, s6, e);
    public static void aqk<T>(RenderTreeBuilder b, int seq, int s0, bool spin, int s1, int min, int s2, string id, int s3, string css,
        int s4, T value, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Number(b, seq, s1, min, s2, id, s3, css, s4, value, s5, changed, s6, e);
    /// <summary>
    /// aqy has a placeholder at s5, which moves value, callback and expression to s6 through s8.
    /// aqc, aqh and aqk keep them at s4 through s6.
    /// </summary>
    public static void aqy<T>(RenderTreeBuilder b, int seq, int s0, bool spin, int s1, int min, int s2, string id, int s3, string css,
        int s4, bool strict, int s5, string placeholder, int s6, T value, int s7, EventCallback<T> changed, int s8, Expression<Func<T>> e) =>
        InferenceRender.Number(b, seq, s1, min, s2, id, s3, css, s6, value, s7, changed, s8, e, s5, placeholder);

    public static void aqe<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, string name, int s2, string value, int s3, string css,
        int s4, T check, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Radio(b, seq, s0, label, s1, name, s2, value, s3, css, s4, check, s5, changed, s6, e);
    public static void aqr<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, string name, int s2, string value, int s3, string css,
        int s4, T check, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Radio(b, seq, s0, label, s1, name, s2, value, s3, css, s4, check, s5, changed, s6, e);
    public static void aqf<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, string name, int s2, string value,
        int s4, T check, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Radio(b, seq, s0, label, s1, name, s2, value, 0, null, s4, check, s5, changed, s6, e);
    public static void aqs<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, string name, int s2, string value,
        int s4, T check, int s5, EventCallback<T> changed, int s6, Expression<Func<T>> e) =>
        InferenceRender.Radio(b, seq, s0, label, s1, name, s2, value, 0, null, s4, check, s5, changed, s6, e);

    public static void aqj<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, T check, int s2, EventCallback<T> changed, int s3, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s1, check, s2, changed, s3, e);
    public static void aqt<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, T check, int s2, EventCallback<T> changed, int s3, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s1, check, s2, changed, s3, e);
    public static void ara<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, T check, int s2, EventCallback<T> changed, int s3, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s1, check, s2, changed, s3, e);
    /// <summary>The id goes to the label slot's place as the box's id; the bool disables the box.</summary>
    public static void arb<T>(RenderTreeBuilder b, int seq, int s0, string id, int s1, bool disabled, int s2, T check, int s3, EventCallback<T> changed, int s4, Expression<Func<T>> e)
    {
        b.OpenComponent<SfCheckBox<T>>(seq);
        // This sends ID where the shared helper sends Label, and it always sends Disabled.
        b.AddComponentParameter(s0, "ID", id);
        b.AddComponentParameter(s1, "Disabled", disabled);
        b.AddComponentParameter(s2, "Checked", check);
        b.AddComponentParameter(s3, "CheckedChanged", changed);
        b.AddComponentParameter(s4, "CheckedExpression", e);
        b.CloseComponent();
    }
}

/// <summary>UISecurityOptions' switches: the ChangeEventArgs callback runs after the bound value is set.</summary>
internal static class fm
{
    public static void bpt<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, EventCallback<ChangeEventArgs> valueChange,
        int s2, T check, int s3, EventCallback<T> changed, int s4, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s2, check, s3, Both(changed, valueChange), s4, e);

    public static void bpu<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, EventCallback<ChangeEventArgs> valueChange,
        int s2, T check, int s3, EventCallback<T> changed, int s4, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s2, check, s3, Both(changed, valueChange), s4, e);

    /// <summary>
    /// The combined callback has a null receiver, so it causes no re-render of its own; each inner
    /// callback still notifies its own receiver.
    /// </summary>
    private static EventCallback<T> Both<T>(EventCallback<T> changed, EventCallback<ChangeEventArgs> valueChange) =>
        new(null, new Func<T, System.Threading.Tasks.Task>(async v =>
        {
            // Setting the bound value runs first, so valueChange sees the new value. If it throws,
            // valueChange does not run.
            await changed.InvokeAsync(v);
            await valueChange.InvokeAsync(new ChangeEventArgs { Value = v });
        }));
}

/// <summary>PageApiKeys' grid and check box.</summary>
internal static class TypeInference
{
    /// <summary>
    /// Two flags map to AllowPaging and AllowSorting.
    /// </summary>
    public static void CreateSfGrid<T>(RenderTreeBuilder b, int seq, int s0, IEnumerable<T> data, int s1, bool f1, int s2, bool f2,
        int s3, RenderFragment child, int s4, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "DataSource", data), (s3, "ChildContent", child) },
            new[] { (s1, f1), (s2, f2) }, s4, capture);

    public static void CreateCheckBox<T>(RenderTreeBuilder b, int seq, int s0, string label, int s1, T check, int s2, EventCallback<T> changed,
        int s3, Expression<Func<T>> e) =>
        InferenceRender.CheckBox(b, seq, s0, label, s1, check, s2, changed, s3, e);
}

/// <summary>DropFieldsTool's grid.</summary>
internal static class GridRenderHelper2
{
    /// <summary>
    /// Two flags map to AllowPaging and AllowSorting. Height goes in by name between the data and
    /// the child content.
    /// </summary>
    public static void bil<T>(RenderTreeBuilder b, int seq, int s0, IEnumerable<T> data, int s1, bool f1, int s2, bool f2, int s3, string height,
        int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "DataSource", data), (s3, "Height", height), (s4, "ChildContent", child) },
            new[] { (s1, f1), (s2, f2) }, s5, capture);
}

/// <summary>DropTablesTool's grid.</summary>
internal static class GridRenderHelper3
{
    public static void bvy<T>(RenderTreeBuilder b, int seq, int s0, IEnumerable<T> data, int s1, bool f1, int s2, bool f2, int s3, string height,
        int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "DataSource", data), (s3, "Height", height), (s4, "ChildContent", child) },
            new[] { (s1, f1), (s2, f2) }, s5, capture);
}

/// <summary>ExtensionsView's grid.</summary>
internal static class GridBuilder
{
    /// <summary>
    /// All ten flags are passed, so every option in the list is set. The context menu items go in
    /// by name.
    /// </summary>
    public static void bpw<T>(RenderTreeBuilder b, int seq, int s0, IEnumerable<T> data, int s1, string height,
        int t0, bool f0, int t1, bool f1, int t2, bool f2, int t3, bool f3, int t4, bool f4, int t5, bool f5, int t6, bool f6, int t7, bool f7,
        int t8, bool f8, int t9, bool f9, int s2, object menu, int s3, RenderFragment child, int s4, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "DataSource", data), (s1, "Height", height), (s2, "ContextMenuItems", menu), (s3, "ChildContent", child) },
            new[] { (t0, f0), (t1, f1), (t2, f2), (t3, f3), (t4, f4), (t5, f5), (t6, f6), (t7, f7), (t8, f8), (t9, f9) }, s4, capture);
}

/// <summary>FieldsView's grid.</summary>
internal static class v
{
    /// <summary>
    /// Nine flags map to AllowPaging through AllowTextWrap, so ShowColumnChooser stays at its
    /// default. t8 follows the menu argument but still lands on AllowTextWrap.
    /// </summary>
    public static void apq<T>(RenderTreeBuilder b, int seq, int s0, string id, int s1, IEnumerable<T> data, int s2, string height,
        int t0, bool f0, int t1, bool f1, int t2, bool f2, int t3, bool f3, int t4, bool f4, int t5, bool f5, int t6, bool f6, int t7, bool f7,
        int s3, object menu, int t8, bool f8, int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "ID", id), (s1, "DataSource", data), (s2, "Height", height), (s3, "ContextMenuItems", menu), (s4, "ChildContent", child) },
            new[] { (t0, f0), (t1, f1), (t2, f2), (t3, f3), (t4, f4), (t5, f5), (t6, f6), (t7, f7), (t8, f8) }, s5, capture);
}

/// <summary>ExpressionsView's grid.</summary>
internal static class ho
{
    /// <summary>
    /// Ten flags cover the whole list. f10 is sent by name as EnableContextMenu, outside the
    /// positional flags.
    /// </summary>
    public static void bwo<T>(RenderTreeBuilder b, int seq, int s0, string id, int s1, IEnumerable<T> data, int s2, string height,
        int t0, bool f0, int t1, bool f1, int t2, bool f2, int t3, bool f3, int t4, bool f4, int t5, bool f5, int t6, bool f6, int t7, bool f7,
        int t8, bool f8, int t9, bool f9, int s3, object menu, int t10, bool f10, int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "ID", id), (s1, "DataSource", data), (s2, "Height", height), (s3, "ContextMenuItems", menu), (t10, "EnableContextMenu", f10), (s4, "ChildContent", child) },
            new[] { (t0, f0), (t1, f1), (t2, f2), (t3, f3), (t4, f4), (t5, f5), (t6, f6), (t7, f7), (t8, f8), (t9, f9) }, s5, capture);
}

/// <summary>FunctionsView's grid.</summary>
internal static class GridRenderer2
{
    /// <summary>
    /// Eight flags map to AllowPaging through AllowReordering, so AllowTextWrap and
    /// ShowColumnChooser stay at their defaults.
    /// </summary>
    public static void RenderGrid<T>(RenderTreeBuilder b, int seq, int s0, string id, int s1, IEnumerable<T> data, int s2, string height,
        int t0, bool f0, int t1, bool f1, int t2, bool f2, int t3, bool f3, int t4, bool f4, int t5, bool f5, int t6, bool f6, int t7, bool f7,
        int s3, object menu, int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
        InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "ID", id), (s1, "DataSource", data), (s2, "Height", height), (s3, "ContextMenuItems", menu), (s4, "ChildContent", child) },
            new[] { (t0, f0), (t1, f1), (t2, f2), (t3, f3), (t4, f4), (t5, f5), (t6, f6), (t7, f7) }, s5, capture);
}

namespace __Blazor.Ixlalix.UI.Components.CollectorErrorsView
{
    /// <summary>CollectorErrorsView's grid (the third value is the grid's query name).</summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Seven flags map to AllowPaging through AllowGrouping. The remaining three options stay
        /// at their defaults.
        /// </summary>
        public static void CreateSfGrid_0<T>(RenderTreeBuilder b, int seq, int s0, string id, int s1, IEnumerable<T> data, int s2, string query,
            int t0, bool f0, int t1, bool f1, int t2, bool f2, int t3, bool f3, int t4, bool f4, int t5, bool f5, int t6, bool f6,
            int s3, object menu, int s4, RenderFragment child, int s5, Action<SfGrid<T>> capture) =>
            InferenceRender.Grid(b, seq, new (int, string, object)[] { (s0, "ID", id), (s1, "DataSource", data), (s3, "ContextMenuItems", menu), (s4, "ChildContent", child) },
                new[] { (t0, f0), (t1, f1), (t2, f2), (t3, f3), (t4, f4), (t5, f5), (t6, f6) }, s5, capture);
    }
}
