/*
 * Renders a Syncfusion grid of ExtensionViewModel rows by building the Blazor render tree by hand,
 * on top of the SfGridCommon base that holds the grid state and handlers. Until the component is
 * initialized and Meta is available it shows only a loading message. After that it renders a
 * filter bar, the grid and, while DetailMetaIds is set, an item-detail dialog. BuildRenderTree
 * hands BuildGridContent to GridBuilder as the grid's content, and that fragment nests the
 * toolbar, sort, paging and column fragments. SetDataGrid and SetItemDetailsDialog store the
 * rendered grid and dialog instances back on the base, and each parameter pass after
 * initialization calls UpdateView(true).
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

/// <summary>
/// Component code-behind
/// </summary>
public class ExtensionsView : SfGridCommon<ExtensionViewModel>
{
    /// <inheritdoc cref="ComponentGlobals.ExtensionsView" />
    public ExtensionsView()
    {
    }

    /// <inheritdoc />
    protected override Task OnInitializedAsync()
    {
        // Blazor runs OnInitializedAsync before the first OnParametersSetAsync, so the flag is
        // already set when that first parameter pass checks it; BuildRenderTree also reads it to
        // choose between the loading message and the grid.
        IsInitialized = true;
                
        return Task.CompletedTask;
    }
        
    /// <inheritdoc />
    protected override async Task OnParametersSetAsync()
    {
        // The guard keeps UpdateView from running until initialization has marked the component
        // ready; the argument true is passed on every parameter pass, the first one included.
        if (IsInitialized)
        {
            await UpdateView(true);
        }
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Without Meta the grid cannot be configured, so the loading placeholder is shown instead;
        // once both conditions hold, the next render replaces it with the full layout.
        if (!IsInitialized || Meta == null)
        {
            // Sequence numbers are fixed per position because Blazor's diff matches frames by
            // them; keep each one constant and unique within its builder when adding or moving
            // frames.
            builder.OpenComponent<LoadingMessage>(0);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<FilterBar>(1);
        // ClearFilters is passed as a plain Func<Task>, but RefreshData is wrapped in an
        // EventCallback bound to this component, so only the refresh path gets the automatic
        // re-render of this component after it completes.
        builder.AddComponentParameter(2, StringTable.bhg(-874727961), new Func<Task>(ClearFilters));
        builder.AddComponentParameter(3, StringTable.bhg(-874727983), EventCallback.Factory.Create(this, new Func<Task>(RefreshData)));
        builder.CloseComponent();
        builder.AddMarkupContent(4, StringTable.bhg(-874729517));

        builder.OpenElement(5, StringTable.bhg(-874726976));
        builder.AddAttribute(6, StringTable.bhg(-874728002), StringTable.bhg(-874725025));
        builder.AddAttribute(7, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
        // GridBuilder.bpw receives the builder, its sequence numbers, Meta, ten boolean flags, the
        // context menu items, BuildGridContent as the grid content and SetDataGrid as a callback.
        // The nested grid content uses sequence numbers 23 to 114, which is why the last argument
        // resumes at 115.
        GridBuilder.bpw<ExtensionViewModel>(builder, 8, 9, Meta, 10, StringTable.bhg(-874728079),
            11, true, 12, true, 13, true, 14, true, 15, true, 16, true, 17, true, 18, true, 19, false, 20, true,
            21, GridContextMenuItems, 22, new RenderFragment(BuildGridContent),
            115, new System.Action<SfGrid<ExtensionViewModel>>(SetDataGrid));
        builder.CloseElement();

        // The detail dialog exists in the tree only while DetailMetaIds holds a value, so setting
        // it to null removes the dialog on the next render.
        if (DetailMetaIds != null)
        {
            builder.OpenComponent<ViewItemDetail>(116);
            builder.AddComponentParameter(117, StringTable.bhg(-874728092), DetailMetaIds);
            builder.AddComponentParameter(118, StringTable.bhg(-874728102), EventCallback.Factory.Create(this, new System.Action(OnCloseItemDetail)));
            // The reference capture hands the rendered ViewItemDetail instance to
            // SetItemDetailsDialog, which stores it in ItemDetailsDialog.
            builder.AddComponentReferenceCapture(119, new System.Action<object>(SetItemDetailsDialog));
            builder.CloseComponent();
        }
    }

    private void BuildGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridSelectionSettings>(23);
        // Multiple selection lets several rows be selected at once.
        builder.AddComponentParameter(24, StringTable.bhg(-874726888), SelectionType.Multiple);
        builder.CloseComponent();
        builder.AddMarkupContent(25, StringTable.bhg(-874729636));

        builder.OpenComponent<GridEvents<ExtensionViewModel>>(26);
        // Each grid event callback is bound to this component, so Blazor re-renders it after the
        // handler finishes.
        builder.AddComponentParameter(27, StringTable.bhg(-874728137),
            EventCallback.Factory.Create<ContextMenuClickEventArgs<ExtensionViewModel>>(this, new System.Action<ContextMenuClickEventArgs<ExtensionViewModel>>(OnContextMenuClick)));
        // GridOnLoad takes no arguments, so it is adapted into an object-typed EventCallback that
        // discards the event argument.
        builder.AddComponentParameter(28, StringTable.bhg(-874728172),
            EventCallback.Factory.Create<object>(this, new Func<Task>(GridOnLoad)));
        builder.AddComponentParameter(29, StringTable.bhg(-874728182),
            EventCallback.Factory.Create<ActionEventArgs<ExtensionViewModel>>(this, new Func<ActionEventArgs<ExtensionViewModel>, Task>(ActionCompletedHandler)));
        builder.AddComponentParameter(30, StringTable.bhg(-874728207),
            EventCallback.Factory.Create<ActionEventArgs<ExtensionViewModel>>(this, new Func<ActionEventArgs<ExtensionViewModel>, Task>(ActionBeginHandler)));
        builder.CloseComponent();
        builder.AddMarkupContent(31, StringTable.bhg(-874728120));

        builder.OpenComponent<GridSortSettings>(32);
        builder.AddAttribute(33, StringTable.bhg(-874725807), (RenderFragment)(sortSettings =>
        {
            sortSettings.OpenComponent<GridSortColumns>(34);
            sortSettings.AddAttribute(35, StringTable.bhg(-874725807), (RenderFragment)(sortColumns =>
            {
                sortColumns.OpenComponent<GridSortColumn>(36);
                // The default sort field is the same string as the field of the second column, the
                // one labelled Extension_Name_Label, so rows start sorted ascending by that
                // column.
                sortColumns.AddComponentParameter(37, StringTable.bhg(-874728293), StringTable.bhg(-874735403));
                sortColumns.AddComponentParameter(38, StringTable.bhg(-874733367), SortDirection.Ascending);
                sortColumns.CloseComponent();
            }));
            sortSettings.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(39, StringTable.bhg(-874728120));

        builder.OpenComponent<GridTemplates>(40);
        // The toolbar template ignores its context and returns the same BuildToolbar fragment each
        // time; that fragment's frames use sequence numbers 42 and 43.
        builder.AddAttribute(41, StringTable.bhg(-874728227), new RenderFragment<object>(BuildToolbarTemplate));
        builder.CloseComponent();
        builder.AddMarkupContent(44, StringTable.bhg(-874729636));

        builder.OpenComponent<GridPageSettings>(45);
        // Paging takes PageSize from the base and the shared static ViewGlobals.PageSizes list, so
        // a change to that list affects every grid that reads it.
        builder.AddComponentParameter(46, StringTable.bhg(-874728245), PageSize);
        builder.AddComponentParameter(47, StringTable.bhg(-874728262), ViewGlobals.PageSizes);
        builder.CloseComponent();
        builder.AddMarkupContent(48, StringTable.bhg(-874728120));

        builder.OpenComponent<GridColumns>(49);
        builder.AddAttribute(50, StringTable.bhg(-874725807), new RenderFragment(BuildGridColumns));
        builder.CloseComponent();
    }

    private RenderFragment BuildToolbarTemplate(object context)
    {
        return new RenderFragment(BuildToolbar);
    }

    private void BuildToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<IxlalixGridToolbar<ExtensionViewModel>>(42);
        // The toolbar receives this component typed as SfGridCommon<ExtensionViewModel>, so it
        // works through the shared base rather than through this class.
        builder.AddComponentParameter(43, StringTable.bhg(-874728278), (SfGridCommon<ExtensionViewModel>)this);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds six columns labelled bundle name, name, version, use count, description and author,
    /// each with a header rendered by IxlalixGridHeader. Version and use count are right-aligned
    /// and get no ViewGlobals.Contains value. The other four share one setting value and use
    /// ViewGlobals.Contains.
    /// </summary>
    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(51);
        builder.AddComponentParameter(52, StringTable.bhg(-874728293), StringTable.bhg(-874725052));
        builder.AddComponentParameter(53, StringTable.bhg(-874727585), StringTable.bhg(-874727447));
        builder.AddComponentParameter(54, StringTable.bhg(-874728351), ViewGlobals.Contains);
        builder.AddComponentParameter(55, StringTable.bhg(-874728370), MetaPropertyResources.Extension_BundleName_Label);
        builder.AddAttribute(56, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(57);
            header.AddComponentParameter(58, StringTable.bhg(-874726524), StringTable.bhg(-874724877));
            header.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(59, StringTable.bhg(-874728412));

        builder.OpenComponent<GridColumn>(60);
        builder.AddComponentParameter(61, StringTable.bhg(-874728293), StringTable.bhg(-874735403));
        builder.AddComponentParameter(62, StringTable.bhg(-874727585), StringTable.bhg(-874727447));
        builder.AddComponentParameter(63, StringTable.bhg(-874728351), ViewGlobals.Contains);
        builder.AddComponentParameter(64, StringTable.bhg(-874728370), MetaPropertyResources.Extension_Name_Label);
        builder.AddAttribute(65, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(66);
            header.AddComponentParameter(67, StringTable.bhg(-874726524), StringTable.bhg(-874724906));
            header.CloseComponent();
        }));
        // Only the name column has a cell template; its frames use sequence numbers 69 to 76, so
        // the following markup continues at 77.
        builder.AddAttribute(68, StringTable.bhg(-874727453), new RenderFragment<object>(BuildNameTemplate));
        builder.CloseComponent();
        builder.AddMarkupContent(77, StringTable.bhg(-874728412));

        builder.OpenComponent<GridColumn>(78);
        builder.AddComponentParameter(79, StringTable.bhg(-874728293), StringTable.bhg(-874725067));
        builder.AddComponentParameter(80, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
        builder.AddComponentParameter(81, StringTable.bhg(-874726558), TextAlign.Right);
        builder.AddComponentParameter(82, StringTable.bhg(-874728370), MetaPropertyResources.Extension_Version_Label);
        builder.AddAttribute(83, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(84);
            header.AddComponentParameter(85, StringTable.bhg(-874726524), StringTable.bhg(-874724925));
            // The header receives a value under the same parameter name that the column uses for
            // TextAlign.Right, so a change to one should be matched in the other.
            header.AddComponentParameter(86, StringTable.bhg(-874726558), StringTable.bhg(-874726605));
            header.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(87, StringTable.bhg(-874728412));

        builder.OpenComponent<GridColumn>(88);
        builder.AddComponentParameter(89, StringTable.bhg(-874728293), StringTable.bhg(-874719581));
        builder.AddComponentParameter(90, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
        builder.AddComponentParameter(91, StringTable.bhg(-874726558), TextAlign.Right);
        builder.AddComponentParameter(92, StringTable.bhg(-874728370), MetaPropertyResources.Extension_UseCount_Label);
        builder.AddAttribute(93, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(94);
            header.AddComponentParameter(95, StringTable.bhg(-874726524), StringTable.bhg(-874724949));
            header.AddComponentParameter(96, StringTable.bhg(-874726558), StringTable.bhg(-874726605));
            header.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(97, StringTable.bhg(-874728412));

        builder.OpenComponent<GridColumn>(98);
        builder.AddComponentParameter(99, StringTable.bhg(-874728293), StringTable.bhg(-874733633));
        builder.AddComponentParameter(100, StringTable.bhg(-874727585), StringTable.bhg(-874727447));
        builder.AddComponentParameter(101, StringTable.bhg(-874728351), ViewGlobals.Contains);
        builder.AddComponentParameter(102, StringTable.bhg(-874728370), MetaPropertyResources.Extension_Description_Label);
        builder.AddAttribute(103, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(104);
            header.AddComponentParameter(105, StringTable.bhg(-874726524), StringTable.bhg(-874724980));
            header.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(106, StringTable.bhg(-874728412));

        builder.OpenComponent<GridColumn>(107);
        builder.AddComponentParameter(108, StringTable.bhg(-874728293), StringTable.bhg(-874725077));
        builder.AddComponentParameter(109, StringTable.bhg(-874727585), StringTable.bhg(-874727447));
        builder.AddComponentParameter(110, StringTable.bhg(-874728351), ViewGlobals.Contains);
        builder.AddComponentParameter(111, StringTable.bhg(-874728370), MetaPropertyResources.Extension_Author_Label);
        builder.AddAttribute(112, StringTable.bhg(-874728385), (RenderFragment<object>)(context => header =>
        {
            header.OpenComponent<IxlalixGridHeader>(113);
            header.AddComponentParameter(114, StringTable.bhg(-874726524), StringTable.bhg(-874725008));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private RenderFragment BuildNameTemplate(object context)
    {
        return cell =>
        {
            // The grid passes each row as an object, so it is cast back to ExtensionViewModel to
            // read its MetaId and Name.
            var item = context as ExtensionViewModel;

            cell.OpenElement(69, StringTable.bhg(-874726724));
            cell.OpenElement(70, StringTable.bhg(-874726729));
            cell.AddAttribute(71, StringTable.bhg(-874726982), StringTable.bhg(-874726737));
            cell.AddAttribute(72, StringTable.bhg(-874726782), StringTable.bhg(-874726794));
            cell.AddAttribute(73, StringTable.bhg(-874726822), string.Empty);
            // The lambda captures this row's item, so a click on the inner element opens the
            // detail for that row's MetaId.
            cell.AddAttribute(74, StringTable.bhg(-874726835),
                EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => ShowItemDetail(item.MetaId))));
            // Default handling of the same event is suppressed, so the click only opens the detail
            // view.
            cell.AddEventPreventDefaultAttribute(75, StringTable.bhg(-874726835), true);
            cell.CloseElement();
            // The name text is added after the inner element is closed, so it sits beside that
            // element inside the outer one.
            cell.AddContent(76, item.Name);
            cell.CloseElement();
        };
    }

    private void SetDataGrid(SfGrid<ExtensionViewModel> grid)
    {
        // Receives the grid instance through the delegate handed to GridBuilder.bpw and keeps it
        // in DataGrid on the base.
        DataGrid = grid;
    }

    private void SetItemDetailsDialog(object component)
    {
        // The cast holds because this capture is attached only to the ViewItemDetail opened at
        // sequence 116.
        ItemDetailsDialog = (ViewItemDetail)component;
    }
}
