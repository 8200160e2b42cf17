/*
 * Renders the fields grid page by hand with RenderTreeBuilder. It shows a loading message until
 * IsInitialized is true, and after that a filter bar, a wrapped grid and, when requested, an
 * item-detail dialog. The grid's child content sets up multiple selection, event handlers, an
 * initial sort, a summed footer, a toolbar and the column list. Both dropdown columns and the flag
 * column send change events to DropdownChanged. Reference-capture callbacks store the grid, flag
 * column, used-list dropdown and detail dialog in members shared with the rest of the component,
 * so handlers can reach them after a render has captured them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components
{
    public partial class FieldsView
    {
        /// <summary>
        /// Runs on every render, so the output depends on the state at render time: IsInitialized,
        /// DetailMetaIds and the dropdown lists at that moment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until initialization is done, only the loading component is emitted and the method
            // returns early, so the filter bar, grid and dialog are never built on that pass.
            if (!IsInitialized)
            {
                builder.OpenComponent<LoadingMessage>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<FilterBar>(1);
            // ClearFilters goes in as a plain Func<Task>, while RefreshData is wrapped in an
            // EventCallback with this component as receiver, which lets Blazor re-render the
            // component after the refresh completes.
            builder.AddComponentParameter(2, StringTable.bhg(-874727961), new Func<Task>(ClearFilters));
            builder.AddComponentParameter(3, StringTable.bhg(-874727983), EventCallback.Factory.Create(this, new Func<Task>(RefreshData)));
            builder.CloseComponent();
            builder.AddMarkupContent(4, StringTable.bhg(-874729517));

            // The element opened here wraps the grid, and the two attributes come from
            // string-table entries.
            builder.OpenElement(5, StringTable.bhg(-874726976));
            builder.AddAttribute(6, StringTable.bhg(-874728002), StringTable.bhg(-874725333));
            builder.AddAttribute(7, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
            // Arguments go in sequence-number/value pairs: the string-table strings, Meta, a run
            // of true flags, GridContextMenuItems, the grid content fragment and CaptureDataGrid.
            // The last number jumps to 202 because 23–201 are used inside the nested fragments,
            // which keeps every call site's number distinct.
            v.apq<FieldViewModel>(builder, 8,
                9, StringTable.bhg(-874725356),
                10, Meta,
                11, StringTable.bhg(-874728079),
                12, true,
                13, true,
                14, true,
                15, true,
                16, true,
                17, true,
                18, true,
                19, true,
                20, GridContextMenuItems,
                21, true,
                22, new RenderFragment(BuildGridContent),
                202, new System.Action<SfGrid<FieldViewModel>>(CaptureDataGrid));
            builder.CloseElement();

            // The dialog exists only while DetailMetaIds is non-null. Setting it back to null
            // removes the dialog on the next render, but ItemDetailsDialog keeps its last captured
            // reference because nothing here clears it.
            if (DetailMetaIds != null)
            {
                builder.OpenComponent<ViewItemDetail>(203);
                builder.AddComponentParameter(204, StringTable.bhg(-874728092), DetailMetaIds);
                // OnCloseItemDetail goes through an EventCallback bound to this component, so
                // closing the dialog triggers a re-render of the page.
                builder.AddComponentParameter(205, StringTable.bhg(-874728102), EventCallback.Factory.Create(this, new System.Action(OnCloseItemDetail)));
                builder.AddComponentReferenceCapture(206, CaptureItemDetailsDialog);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// This is the grid's child content. The settings components emitted here configure the
        /// grid that wraps them rather than rendering visible rows themselves.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridSelectionSettings>(23);
            // Multiple selection lets context-menu and toolbar actions apply to several selected
            // rows at once.
            builder.AddComponentParameter(24, StringTable.bhg(-874726888), SelectionType.Multiple);
            builder.CloseComponent();
            builder.AddMarkupContent(25, StringTable.bhg(-874729636));

            builder.OpenComponent<GridEvents<FieldViewModel>>(26);
            builder.AddComponentParameter(27, StringTable.bhg(-874728137), EventCallback.Factory.Create<ContextMenuClickEventArgs<FieldViewModel>>(this, new System.Action<ContextMenuClickEventArgs<FieldViewModel>>(OnContextMenuClick)));
            // The load callback is typed EventCallback<object> but built from a parameterless
            // Func<Task>, so GridOnLoad ignores the event argument.
            builder.AddComponentParameter(28, StringTable.bhg(-874728172), EventCallback.Factory.Create<object>(this, new Func<Task>(GridOnLoad)));
            builder.AddComponentParameter(29, StringTable.bhg(-874728182), EventCallback.Factory.Create<ActionEventArgs<FieldViewModel>>(this, new Func<ActionEventArgs<FieldViewModel>, Task>(ActionCompletedHandler)));
            // ActionBeginHandler and ActionCompletedHandler receive the same ActionEventArgs type,
            // one before a grid action runs and the other after it.
            builder.AddComponentParameter(30, StringTable.bhg(-874728207), EventCallback.Factory.Create<ActionEventArgs<FieldViewModel>>(this, new Func<ActionEventArgs<FieldViewModel>, Task>(ActionBeginHandler)));
            builder.CloseComponent();
            builder.AddMarkupContent(31, StringTable.bhg(-874729636));

            builder.OpenComponent<GridSortSettings>(32);
            // Each nesting level needs its own RenderFragment passed through the same
            // child-content attribute entry, and each level gets its own builder variable.
            builder.AddAttribute(33, StringTable.bhg(-874725807), new RenderFragment(sortSettings =>
            {
                sortSettings.OpenComponent<GridSortColumns>(34);
                sortSettings.AddAttribute(35, StringTable.bhg(-874725807), new RenderFragment(sortColumns =>
                {
                    sortColumns.OpenComponent<GridSortColumn>(36);
                    // The sort field uses the same string-table entry as the first column in
                    // BuildColumns, so the initial order follows that column in ascending order.
                    sortColumns.AddComponentParameter(37, StringTable.bhg(-874728293), StringTable.bhg(-874735403));
                    sortColumns.AddComponentParameter(38, StringTable.bhg(-874733367), SortDirection.Ascending);
                    sortColumns.CloseComponent();
                }));
                sortSettings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(39, StringTable.bhg(-874729636));

            builder.OpenComponent<GridAggregates>(40);
            builder.AddAttribute(41, StringTable.bhg(-874725807), new RenderFragment(aggregates =>
            {
                aggregates.OpenComponent<GridAggregate>(42);
                aggregates.AddAttribute(43, StringTable.bhg(-874725807), new RenderFragment(aggregate =>
                {
                    aggregate.OpenComponent<GridAggregateColumns>(44);
                    aggregate.AddAttribute(45, StringTable.bhg(-874725807), new RenderFragment(aggregateColumns =>
                    {
                        aggregateColumns.OpenComponent<GridAggregateColumn>(46);
                        // The summed field uses the same entry as the column labelled
                        // Field_TotalBytes_Label, so the footer total sits under that column.
                        aggregateColumns.AddComponentParameter(47, StringTable.bhg(-874728293), StringTable.bhg(-874725096));
                        aggregateColumns.AddComponentParameter(48, StringTable.bhg(-874726888), AggregateType.Sum);
                        aggregateColumns.AddComponentParameter(49, StringTable.bhg(-874734593), StringTable.bhg(-874734612));
                        // The grid has to pass an AggregateTemplateContext here. The as-cast gives
                        // null for any other object, and reading Sum would then throw.
                        aggregateColumns.AddAttribute(50, StringTable.bhg(-874729609), new RenderFragment<object>(context => footer =>
                        {
                            var aggregateContext = context as AggregateTemplateContext;
                            footer.OpenElement(51, StringTable.bhg(-874726976));
                            footer.OpenElement(52, StringTable.bhg(-874727064));
                            footer.AddContent(53, aggregateContext.Sum);
                            footer.CloseElement();
                            footer.CloseElement();
                        }));
                        aggregateColumns.CloseComponent();
                    }));
                    aggregate.CloseComponent();
                }));
                aggregates.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(54, StringTable.bhg(-874729636));

            builder.OpenComponent<GridTemplates>(55);
            // ToolbarTemplate ignores the template context and always returns the same
            // BuildToolbar fragment.
            builder.AddAttribute(56, StringTable.bhg(-874728227), new RenderFragment<object>(ToolbarTemplate));
            builder.CloseComponent();
            builder.AddMarkupContent(59, StringTable.bhg(-874729636));

            builder.OpenComponent<GridColumns>(60);
            builder.AddAttribute(61, StringTable.bhg(-874725807), new RenderFragment(BuildColumns));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a method-group fragment instead of a lambda over context, so every toolbar
        /// instance renders the same content.
        /// </summary>
        private RenderFragment ToolbarTemplate(object context)
        {
            return new RenderFragment(BuildToolbar);
        }

        /// <summary>
        /// Sequence numbers 57 and 58 are used here, which is why the grid content skips from 56 to
        /// 59.
        /// </summary>
        private void BuildToolbar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<IxlalixGridToolbar<FieldViewModel>>(57);
            // Passes the whole component, upcast to SfGridCommon<FieldViewModel>, so the toolbar
            // can work with this grid component directly.
            builder.AddComponentParameter(58, StringTable.bhg(-874728278), (SfGridCommon<FieldViewModel>)this);
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns are emitted in display order. Text columns take ViewGlobals.Contains as their
        /// filter operator, numeric columns are centred, and each header comes from a
        /// MetaPropertyResources label plus an IxlalixGridHeader template.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(62);
            builder.AddComponentParameter(63, StringTable.bhg(-874728293), StringTable.bhg(-874735403));
            builder.AddComponentParameter(64, StringTable.bhg(-874728351), ViewGlobals.Contains);
            builder.AddComponentParameter(65, StringTable.bhg(-874728328), StringTable.bhg(-874727447));
            builder.AddComponentParameter(66, StringTable.bhg(-874728370), MetaPropertyResources.Field_Name_Label);
            // The header template ignores its context and renders the same IxlalixGridHeader for
            // every header cell of this column.
            builder.AddAttribute(67, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(68);
                header.AddComponentParameter(69, StringTable.bhg(-874726524), StringTable.bhg(-874725111));
                header.CloseComponent();
            }));
            // NameTemplate renders each row's cell, which adds a click target that opens that
            // row's detail view next to the field name.
            builder.AddAttribute(70, StringTable.bhg(-874727453), new RenderFragment<object>(NameTemplate));
            builder.CloseComponent();
            builder.AddMarkupContent(79, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(80);
            builder.AddComponentParameter(81, StringTable.bhg(-874728293), StringTable.bhg(-874725322));
            // This is the only Justify-aligned column. Its edit template is UsedEditTemplate, so
            // editing this cell goes through ColumnRenderState.
            builder.AddComponentParameter(82, StringTable.bhg(-874726558), TextAlign.Justify);
            builder.AddComponentParameter(83, StringTable.bhg(-874727585), StringTable.bhg(-874727776));
            builder.AddComponentParameter(84, StringTable.bhg(-874728370), MetaPropertyResources.Field_IsUsed_Label);
            builder.AddAttribute(85, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(86);
                header.AddComponentParameter(87, StringTable.bhg(-874726524), StringTable.bhg(-874725126));
                header.AddComponentParameter(88, StringTable.bhg(-874726558), StringTable.bhg(-874726605));
                header.CloseComponent();
            }));
            builder.AddAttribute(89, StringTable.bhg(-874727470), new RenderFragment<object>(UsedEditTemplate));
            builder.CloseComponent();
            builder.AddMarkupContent(103, StringTable.bhg(-874728412));

            // The four columns from here on share Center alignment and the same value for the
            // entry at sequence 203. Their headers pass one shared string-table value as the
            // second parameter.
            builder.OpenComponent<GridColumn>(104);
            builder.AddComponentParameter(105, StringTable.bhg(-874728293), StringTable.bhg(-874719650));
            builder.AddComponentParameter(106, StringTable.bhg(-874726558), TextAlign.Center);
            builder.AddComponentParameter(107, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
            builder.AddComponentParameter(108, StringTable.bhg(-874728370), MetaPropertyResources.Field_Cardinal_Label);
            builder.AddAttribute(109, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(110);
                header.AddComponentParameter(111, StringTable.bhg(-874726524), StringTable.bhg(-874725147));
                header.AddComponentParameter(112, StringTable.bhg(-874726558), StringTable.bhg(-874725166));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(113, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(114);
            // This field entry is also the one summed in the aggregate footer set up in
            // BuildGridContent.
            builder.AddComponentParameter(115, StringTable.bhg(-874728293), StringTable.bhg(-874725096));
            builder.AddComponentParameter(116, StringTable.bhg(-874726558), TextAlign.Center);
            builder.AddComponentParameter(117, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
            builder.AddComponentParameter(118, StringTable.bhg(-874728370), MetaPropertyResources.Field_TotalBytes_Label);
            builder.AddAttribute(119, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(120);
                header.AddComponentParameter(121, StringTable.bhg(-874726524), StringTable.bhg(-874725178));
                header.AddComponentParameter(122, StringTable.bhg(-874726558), StringTable.bhg(-874725166));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(123, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(124);
            builder.AddComponentParameter(125, StringTable.bhg(-874728293), StringTable.bhg(-874717181));
            builder.AddComponentParameter(126, StringTable.bhg(-874726558), TextAlign.Center);
            builder.AddComponentParameter(127, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
            builder.AddComponentParameter(128, StringTable.bhg(-874728370), MetaPropertyResources.Field_SymbolWidth_Label);
            builder.AddAttribute(129, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(130);
                header.AddComponentParameter(131, StringTable.bhg(-874726524), StringTable.bhg(-874725203));
                header.AddComponentParameter(132, StringTable.bhg(-874726558), StringTable.bhg(-874725166));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(133, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(134);
            builder.AddComponentParameter(135, StringTable.bhg(-874728293), StringTable.bhg(-874719581));
            builder.AddComponentParameter(136, StringTable.bhg(-874726558), TextAlign.Center);
            builder.AddComponentParameter(137, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
            builder.AddComponentParameter(138, StringTable.bhg(-874728370), MetaPropertyResources.Field_UseCount_Label);
            builder.AddAttribute(139, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(140);
                header.AddComponentParameter(141, StringTable.bhg(-874726524), StringTable.bhg(-874725227));
                header.AddComponentParameter(142, StringTable.bhg(-874726558), StringTable.bhg(-874725166));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(143, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(144);
            builder.AddComponentParameter(145, StringTable.bhg(-874728293), StringTable.bhg(-874725370));
            builder.AddComponentParameter(146, StringTable.bhg(-874728351), ViewGlobals.Contains);
            builder.AddComponentParameter(147, StringTable.bhg(-874728328), StringTable.bhg(-874727776));
            builder.AddComponentParameter(148, StringTable.bhg(-874728370), MetaPropertyResources.Field_Comment_Label);
            builder.AddAttribute(149, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(150);
                header.AddComponentParameter(151, StringTable.bhg(-874726524), StringTable.bhg(-874725246));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            // The separator markup after this column uses a different string-table entry from the
            // other separators between columns.
            builder.AddMarkupContent(152, StringTable.bhg(-874734587));

            builder.OpenComponent<GridColumn>(153);
            // The next few columns pass false for the parameter entry shared with the two dropdown
            // columns and the Uses column.
            builder.AddComponentParameter(154, StringTable.bhg(-874728883), false);
            builder.AddComponentParameter(155, StringTable.bhg(-874728293), StringTable.bhg(-874724364));
            builder.AddComponentParameter(156, StringTable.bhg(-874728351), ViewGlobals.Contains);
            builder.AddComponentParameter(157, StringTable.bhg(-874728328), StringTable.bhg(-874727776));
            builder.AddComponentParameter(158, StringTable.bhg(-874728370), MetaPropertyResources.Field_SrcTables_Label);
            builder.AddAttribute(159, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(160);
                header.AddComponentParameter(161, StringTable.bhg(-874726524), StringTable.bhg(-874725266));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(162, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(163);
            builder.AddComponentParameter(164, StringTable.bhg(-874728883), false);
            builder.AddComponentParameter(165, StringTable.bhg(-874728293), StringTable.bhg(-874719697));
            builder.AddComponentParameter(166, StringTable.bhg(-874728351), ViewGlobals.Contains);
            builder.AddComponentParameter(167, StringTable.bhg(-874728328), StringTable.bhg(-874727776));
            builder.AddComponentParameter(168, StringTable.bhg(-874728370), MetaPropertyResources.Field_Tags_Label);
            builder.AddAttribute(169, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(170);
                header.AddComponentParameter(171, StringTable.bhg(-874726524), StringTable.bhg(-874725292));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(172, StringTable.bhg(-874728412));

            builder.OpenComponent<GridDropdownColumn>(173);
            // The first parameter uses the same string-table value that elsewhere serves as the
            // field key. The column's own field entry is also passed to GetDropdownList, so each
            // dropdown column's items are looked up by its own field.
            builder.AddComponentParameter(174, StringTable.bhg(-874724380), StringTable.bhg(-874728293));
            builder.AddComponentParameter(175, StringTable.bhg(-874728293), StringTable.bhg(-874724385));
            // GetDropdownList is called again on every render of the columns.
            builder.AddComponentParameter(176, StringTable.bhg(-874726905), GetDropdownList(StringTable.bhg(-874724385)));
            builder.AddComponentParameter(177, StringTable.bhg(-874728883), false);
            // DropdownChanged is shared by both dropdown columns and the flag column, so it
            // receives change events from each of them.
            builder.AddComponentParameter(178, StringTable.bhg(-874727523), new Func<ChangeEventArgs<string, DropdownItem>, Task>(DropdownChanged));
            builder.CloseComponent();
            builder.AddMarkupContent(179, StringTable.bhg(-874728412));

            builder.OpenComponent<GridDropdownColumn>(180);
            builder.AddComponentParameter(181, StringTable.bhg(-874724380), StringTable.bhg(-874728293));
            builder.AddComponentParameter(182, StringTable.bhg(-874728293), StringTable.bhg(-874724402));
            builder.AddComponentParameter(183, StringTable.bhg(-874726905), GetDropdownList(StringTable.bhg(-874724402)));
            builder.AddComponentParameter(184, StringTable.bhg(-874728883), false);
            builder.AddComponentParameter(185, StringTable.bhg(-874727523), new Func<ChangeEventArgs<string, DropdownItem>, Task>(DropdownChanged));
            builder.CloseComponent();
            builder.AddMarkupContent(186, StringTable.bhg(-874728412));

            builder.OpenComponent<GridColumn>(187);
            builder.AddComponentParameter(188, StringTable.bhg(-874728883), false);
            builder.AddComponentParameter(189, StringTable.bhg(-874728293), StringTable.bhg(-874724426));
            builder.AddComponentParameter(190, StringTable.bhg(-874728351), ViewGlobals.Contains);
            builder.AddComponentParameter(191, StringTable.bhg(-874728328), StringTable.bhg(-874727776));
            builder.AddComponentParameter(192, StringTable.bhg(-874728370), MetaPropertyResources.Field_Uses_Label);
            builder.AddAttribute(193, StringTable.bhg(-874728385), new RenderFragment<object>(context => header =>
            {
                header.OpenComponent<IxlalixGridHeader>(194);
                header.AddComponentParameter(195, StringTable.bhg(-874726524), StringTable.bhg(-874725307));
                header.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(196, StringTable.bhg(-874734587));

            // The flag column's items are _gbUsedListItems, filled by InitDropdownsAsync, so it
            // gets null if it renders before that method finishes. Its field is the General_Flag
            // resource string, not a string-table entry.
            builder.OpenComponent<GridFlagColumn>(197);
            builder.AddComponentParameter(198, StringTable.bhg(-874728293), MetaPropertyResources.General_Flag);
            builder.AddComponentParameter(199, StringTable.bhg(-874726905), _gbUsedListItems);
            builder.AddComponentParameter(200, StringTable.bhg(-874727523), new Func<ChangeEventArgs<string, DropdownItem>, Task>(DropdownChanged));
            // The captured instance is stored in _gbFlag, which lets other code reach the live
            // column after it renders.
            builder.AddComponentReferenceCapture(201, CaptureFlagColumn);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each call captures one row's context, so the click handler in the fragment opens the
        /// detail view for that row's MetaId.
        /// </summary>
        private RenderFragment NameTemplate(object context)
        {
            return builder =>
            {
                // The context has to be a FieldViewModel. The as-cast gives null otherwise, and
                // field.Name or MetaId would then throw when the fragment runs.
                var field = context as FieldViewModel;
                builder.OpenElement(71, StringTable.bhg(-874726724));
                builder.OpenElement(72, StringTable.bhg(-874726729));
                builder.AddAttribute(73, StringTable.bhg(-874726982), StringTable.bhg(-874726737));
                builder.AddAttribute(74, StringTable.bhg(-874726782), StringTable.bhg(-874726794));
                // An empty-string value is still emitted as an attribute, so it is present in the
                // output with no value.
                builder.AddAttribute(75, StringTable.bhg(-874726822), string.Empty);
                // The click goes through an EventCallback bound to this component, so the page
                // re-renders after ShowItemDetail runs.
                builder.AddAttribute<MouseEventArgs>(76, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowItemDetail(((MetaBaseViewModel)field).MetaId)));
                // Prevent-default is set for the same event as the click handler, so the browser's
                // default action for it is suppressed and only ShowItemDetail takes effect.
                builder.AddEventPreventDefaultAttribute(77, StringTable.bhg(-874726835), true);
                builder.CloseElement();
                builder.AddContent(78, field.Name);
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Builds a new ColumnRenderState on every call, holding this component and the edited
        /// row's context. The fragment returned is that state's BuildEditTemplate, so each edit
        /// template keeps its own row.
        /// </summary>
        private RenderFragment UsedEditTemplate(object context)
        {
            var state = new ColumnRenderState();
            state.Owner = this;
            state.context = context;
            return state.BuildEditTemplate;
        }

        /// <summary>
        /// Emits a dropdown list's event hookup and field settings. Changes go to DropdownChanged
        /// through an EventCallback bound to this component.
        /// </summary>
        private void BuildUsedDropdownContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListEvents<string, DropdownItem>>(96);
            builder.AddComponentParameter(97, StringTable.bhg(-874727523), EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>(this, new Func<ChangeEventArgs<string, DropdownItem>, Task>(DropdownChanged)));
            builder.CloseComponent();
            builder.AddMarkupContent(98, StringTable.bhg(-874727537));
            builder.OpenComponent<DropDownListFieldSettings>(99);
            // Both field settings use the same string-table entry, so a DropdownItem's displayed
            // text and its selected value come from the same property.
            builder.AddComponentParameter(100, StringTable.bhg(-874726893), StringTable.bhg(-874727435));
            builder.AddComponentParameter(101, StringTable.bhg(-874727580), StringTable.bhg(-874727435));
            builder.CloseComponent();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the captured component is not an
        /// SfDropDownList&lt;string, DropdownItem&gt;.
        /// </summary>
        private void CaptureUsedList(object value)
        {
            _gbUsedList = (SfDropDownList<string, DropdownItem>)value;
        }

        private void CaptureFlagColumn(object value)
        {
            // The cast has to match the GridFlagColumn captured at sequence 201, or it throws
            // InvalidCastException.
            _gbFlag = (GridFlagColumn)value;
        }

        /// <summary>
        /// Stores the grid so that base-class members working with DataGrid act on the grid
        /// rendered here.
        /// </summary>
        private void CaptureDataGrid(SfGrid<FieldViewModel> grid)
        {
            DataGrid = grid;
        }

        private void CaptureItemDetailsDialog(object value)
        {
            // The captured dialog is kept in ItemDetailsDialog only while DetailMetaIds makes the
            // dialog render.
            ItemDetailsDialog = (ViewItemDetail)value;
        }

        private sealed partial class ColumnRenderState
        {
            /// <summary>
            /// Holds the row context handed to UsedEditTemplate, so the edit fragment can still
            /// reach it when it runs later.
            /// </summary>
            public object context;
            /// <summary>
            /// Points back to the component that created this state, so the edit fragment can use
            /// the component's members.
            /// </summary>
            public FieldsView Owner;
        }
    }
}
