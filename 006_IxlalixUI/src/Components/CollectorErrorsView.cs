/*
 * Shows error records, each with CreatedAt, CollectorId, Message and Details, in a grid with
 * multi-row selection, paging, an initial sort on CreatedAt and a custom toolbar. The component
 * builds on SfGridCommon<CollectorErrorViewModel>, which supplies IsInitialized, Meta,
 * GridContextMenuItems, DataGrid and ActionCompletedHandler. Until IsInitialized is true and Meta
 * is set, only a loading message is shown. Once the grid is built, its instance is stored in
 * DataGrid, and the toolbar receives this component as its Grid, so both work through the same
 * component state.
 */
#pragma warning disable 1591

namespace Ixlalix.UI.Components
{
    using System = global::System;
    using System.Net.Http;
    using System.Net.Http.Json;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Configuration;
    using global::Syncfusion.Blazor.Grids;
    using Ixlalix.Shared.ViewModels;

    /// <summary>
    /// The generic argument fixes the row type used by every grid part below, from GridEvents to
    /// the toolbar and the SfGrid itself.
    /// </summary>
    public class CollectorErrorsView : SfGridCommon<CollectorErrorViewModel>
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The grid is built only when both conditions hold; if either is missing, the loading
            // message stays.
            if (!IsInitialized || Meta == null)
            {
                __builder.OpenComponent<Ixlalix.UI.Components.LoadingMessage>(0);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(1, "div");
                // The grid area takes the viewport height minus whichever is larger, 300px or 35%.
                // With a 900px viewport and 35% resolving below 300px, the area is 600px tall.
                __builder.AddAttribute(2, "style", "height: calc(100vh - max(300px, 35%));");
                __builder.AddAttribute(3, "class", "col-12");
                // Builds the SfGrid with the id "ErrorGrid", Meta, a run of true values, the base
                // class's context menu items, the child content below, and a reference callback at
                // the end.
                __Blazor.Ixlalix.UI.Components.CollectorErrorsView.TypeInference.CreateSfGrid_0<CollectorErrorViewModel>(__builder, 4, 5, "ErrorGrid", 6, Meta, 7, "Meta", 8, true, 9, true, 10, true, 11, true, 12, true, 13, true, 14, true, 15, GridContextMenuItems, 16, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridSelectionSettings>(17);
                    // Multiple selection lets several error rows be selected at once.
                    __builder2.AddComponentParameter(18, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.SelectionType>(Syncfusion.Blazor.Grids.SelectionType.Multiple));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(19, "\r\n    ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<CollectorErrorViewModel>>(20);
                    // When the grid finishes an action such as sorting or paging, it reports to
                    // ActionCompletedHandler in the base class.
                    __builder2.AddComponentParameter(21, "ActionComplete", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<CollectorErrorViewModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<CollectorErrorViewModel>>(this, this.ActionCompletedHandler)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(22, "\r\n    ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortSettings>(23);
                    __builder2.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortColumns>(25);
                        __builder3.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // The initial order is by CreatedAt ascending, so the oldest errors
                            // come first; the field string must match the view model property
                            // name.
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortColumn>(27);
                            __builder4.AddComponentParameter(28, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CreatedAt"));
                            __builder4.AddComponentParameter(29, "Direction", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.SortDirection>(Syncfusion.Blazor.Grids.SortDirection.Ascending));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(30, "\r\n\r\n    ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridTemplates>(31);
                    __builder2.AddAttribute(32, "ToolbarTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) => {
                        // The toolbar template ignores its context and receives this component,
                        // typed as SfGridCommon<CollectorErrorViewModel>, as its Grid.
                        __builder3.OpenComponent<Ixlalix.UI.Components.IxlalixGridToolbar<CollectorErrorViewModel>>(33);
                        __builder3.AddComponentParameter(34, "Grid", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SfGridCommon<CollectorErrorViewModel>>(this));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(35, "\r\n    ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(36);
                    // Starts at 200 rows per page; the pager offers 200, 500 and 1000.
                    __builder2.AddComponentParameter(37, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(200));
                    __builder2.AddComponentParameter(38, "PageSizes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(new[] { 200,500,1000 }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(39, "\r\n\r\n    ");
                    // Four columns in display order: CreatedAt, CollectorId, Message and Details.
                    // Each header is an IxlalixGridHeader given a fixed resource key, and the
                    // header template ignores its context.
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(40);
                    __builder2.AddAttribute(41, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(42);
                        __builder3.AddComponentParameter(43, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CreatedAt"));
                        // CreatedAt and CollectorId get fixed widths of 180 and 150; Message and
                        // Details have no width set and share the remaining space.
                        __builder3.AddComponentParameter(44, "Width", "180");
                        __builder3.AddComponentParameter(45, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(46);
                            // Column headers are resolved from resource keys with the
                            // "CollectorError_" prefix by IxlalixGridHeader.
                            __builder4.AddComponentParameter(47, "Resource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CollectorError_CreatedAt"));
                            __builder4.CloseComponent();
                        })
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(48, "\r\n");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(49);
                        __builder3.AddComponentParameter(50, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CollectorId"));
                        __builder3.AddComponentParameter(51, "Width", "150");
                        __builder3.AddComponentParameter(52, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(53);
                            __builder4.AddComponentParameter(54, "Resource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CollectorError_CollectorId"));
                            __builder4.CloseComponent();
                        })
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(55, "\r\n");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(56);
                        // Field strings bind to CollectorErrorViewModel properties by name, so
                        // renaming a property there leaves the column without its data.
                        __builder3.AddComponentParameter(57, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Message"));
                        __builder3.AddComponentParameter(58, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(59);
                            __builder4.AddComponentParameter(60, "Resource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CollectorError_Message"));
                            __builder4.CloseComponent();
                        })
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(61, "\r\n");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(62);
                        __builder3.AddComponentParameter(63, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Details"));
                        __builder3.AddComponentParameter(64, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(65);
                            __builder4.AddComponentParameter(66, "Resource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CollectorError_Details"));
                            __builder4.CloseComponent();
                        })
                        );
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }), 67, (grid) => {
                    // Called with the rendered SfGrid instance, which is kept in the base class's
                    // DataGrid; DataGrid is not assigned here before the first render that shows
                    // the grid.
                    DataGrid = grid;
                });
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
