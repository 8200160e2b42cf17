/*
 * Loads the calculation times for one collector through AnalysisService and draws them as a
 * one-row scatter chart, one point per object. OnInitializedAsync fetches CalcTimeViewModel rows
 * for CollectorId, copies each into a private ChartData point, and picks the X axis type and
 * interval from the largest time. Only after that does it set isInitialized. BuildRenderTree reads
 * that shared state: it shows a loading message before initialization, the chart when there is at
 * least one point, and nothing when the fetch returned no rows. The tooltip maps a hovered point
 * back to its ChartData by index to show the object's name.
 */
#pragma warning disable 1591

namespace Ixlalix.UI.Components
{
    using System = global::System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Configuration;
    using Ixlalix.UI.Resources.Pages.Analyze;

    public class CalcTimeChart : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Blazor renders once while OnInitializedAsync is still awaiting the service, so this
            // flag is false on that first pass and the loading message shows; the render after the
            // await sees true.
            if (!isInitialized)
            {
                __builder.OpenComponent<LoadingMessage>(0);
                __builder.CloseComponent();
            }
            else if (chartData?.Count() > 0)
            {
                // Reached only with at least one point. A null list gives null from the lifted
                // comparison, which counts as false, and an empty result after loading falls
                // through both branches, so nothing is rendered.
                __builder.OpenElement(1, "div");
                __builder.AddAttribute(2, "class", "col-12 mb-2");
                __builder.OpenComponent<global::Syncfusion.Blazor.Charts.SfChart>(3);
                __builder.AddComponentParameter(4, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageAnalysis.Label_CalculationTimeDistribution));
                __builder.AddComponentParameter(5, "EnableAnimation", false);
                __builder.AddComponentParameter(6, "Palettes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String[]>(ViewGlobals.ChartPallete));
                __builder.AddComponentParameter(7, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("99%"));
                __builder.AddComponentParameter(8, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("100%"));
                __builder.AddComponentParameter(9, "HighlightColor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("var(--bs-input-focus-border-color)"));
                __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartMargin>(11);
                    __builder2.AddComponentParameter(12, "Top", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(25));
                    __builder2.AddComponentParameter(13, "Bottom", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(25));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(14, "\r\n");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartTooltipSettings>(15);
                    __builder2.AddComponentParameter(16, "Enable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.AddAttribute(17, "TemplateContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                        // Syncfusion passes a ChartTooltipInfo for the hovered point; its
                        // PointIndex is used as a position in this.chartData, which lines up
                        // because DataSource below is that same list in the same order.
                        var pointData = context as Syncfusion.Blazor.Charts.ChartTooltipInfo;
                        // This local named chartData is a single ChartData item, not the list
                        // field; the field is reached through this.
                        var chartData = this.chartData.ElementAt((int)pointData.PointIndex);
                        __builder3.OpenElement(18, "div");
                        __builder3.AddAttribute(19, "class", "");
                        __builder3.OpenElement(20, "span");
                        // PointX is the hovered point's X value, that is its CalcTime, followed by
                        // the seconds label; the second span shows the object name.
                        __builder3.AddContent(21, pointData.PointX);
                        __builder3.AddContent(22, " ");
                        __builder3.AddContent(23, PageAnalysis.Label_Seconds);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(24, "<br>\r\n                                    ");
                        __builder3.OpenElement(25, "span");
                        __builder3.AddContent(26, chartData.Name);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(27, "\r\n");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartPrimaryYAxis>(28);
                    __builder2.AddComponentParameter(29, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    // The Y axis is hidden and fixed from 0 to 2 while every point's YValue is 1,
                    // so all points sit on one horizontal line in the middle of the plot and only
                    // X carries information.
                    __builder2.AddComponentParameter(30, "Minimum", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(0));
                    __builder2.AddComponentParameter(31, "Maximum", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(2));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(32, "\r\n");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartPrimaryXAxis>(33);
                    // Interval and ValueType come from OnInitializedAsync: Category with interval
                    // 5 when the largest CalcTime is above 3, otherwise Numeric with interval 3.
                    __builder2.AddComponentParameter(34, "Interval", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(minInstance));
                    __builder2.AddComponentParameter(35, "ValueType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gValueType));
                    __builder2.AddComponentParameter(36, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PageAnalysis.Label_Seconds));
                    __builder2.AddComponentParameter(37, "Minimum", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0));
                    __builder2.AddAttribute(38, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // Zero widths for the axis line, major grid lines and tick lines remove
                        // those strokes, leaving the labels and axis title.
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Charts.ChartAxisLineStyle>(39);
                        __builder3.AddComponentParameter(40, "Width", "0");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(41, "\r\n    ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Charts.ChartAxisMajorGridLines>(42);
                        __builder3.AddComponentParameter(43, "Width", "0");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(44, "\r\n    ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Charts.ChartAxisMajorTickLines>(45);
                        __builder3.AddComponentParameter(46, "Width", "0");
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(47, "\r\n");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartArea>(48);
                    // A zero border on the chart area and on its ChartAreaBorder drops the frame
                    // around the plot.
                    __builder2.AddComponentParameter(49, "BorderWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0));
                    __builder2.AddAttribute(50, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Charts.ChartAreaBorder>(51);
                        __builder3.AddComponentParameter(52, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(53, "\r\n");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Charts.ChartSeriesCollection>(54);
                    __builder2.AddAttribute(55, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Charts.ChartSeries>(56);
                        // Points are bound by property name, so renaming CalcTime or YValue in
                        // ChartData silently breaks the series.
                        __builder3.AddComponentParameter(57, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Object>>(chartData));
                        // X is bound to CalcTime.
                        __builder3.AddComponentParameter(58, "XName", "CalcTime");
                        __builder3.AddComponentParameter(59, "YName", "YValue");
                        // Scatter draws separate markers with no connecting line; since every Y is
                        // 1, objects with equal times land on the same spot and overlap.
                        __builder3.AddComponentParameter(60, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Charts.ChartSeriesType>(global::Syncfusion.Blazor.Charts.ChartSeriesType.Scatter));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }
                    ));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998
 
        /// <summary>
        /// Read only in OnInitializedAsync, which runs once per component instance, so a later
        /// change of this parameter does not reload the chart.
        /// </summary>
        [Parameter] public string CollectorId { get; set; }
        
        private bool isInitialized = false;
        /// <summary>
        /// Null until the fetch completes, then a list in the order the service returned; the
        /// series and the tooltip both index into it.
        /// </summary>
        private List<ChartData> chartData;
        /// <summary>
        /// Axis value type name handed to ChartPrimaryXAxis; set only when there is data.
        /// </summary>
        private string gValueType;
        /// <summary>
        /// X axis interval; stays 0 when there is no data, which is also when the chart is not
        /// rendered.
        /// </summary>
        private int minInstance;

        private Dictionary<string, object> attributes = new Dictionary<string, object>();

        protected override async Task OnInitializedAsync()
        {
            attributes.Add("style", $"height : {100}px");

            var analysisModels = await AnalysisService.GetViewAsync<Ixlalix.Shared.ViewModels.CalcTimeViewModel>(CollectorId);
            // Each view model row becomes one point: ObjectName feeds the tooltip and CalcTime the
            // X position, while YValue keeps its default of 1.
            chartData = analysisModels.Select(x => new ChartData { Name = x.ObjectName, CalcTime = x.CalcTime }).ToList();
            if (chartData?.Count() > 0)
            {
                // Example: times 0.4, 1.2 and 4.5 give a maximum of 4.5, so the axis becomes
                // Category with interval 5; times 0.4 and 2.9 stay Numeric with interval 3. A
                // maximum of exactly 3 also counts as Numeric.
                if (chartData.Select(x => x.CalcTime).Max() > 3)
                {
                    gValueType = "Category";
                    minInstance = 5;
                }
                else
                {
                    gValueType = "Numeric";
                    minInstance = 3;
                }
            }
            // Set last, so the render that follows the await sees chartData, gValueType and
            // minInstance already filled in.
            isInitialized = true;
        }

        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Ixlalix.UI.Service.IAnalysisService AnalysisService { get; set; }

        /// <summary>
        /// Point record for the series: Name is read only by the tooltip, CalcTime and YValue only
        /// by the XName and YName binding.
        /// </summary>
        private class ChartData
        {
            public string Name { get; set; }
            public double CalcTime { get; set; }
            public int YValue { get; set; } = 1;
        }
    }
}
#pragma warning restore 1591
