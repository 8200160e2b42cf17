/*
 * Builds option lists for grid filter dropdowns and renders two Blazor grid columns whose cells
 * hold Syncfusion dropdowns. DropdownListFactory turns strings, the flags of view models, or one
 * reflected member of arbitrary objects into DropdownItem lists headed by the localized All entry;
 * DropdownItem's ordering keeps that entry first when the list is sorted. The string and flag
 * overloads return an empty list, with no All entry, when their input is null. GridDropdownColumn
 * and GridFlagColumn take such a list as DataSource and forward each dropdown value change to the
 * caller's ValueChange delegate. They also capture the rendered dropdown so that Clear can reset
 * it, and this works only after a render has done the capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FastMember;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components.DropdownItems
{
    /// <summary>
    /// Sort order puts the All label ahead of every other label, compares the remaining labels
    /// without regard to case, and places a null item before any item.
    /// </summary>
    public class DropdownItem : IComparable<DropdownItem>
    {
        private string label;
        private string key;
        /// <summary>
        /// The field is set only through the init accessor, so the factory fixes it in each object
        /// initializer and it cannot change afterwards.
        /// </summary>
        private readonly string fieldname;

        public DropdownItem()
        {
        }

        public string Label
        {
            get => label;
            set => label = value;
        }

        public string Key
        {
            get => key;
            set => key = value;
        }

        public string Fieldname
        {
            get => fieldname;
            init => fieldname = value;
        }

        /// <summary>
        /// Worked example: comparing an item labelled All with one labelled "beta" gives -1, so All
        /// sorts first; "Alpha" against "alpha" gives 0 because case is ignored.
        /// </summary>
        public int CompareTo(DropdownItem other)
        {
            if (other == null)
            {
                return 1;
            }
            // When both labels are All the items are equal, and any other item sorts after the All
            // item.
            if (other.Label == Ixlalix.UI.Resources.Shared.DropdownList.All)
            {
                return Label == Ixlalix.UI.Resources.Shared.DropdownList.All ? 0 : 1;
            }
            if (Label == Ixlalix.UI.Resources.Shared.DropdownList.All)
            {
                return -1;
            }

            // Labels compare in the current culture with case ignored, and a null label sorts
            // before any non-null label.
            return string.Compare(Label, other.Label, true);
        }
    }

    public static class DropdownListFactory
    {
        /// <summary>
        /// Each string serves as both key and label, so "Open" becomes Key "Open", Label "Open".
        /// Duplicates in values are kept as separate items.
        /// </summary>
        public static List<DropdownItem> GetDropdownList(string fieldname, IEnumerable<string> values)
        {
            if (values == null)
            {
                return new List<DropdownItem>();
            }
            return CreateList(fieldname, values.Select((string x) => new KeyValuePair<string, string>(x, x)), new List<DropdownItem>());
        }

        /// <summary>
        /// Gathers every flag of every view model into one list. Distinct compares the whole
        /// key/value pair, so a flag Type seen with two different labels yields two entries.
        /// </summary>
        public static List<DropdownItem> GetFlagDropdownList(string fieldname, IEnumerable<MetaBaseViewModel> source)
        {
            if (source == null)
            {
                return new List<DropdownItem>();
            }
            return CreateList(fieldname, (from flag in source.SelectMany((MetaBaseViewModel item) => item.Flags)
                                          select new KeyValuePair<string, string>(flag.Type, flag.Label)).Distinct(), new List<DropdownItem>());
        }

        /// <summary>
        /// Appends to the list it is given: first the All entry, which has a null Key, then one
        /// item per pair, then a sort. Because the sort runs only for non-null items, the All entry
        /// stays at index 0 in both cases.
        /// </summary>
        private static List<DropdownItem> CreateList(string fieldname, IEnumerable<KeyValuePair<string, string>> items, List<DropdownItem> list)
        {
            list.Add(new DropdownItem
            {
                Label = Ixlalix.UI.Resources.Shared.DropdownList.All,
                Fieldname = fieldname
            });
            if (items != null)
            {
                foreach (KeyValuePair<string, string> item in items)
                {
                    list.Add(new DropdownItem
                    {
                        Key = item.Key,
                        Label = item.Value,
                        Fieldname = fieldname
                    });
                }
                // List.Sort is not stable, so items with equal labels may change their relative
                // order.
                list.Sort();
            }
            return list;
        }

        /// <summary>
        /// Reads the member named fieldname from each object through FastMember, drops nulls and
        /// repeated values, and uses ToString as the label while leaving Key null. For example,
        /// values "A", "B", "A" and null give All, A, B. A null objects sequence yields a list
        /// holding only All.
        /// </summary>
        public static List<DropdownItem> GetDropdownList<T>(string fieldname, IEnumerable<T> objects)
        {
            List<DropdownItem> list = new List<DropdownItem>();
            list.Add(new DropdownItem
            {
                Label = Ixlalix.UI.Resources.Shared.DropdownList.All,
                Fieldname = fieldname
            });
            // The accessor is built for the static type T, so fieldname must name a member of T
            // and not of a derived type.
            TypeAccessor accessor = TypeAccessor.Create(typeof(T));
            // Distinct compares the boxed values with object equality, so two boxed ints of the
            // same value collapse to one. The query is lazy and runs during AddRange.
            IEnumerable<object> values = objects?.Select((T o) => accessor[o, fieldname]).Distinct().Where((object x) => x != null);
            if (values != null)
            {
                list.AddRange(values.Select((object x) => new DropdownItem
                {
                    Label = x?.ToString(),
                    Fieldname = fieldname
                }));
            }
            list.Sort();
            return list;
        }
    }

    /// <summary>
    /// Renders one 200px grid column that uses Field both as the bound field and as the header
    /// text. Its header is an IxlalixGridHeader, and its cell Template is a clearable dropdown over
    /// DataSource.
    /// </summary>
    public class GridDropdownColumn : ComponentBase
    {
        private List<DropdownItem> dataSource;
        private string gridName;
        private string field;
        private bool visible = true;
        private Func<ChangeEventArgs<string, DropdownItem>, Task> valueChanged;
        /// <summary>
        /// Assigned by the reference capture inside the cell template and null until that template
        /// has rendered. Each rendering of the template overwrites it, so it holds the most
        /// recently captured dropdown.
        /// </summary>
        private SfDropDownList<string, DropdownItem> _globalObj;

        [Parameter]
        public List<DropdownItem> DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
            }
        }

        [Parameter]
        public string Base
        {
            get
            {
                return gridName;
            }
            set
            {
                gridName = value;
            }
        }

        [Parameter]
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        [Parameter]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        [Parameter]
        public Func<ChangeEventArgs<string, DropdownItem>, Task> ValueChange
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        /// <summary>
        /// The integer sequence numbers identify each frame for Blazor's diffing, so they must stay
        /// fixed and increasing within each builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<GridColumn>(0);
            __builder.AddComponentParameter(1, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Field));
            __builder.AddComponentParameter(2, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Field));
            __builder.AddComponentParameter(3, "Width", (object)"200px");
            __builder.AddComponentParameter(4, "TextAlign", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(TextAlign.Justify));
            __builder.AddComponentParameter(5, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Visible));
            __builder.AddAttribute(6, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((object context2) => (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenComponent<IxlalixGridHeader>(7);
                // The header id joins Base and Field with an underscore; for example, Base
                // "orders" and Field "Label" give "orders_Label".
                __builder2.AddComponentParameter(8, "ColumnId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Base + "_" + Field));
                __builder2.AddComponentParameter(9, "TextAlign", (object)"TextAlign.Center");
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(10, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((object context) => (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenComponent<SfDropDownList<string, DropdownItem>>(11);
                __builder2.AddComponentParameter(12, "ShowClearButton", (bool?)true);
                __builder2.AddComponentParameter(13, "Width", (string)"200px");
                __builder2.AddComponentParameter(14, "DataSource", DataSource);
                __builder2.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
                {
                    __builder3.OpenComponent<DropDownListEvents<string, DropdownItem>>(17);
                    // The lambda reads ValueChange only when the event fires, so a newer parameter
                    // value is the one called. Because this component is the receiver, Blazor
                    // re-renders it after the handler's task completes.
                    __builder3.AddAttribute(18, "ValueChange", (EventCallback<ChangeEventArgs<string, DropdownItem>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>((object)this, (Func<ChangeEventArgs<string, DropdownItem>, Task>)(async (ChangeEventArgs<string, DropdownItem> args) => await ValueChange(args))));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(19, "\r\n            ");
                    __builder3.OpenComponent<DropDownListFieldSettings>(20);
                    // Value and Text name the DropdownItem members the dropdown reads, and in this
                    // column both come from Field.
                    __builder3.AddComponentParameter(21, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((string)Field));
                    __builder3.AddComponentParameter(22, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((string)Field));
                    __builder3.CloseComponent();
                });
                __builder2.AddComponentReferenceCapture(23, (object obj) => _globalObj = (SfDropDownList<string, DropdownItem>)obj);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Call this only after the column has rendered, because _globalObj is set solely by the
        /// reference capture.
        /// </summary>
        public async Task Clear()
        {
            await _globalObj.ClearAsync();
        }

    }

    /// <summary>
    /// Renders a narrow, right-aligned flag column with a localized header and a 240px clearable
    /// dropdown as its cell Template. A DisplayTemplate shows each row's flags, and value changes
    /// and Clear work the same way as in GridDropdownColumn.
    /// </summary>
    public class GridFlagColumn : ComponentBase
    {
        private List<DropdownItem> dataSource;
        private string field;
        private Func<ChangeEventArgs<string, DropdownItem>, Task> valueChanged;
        private SfDropDownList<string, DropdownItem> _globalObj;

        [Parameter]
        public List<DropdownItem> DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
            }
        }

        [Parameter]
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        [Parameter]
        public Func<ChangeEventArgs<string, DropdownItem>, Task> ValueChange
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<GridColumn>(0);
            __builder.AddComponentParameter(1, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Field));
            __builder.AddComponentParameter(2, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Flags));
            __builder.AddComponentParameter(3, "Width", (object)"80px");
            __builder.AddComponentParameter(4, "TextAlign", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(TextAlign.Right));
            __builder.AddAttribute(5, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((object context) => (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenComponent<SfDropDownList<string, DropdownItem>>(6);
                __builder2.AddComponentParameter(7, "ShowClearButton", (bool?)true);
                __builder2.AddComponentParameter(8, "Width", (string)"240px");
                __builder2.AddComponentParameter(9, "DataSource", DataSource);
                __builder2.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
                {
                    __builder3.OpenComponent<DropDownListEvents<string, DropdownItem>>(12);
                    __builder3.AddAttribute(13, "ValueChange", (EventCallback<ChangeEventArgs<string, DropdownItem>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>((object)this, (Func<ChangeEventArgs<string, DropdownItem>, Task>)(async (ChangeEventArgs<string, DropdownItem> args) => await ValueChange(args))));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(14, "\r\n            ");
                    __builder3.OpenComponent<DropDownListFieldSettings>(15);
                    // The value member is the fixed name "Key", while the text member follows
                    // Field.
                    __builder3.AddComponentParameter(16, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Key"));
                    // With Key as the value member, a list from GetFlagDropdownList selects by
                    // flag Type.
                    __builder3.AddComponentParameter(17, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((string)Field));
                    __builder3.CloseComponent();
                });
                __builder2.AddComponentReferenceCapture(18, (object obj) => _globalObj = (SfDropDownList<string, DropdownItem>)obj);
                __builder2.CloseComponent();
            }));
            // The row context must implement IMetaBaseViewModel, since the as cast is dereferenced
            // at once. Each flag becomes a Flag component keyed by MetaIdId, so the diff matches
            // existing Flag components by id; MetaIdId must therefore be unique among one row's
            // flags.
            __builder.AddAttribute(19, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((object context) => (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
            {
                __builder2.OpenElement(20, "div");
                foreach (AnalysisFlagMiniViewModel flag in (context as IMetaBaseViewModel).Flags)
                {
                    __builder2.OpenComponent<Flag>(21);
                    __builder2.AddComponentParameter(22, "FlagId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(flag.MetaIdId));
                    __builder2.SetKey(flag.MetaIdId);
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// As in GridDropdownColumn, this works only once a rendered dropdown has been captured
        /// into _globalObj.
        /// </summary>
        public async Task Clear()
        {
            await _globalObj.ClearAsync();
        }

    }
}
