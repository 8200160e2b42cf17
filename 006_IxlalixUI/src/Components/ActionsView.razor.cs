/*
 * Shows ActionViewModel records in a grid, with a filter bar above it and, when open, an
 * item-detail dialog below it. The render tree is built by hand, and nothing but a loading message
 * appears until IsInitialized is true and Meta is non-null. InitDropdownsAsync builds
 * flagFilterItems from GetDropdownSource, the flag column receives that list, and the column's
 * instance is captured into gridFlagColumn so ClearDropdownsAsync can reset it later. Grid events,
 * the toolbar, row links and dropdown changes all call back into this component. Rendering also
 * captures the grid into DataGrid and, while DetailMetaIds is non-null, the dialog into
 * ItemDetailsDialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public partial class ActionsView : SfGridCommon<ActionViewModel>
{
    /// <summary>
    /// Starts out null and is filled by InitDropdownsAsync. Every render hands this same reference
    /// to the flag column's DataSource, so a render before the dropdowns are initialised passes
    /// null.
    /// </summary>
    private List<DropdownItem> flagFilterItems;
    /// <summary>
    /// Set only by the reference capture on the flag column, so it stays null until the grid has
    /// rendered once. ClearDropdownsAsync uses ?. for that reason.
    /// </summary>
    private GridFlagColumn gridFlagColumn;

    /// <summary>
    /// Blazor creates components through a parameterless constructor; this one only chains to the
    /// base.
    /// </summary>
    public ActionsView() : base()
    {
    }

    #region overrides

    /// <summary>
    /// Used both as the wrapper div's id and as the grid's ID parameter, so changing it changes
    /// both at once.
    /// </summary>
    private const string ElementId = "actions-grid";
    /// <summary>
    /// Returns Meta itself under another name, so the grid's Meta and DataSource parameters receive
    /// the same collection reference.
    /// </summary>
    private IEnumerable<ActionViewModel> DataManager => Meta;

    /// <summary>
    /// Awaits the whole dropdown source before building the flag list. The "None" passed here is
    /// the same string the flag column uses as its Field.
    /// </summary>
    protected override async Task InitDropdownsAsync()
    {
        var allActions = await GetDropdownSource();

        flagFilterItems = DropdownListFactory.GetFlagDropdownList("None", allActions);
    }

    /// <summary>
    /// Does no asynchronous work and returns an already completed task. Before the first grid
    /// render gridFlagColumn is null, and the call is skipped.
    /// </summary>
    protected override Task ClearDropdownsAsync()
    {
        gridFlagColumn?.Clear();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequence numbers are fixed constants at each call site because Blazor diffs renders by them.
    /// Reusing or reordering them would make the diff match the wrong frames. The output is the
    /// filter bar, then the grid wrapper, then the optional detail dialog.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The early return emits only the loading message. No reference capture runs in that case,
        // so DataGrid, gridFlagColumn and ItemDetailsDialog keep whatever values they already
        // held.
        if (!IsInitialized || this.Meta == null) {
            {
                __builder.OpenComponent<Ixlalix.UI.Components.LoadingMessage>(0);
                __builder.CloseComponent();
            }
            return;
        }
        {
            // FilterBar receives two callbacks: one clears the filters and one reloads the data
            // after a filter layer is removed.
            __builder.OpenComponent<Ixlalix.UI.Components.FilterBar>(1);
            // ClearAction is passed as a plain delegate, while OnLayerRemoved goes through
            // EventCallback with this as receiver. Only the EventCallback path re-renders this
            // component automatically after the task completes.
            __builder.AddComponentParameter(2, "ClearAction", (object)(new Func<Task>(this.ClearFilters)));
            __builder.AddComponentParameter(3, "OnLayerRemoved", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<Task>(this.RefreshData)))));
            __builder.CloseComponent();
        }
        {
            // The wrapper takes its height from the CSS class in ViewGlobals.GridHeight. The grid
            // inside sits in this div.
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "id", ElementId);
            __builder.AddAttribute(6, "class", ViewGlobals.GridHeight);
            {
                // Meta and DataSource both get the same collection through DataManager. The
                // boolean flags below switch individual grid features on or off.
                __builder.OpenComponent<Ixlalix.UI.Components.IxlalixGrid<Ixlalix.Shared.ViewModels.ActionViewModel>>(7);
                __builder.AddComponentParameter(8, "ID", (object)(ElementId));
                __builder.AddComponentParameter(9, "Meta", (object)(Meta));
                __builder.AddComponentParameter(10, "DataSource", (object)(DataManager));
                __builder.AddComponentParameter(11, "AllowPaging", (object)(true));
                __builder.AddComponentParameter(12, "AllowSorting", (object)(true));
                __builder.AddComponentParameter(13, "AllowAdding", (object)(true));
                __builder.AddComponentParameter(14, "AllowEditing", (object)(true));
                __builder.AddComponentParameter(15, "AllowDeleting", (object)(true));
                __builder.AddComponentParameter(16, "AllowCopy", (object)(true));
                __builder.AddComponentParameter(17, "AllowFiltering", (object)(true));
                __builder.AddComponentParameter(18, "AllowResizing", (object)(true));
                // Excel export is turned off while Word export stays on.
                __builder.AddComponentParameter(19, "AllowExcelExport", (object)(false));
                __builder.AddComponentParameter(20, "AllowWordExport", (object)(true));
                // The context menu items come from GridContextMenuItems; a click on one is routed
                // to OnContextMenuClick below.
                __builder.AddComponentParameter(21, "GridContextMenu", (object)(GridContextMenuItems));
                __builder.AddComponentParameter(22, "ViewItemDetailEnabled", (object)(true));
                // Child content is emitted in this order: selection settings, grid events, toolbar
                // template, paging settings and then the columns.
                __builder.AddComponentParameter(23, "ChildContent", (RenderFragment)((__builder14) => {
                    __builder14.OpenComponent<Syncfusion.Blazor.Grids.GridSelectionSettings>(24);
                    // Multiple selection lets several rows be selected at once.
                    __builder14.AddComponentParameter(25, "Type", (object)(Syncfusion.Blazor.Grids.SelectionType.Multiple));
                    __builder14.CloseComponent();
                    __builder14.AddMarkupContent(26, "\r\n        ");
                    __builder14.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<Ixlalix.Shared.ViewModels.ActionViewModel>>(27);
                    // OnContextMenuClick is a synchronous Action. Wrapping it in an EventCallback
                    // with this as receiver still makes this component re-render after it returns.
                    __builder14.AddComponentParameter(28, "ContextMenuClick", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>(this, new Action<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>(this.OnContextMenuClick)))));
                    // The grid raises Load with an object argument, but GridOnLoad takes no
                    // parameters, so the EventCallback<object> factory drops the argument.
                    __builder14.AddComponentParameter(29, "Load", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, new Func<Task>(this.GridOnLoad)))));
                    // ActionCompletedHandler and ActionBeginHandler each receive the grid's
                    // ActionEventArgs<ActionViewModel>, and this component re-renders after each
                    // returned task completes.
                    __builder14.AddComponentParameter(30, "ActionComplete", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>(this, new Func<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>, Task>(this.ActionCompletedHandler)))));
                    __builder14.AddComponentParameter(31, "ActionBegin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>>(this, new Func<Syncfusion.Blazor.Grids.ActionEventArgs<Ixlalix.Shared.ViewModels.ActionViewModel>, Task>(this.ActionBeginHandler)))));
                    __builder14.CloseComponent();
                    __builder14.AddMarkupContent(32, "\r\n        ");
                    __builder14.OpenComponent<Syncfusion.Blazor.Grids.GridTemplates>(33);
                    // The toolbar template ignores its context and passes this component, not the
                    // SfGrid, as Grid. Any toolbar command therefore goes through this view and
                    // the members it inherits.
                    __builder14.AddAttribute(34, "Toolbar", (RenderFragment<object>)((context) => (__builder15) => {
                        __builder15.OpenComponent<Ixlalix.UI.Components.IxlalixGridToolbar<Ixlalix.Shared.ViewModels.ActionViewModel>>(35);
                        __builder15.AddComponentParameter(36, "Grid", (object)(this));
                        __builder15.CloseComponent();
                    }));
                    __builder14.CloseComponent();
                    __builder14.AddMarkupContent(37, "\r\n        ");
                    __builder14.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(38);
                    // The page size comes from the inherited PageSize, and the choices offered
                    // come from ViewGlobals.PageSizes.
                    __builder14.AddComponentParameter(39, "PageSize", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(PageSize)));
                    __builder14.AddComponentParameter(40, "PageSizes", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ViewGlobals.PageSizes)));
                    __builder14.CloseComponent();
                    __builder14.AddMarkupContent(41, "\r\n        ");
                    // Each column below gives a Template that renders an IxlalixGridHeader with
                    // short text and TextAlign "DropDown". The Label and Type columns add further
                    // templates of their own.
                    __builder14.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(42);
                    __builder14.AddAttribute(43, "ChildContent", (RenderFragment)((__builder15) => {
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(44);
                        __builder15.AddComponentParameter(45, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("N")));
                        __builder15.AddComponentParameter(46, "Visible", (object)("false"));
                        // ViewGlobals.Contains is one shared FilterSettings value, reused by
                        // several columns.
                        __builder15.AddComponentParameter(47, "Filter", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(ViewGlobals.Contains)));
                        __builder15.AddComponentParameter(48, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_ObjectName_Label)));
                        __builder15.AddAttribute(49, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(50);
                            __builder16.AddComponentParameter(51, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("?")));
                            __builder16.AddComponentParameter(52, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(53, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(54);
                        __builder15.AddComponentParameter(55, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("N")));
                        __builder15.AddComponentParameter(56, "Visible", (object)("false"));
                        __builder15.AddComponentParameter(57, "TextAlign", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Justify)));
                        __builder15.AddComponentParameter(58, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Sequence_Label)));
                        __builder15.AddAttribute(59, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(60);
                            __builder16.AddComponentParameter(61, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("#")));
                            __builder16.AddComponentParameter(62, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(63, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(64);
                        __builder15.AddComponentParameter(65, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Label")));
                        __builder15.AddComponentParameter(66, "Visible", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("true")));
                        // A new FilterSettings with StartsWith is created on every render, so this
                        // column filters by prefix while the columns using ViewGlobals.Contains
                        // use a shared setting.
                        __builder15.AddComponentParameter(67, "Filter", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(new FilterSettings{Operator = Syncfusion.Blazor.Operator.StartsWith})));
                        __builder15.AddComponentParameter(68, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Label_Label)));
                        __builder15.AddAttribute(69, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(70);
                            __builder16.AddComponentParameter(71, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Label")));
                            __builder16.AddComponentParameter(72, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.AddAttribute(73, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            // The as-cast depends on every row being an ActionViewModel, which the
                            // grid's type argument supplies. A null result would make the MetaId
                            // and Label reads below fail.
                            var action = context as ActionViewModel;

                            __builder16.OpenElement(74, "div");
                            // The anchor carries the e-cell class, so the link looks like an
                            // ordinary grid cell.
                            __builder16.OpenElement(75, "a");
                            __builder16.AddAttribute(76, "class", "e-cell");
                            __builder16.AddAttribute(77, "href", "#");
                            __builder16.AddAttribute(78, "onclickpreventDefault", string.Empty);
                            // The lambda captures this row's action, so each link opens the detail
                            // for its own MetaId. Using this as receiver re-renders the view after
                            // ShowItemDetail, which lets a change to DetailMetaIds bring up the
                            // dialog.
                            __builder16.AddAttribute(79, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowItemDetail(action.MetaId)));
                            // Preventing the default click stops the browser from following href
                            // "#" and jumping to the top of the page.
                            __builder16.AddEventPreventDefaultAttribute(80, "onclick", true);
                            // The label text is the anchor's content, so clicking it opens the
                            // detail.
                            __builder16.AddContent(81, action.Label);
                            __builder16.CloseElement();
                            __builder16.CloseElement();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(82, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(83);
                        __builder15.AddComponentParameter(84, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Type")));
                        __builder15.AddComponentParameter(85, "TextAlign", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Justify)));
                        __builder15.AddComponentParameter(86, "Visible", (object)("false"));
                        __builder15.AddComponentParameter(87, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Type_Label)));
                        __builder15.AddAttribute(88, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(89);
                            __builder16.AddComponentParameter(90, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Type")));
                            __builder16.AddComponentParameter(91, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        // A new ColumnRenderState is created for each cell. It carries that row's
                        // context together with the owning view, and its RenderTypeCell method is
                        // returned as the cell's RenderFragment.
                        __builder15.AddAttribute(92, "Template", (RenderFragment<object>)((context) => {
                            var state = new ColumnRenderState { Owner = this, context = context };
                            return state.RenderTypeCell;
                        }));
                        __builder15.CloseComponent();
                        // The numbers 93 to 104 are skipped here; 99 to 104 are used inside
                        // RenderTypeDropdownContent, so the sequence numbers stay distinct.
                        __builder15.AddMarkupContent(105, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(106);
                        __builder15.AddComponentParameter(107, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Field")));
                        __builder15.AddComponentParameter(108, "Visible", (object)("false"));
                        __builder15.AddComponentParameter(109, "Filter", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(ViewGlobals.Contains)));
                        __builder15.AddComponentParameter(110, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Field_Label)));
                        __builder15.AddAttribute(111, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(112);
                            __builder16.AddComponentParameter(113, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Field")));
                            __builder16.AddComponentParameter(114, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(115, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(116);
                        __builder15.AddComponentParameter(117, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("N")));
                        __builder15.AddComponentParameter(118, "Visible", (object)("false"));
                        __builder15.AddComponentParameter(119, "Filter", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(ViewGlobals.Contains)));
                        __builder15.AddComponentParameter(120, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Variable_Label)));
                        __builder15.AddAttribute(121, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(122);
                            __builder16.AddComponentParameter(123, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Var")));
                            __builder16.AddComponentParameter(124, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(125, "\r\n\r\n            ");
                        __builder15.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(126);
                        __builder15.AddComponentParameter(127, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("N")));
                        __builder15.AddComponentParameter(128, "Visible", (object)("false"));
                        __builder15.AddComponentParameter(129, "Filter", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(ViewGlobals.Contains)));
                        __builder15.AddComponentParameter(130, "HeaderText", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MetaPropertyResources.Action_Bookmark_Label)));
                        __builder15.AddAttribute(131, "Template", (RenderFragment<object>)((context) => (__builder16) => {
                            __builder16.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(132);
                            __builder16.AddComponentParameter(133, "Text", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Bookmark")));
                            __builder16.AddComponentParameter(134, "TextAlign", (object)("DropDown"));
                            __builder16.CloseComponent();
                        }));
                        __builder15.CloseComponent();
                        __builder15.AddMarkupContent(135, "\r\n\r\n            ");
                        // The flag column binds to Field "None", the same key passed to the
                        // dropdown factory, and lists the items in flagFilterItems.
                        __builder15.OpenComponent<Ixlalix.UI.Components.DropdownItems.GridFlagColumn>(136);
                        __builder15.AddComponentParameter(137, "Field", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("None")));
                        __builder15.AddComponentParameter(138, "DataSource", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<Ixlalix.UI.Components.DropdownItems.DropdownItem>>(flagFilterItems)));
                        // DropdownChanged is passed here as a plain Func delegate, not as an
                        // EventCallback. This path does not trigger an automatic re-render the way
                        // the EventCallback in RenderTypeDropdownContent does.
                        __builder15.AddComponentParameter(139, "ValueChange", (object)(new Func<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>, Task>(this.DropdownChanged)));
                        // Stores the live column instance so that ClearDropdownsAsync can reset
                        // it.
                        __builder15.AddComponentReferenceCapture(140, (__value) => {
                            gridFlagColumn = (Ixlalix.UI.Components.DropdownItems.GridFlagColumn)__value;
                        }
                        );
                        __builder15.CloseComponent();
                    }));
                    __builder14.CloseComponent();
                }
                ));
                // The cast requires IxlalixGrid<ActionViewModel> to be an SfGrid<ActionViewModel>.
                // After the first full render, DataGrid gives the inherited members direct access
                // to the grid.
                __builder.AddComponentReferenceCapture(141, (__value) => {
                    DataGrid = (Syncfusion.Blazor.Grids.SfGrid<Ixlalix.Shared.ViewModels.ActionViewModel>)__value;
                }
                );
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
        // The dialog is in the tree only while DetailMetaIds is non-null. If that value becomes
        // null, the dialog is removed on the next render.
        if (DetailMetaIds != null) {
            {
                __builder.OpenComponent<Ixlalix.UI.Components.ViewItemDetail>(142);
                __builder.AddComponentParameter(143, "MetaIds", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<Ixlalix.Shared.ViewModels.MetaIdViewModel>>(DetailMetaIds)));
                // OnCloseItemDetail is a synchronous Action, and the EventCallback re-renders this
                // view once it returns.
                __builder.AddComponentParameter(144, "OnClose", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new System.Action(this.OnCloseItemDetail)))));
                __builder.AddComponentReferenceCapture(145, (__value) => {
                    // Blazor does not clear a captured reference, so after the dialog leaves the
                    // tree this field still holds the last instance.
                    ItemDetailsDialog = (Ixlalix.UI.Components.ViewItemDetail)__value;
                }
                );
                __builder.CloseComponent();
            }
        }
    }

    #endregion

    /// <summary>
    /// Emits a DropDownListEvents whose ValueChange goes through an EventCallback with this as
    /// receiver, followed by field settings. Its sequence numbers, 99 to 104, fall in the gap left
    /// in the Type column's numbering.
    /// </summary>
    private void RenderTypeDropdownContent(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(99);
        __builder.AddComponentParameter(100, "ValueChange", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(this, new Func<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>, System.Threading.Tasks.Task>(this.DropdownChanged)))));
        __builder.CloseComponent();
        __builder.AddMarkupContent(101, "\r\n                ");
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(102);
        // Text and Value both map to the DropdownItem's Label, so the value reported on change is
        // the same string the user sees.
        __builder.AddComponentParameter(103, "Text", (object)("Label"));
        __builder.AddComponentParameter(104, "Value", (object)("Label"));
        __builder.CloseComponent();
    }

    private sealed partial class ColumnRenderState
    {
        /// <summary>
        /// The row object handed to the Type column's template, assigned when each cell's state
        /// object is created.
        /// </summary>
        public object context;
        /// <summary>
        /// The view that owns the grid, so that cell rendering can reach its members.
        /// </summary>
        public ActionsView Owner;
    }
}
