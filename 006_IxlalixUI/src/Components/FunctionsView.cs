/*
 * Shows the functions list as a Syncfusion grid of FunctionViewModel rows, built on the
 * SfGridCommon base that supplies the state and handlers used here. Until the inherited
 * IsInitialized flag is set and Meta is present, it shows only a loading message. After that it
 * renders a filter bar and then the grid, passing Meta to GridRenderer2.RenderGrid. Filter-bar
 * actions, grid events and the toolbar all call back into inherited members, and the grid instance
 * handed back at the end is stored in DataGrid for those members to use.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public class FunctionsView : SfGridCommon<FunctionViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Both checks are needed because Meta is passed straight to RenderGrid below. Rendering
        // the grid before it is loaded would hand RenderGrid a null Meta.
        if (!IsInitialized || Meta == null)
        {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenComponent<FilterBar>(1);
            // ClearAction is a plain Func<Task>, so the bar calls ClearFilters directly.
            // OnLayerRemoved is an EventCallback bound to this component, so Blazor re-renders
            // this component after RefreshData completes.
            __builder.AddAttribute(2, "ClearAction", new Func<Task>(ClearFilters));
            __builder.AddAttribute(3, "OnLayerRemoved", Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new Func<Task>(RefreshData)));
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\r\n");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "id", "functions-view");
            __builder.AddAttribute(7, "class", "p-3");
            // RenderGrid takes alternating sequence numbers and values: the grid id, Meta, the
            // height, eight unnamed boolean options whose meaning lives in RenderGrid, the context
            // menu items, the child-content fragment, and last a callback that receives the
            // created SfGrid. Sequence numbers 8 to 65 must stay fixed and unique so Blazor's
            // diffing can match nodes across renders.
            GridRenderer2.RenderGrid<FunctionViewModel>(__builder, 8, 9, "functions-grid", 10, Meta, 11, "100%", 12, true, 13, true, 14, true, 15, true, 16, true, 17, true, 18, true, 19, true, 20, GridContextMenuItems, 21, (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<GridSelectionSettings>(22);
                // Lets the user select several rows at once instead of one.
                __builder2.AddAttribute(23, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SelectionType>(SelectionType.Multiple));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n");
                __builder2.OpenComponent<GridEvents<FunctionViewModel>>(25);
                // Every grid event routes to an inherited handler. ContextMenuItemClicked is
                // wrapped as a synchronous Action, while the other three return Tasks that Blazor
                // awaits.
                __builder2.AddAttribute(26, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<FunctionViewModel>>((object) this, new Action<ContextMenuClickEventArgs<FunctionViewModel>>(OnContextMenuClick)));
                __builder2.AddAttribute(27, "OnLoad", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<object>>(EventCallback.Factory.Create<object>((object) this, new Func<Task>(GridOnLoad))));
                // ActionComplete runs after a grid operation such as sorting, filtering or paging,
                // and ActionBegin runs before it, so the two handlers bracket each operation.
                __builder2.AddAttribute(28, "ActionComplete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ActionEventArgs<FunctionViewModel>>>(EventCallback.Factory.Create<ActionEventArgs<FunctionViewModel>>((object) this, new Func<ActionEventArgs<FunctionViewModel>, Task>(ActionCompletedHandler))));
                __builder2.AddAttribute(29, "ActionBegin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ActionEventArgs<FunctionViewModel>>>(EventCallback.Factory.Create<ActionEventArgs<FunctionViewModel>>((object) this, new Func<ActionEventArgs<FunctionViewModel>, Task>(ActionBeginHandler))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(30, "\r\n");
                __builder2.OpenComponent<GridSortSettings>(31);
                __builder2.AddAttribute(32, "ChildContent", (RenderFragment) (__builder3 =>
                {
                    __builder3.OpenComponent<GridSortColumns>(33);
                    __builder3.AddAttribute(34, "ChildContent", (RenderFragment) (__builder4 =>
                    {
                        // Sets the initial ordering, so rows first appear sorted by Name
                        // ascending.
                        __builder4.OpenComponent<GridSortColumn>(35);
                        __builder4.AddAttribute(36, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Name"));
                        __builder4.AddAttribute(37, "Direction", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SortDirection>(SortDirection.Ascending));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(38, "\r\n");
                __builder2.OpenComponent<GridTemplates>(39);
                __builder2.AddAttribute(40, "ToolbarTemplate", (RenderFragment<object>) (context => (RenderFragment) (__builder5 =>
                {
                    __builder5.OpenComponent<IxlalixGridToolbar<FunctionViewModel>>(41);
                    // The toolbar receives this component itself, typed as the base class, so it
                    // can call the shared grid operations on it.
                    __builder5.AddAttribute(42, "Grid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SfGridCommon<FunctionViewModel>>((SfGridCommon<FunctionViewModel>) this));
                    __builder5.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(43, "\r\n");
                __builder2.OpenComponent<GridColumns>(44);
                __builder2.AddAttribute(45, "ChildContent", (RenderFragment) (__builder3 =>
                {
                    __builder3.OpenComponent<GridColumn>(46);
                    __builder3.AddAttribute(47, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Name"));
                    __builder3.AddAttribute(48, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Name"));
                    // Only the Name column sets filter settings, using ViewGlobals.Contains;
                    // UseCount sets none.
                    __builder3.AddAttribute(49, "Filter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterSettings>(ViewGlobals.Contains));
                    // Passes the localized Function_Name_Label resource as LinkedPropertyName,
                    // while HeaderText stays the literal field name.
                    __builder3.AddAttribute(50, "LinkedPropertyName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Ixlalix.Shared.Resources.MetaPropertyResources.Function_Name_Label));
                    // A custom IxlalixGridHeader replaces the plain header text and shows the
                    // column name next to an icon class.
                    __builder3.AddAttribute(51, "HeaderTemplate", (RenderFragment<object>) (context => (RenderFragment) (__builder4 =>
                    {
                        __builder4.OpenComponent<IxlalixGridHeader>(52);
                        __builder4.AddAttribute(53, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Name"));
                        __builder4.AddAttribute(54, "Icon", "fa-font");
                        __builder4.CloseComponent();
                    })));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(55, "\r\n    ");
                    __builder3.OpenComponent<GridColumn>(56);
                    __builder3.AddAttribute(57, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("UseCount"));
                    __builder3.AddAttribute(58, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("UseCount"));
                    __builder3.AddAttribute(59, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TextAlign>(TextAlign.Center));
                    __builder3.AddAttribute(60, "LinkedPropertyName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Ixlalix.Shared.Resources.MetaPropertyResources.Function_UseCount_Label));
                    __builder3.AddAttribute(61, "HeaderTemplate", (RenderFragment<object>) (context => (RenderFragment) (__builder4 =>
                    {
                        __builder4.OpenComponent<IxlalixGridHeader>(62);
                        __builder4.AddAttribute(63, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("UseCount"));
                        __builder4.AddAttribute(64, "Icon", "fas-hashtag");
                        __builder4.CloseComponent();
                    })));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }), 65, (Action<SfGrid<FunctionViewModel>>) (a => DataGrid = a));
            __builder.CloseElement();
        }
    }
}
