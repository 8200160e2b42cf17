/*
 * Loads the first KPI view for a collector and draws one stacked bar that splits the user size
 * into used and unused parts. OnInitializedAsync fetches the view, builds a single-entry
 * DataSource and sets DataLoaded, and BuildRenderTree emits nothing before that. The chart title
 * and both legend labels are computed from kpiView and DataSource[0] on each render, so they
 * depend on initialization having produced data. The two stacking-bar series share the same
 * DataSource and differ in the value they plot and in their legend text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Charts;

namespace Ixlalix.UI.Components;

public class UserMemorySummaryChart : ComponentBase
{
    [Inject] private IAnalysisService analysisService { get; set; }

    [Parameter]
    public string CollectorId { get; set; }

    private string unusedChartTitle = StringTable.bhg(-874750153);

    /// <summary>
    /// Reads DataSource[0], so it is valid only after initialization. The double is cast to long
    /// before byte formatting, which drops any fraction.
    /// </summary>
    private string legend => (Formatter.ToBytesString((long)DataSource[0].Used, StringTable.bhg(-874731015)) + " " + Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Used);

    /// <summary>
    /// Same pattern as legend but for the unused share, so it has the same dependency on
    /// DataSource[0].
    /// </summary>
    private string legendUnused =>
        Formatter.ToBytesString((long)DataSource[0].Unused, StringTable.bhg(-874731015)) + " " + Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Unused;

    /// <summary>
    /// Uses the full UserSize, which equals the Used plus Unused values built in
    /// OnInitializedAsync.
    /// </summary>
    private string GetUserChartTitle => Resources.Pages.Analyze.PageAnalysis.Label_UserSize + " " + Formatter.ToBytesString(kpiView.UserSize, StringTable.bhg(-874731015));

    /// <summary>
    /// Null until initialization finds a view, after which it holds exactly one entry.
    /// </summary>
    public List<MemBarChartData> DataSource;
    /// <summary>
    /// Stays false when no view is returned, which leaves the component rendering nothing.
    /// </summary>
    bool DataLoaded = false;
    KpiViewModel kpiView;

    protected override async Task OnInitializedAsync()
    {
        // FirstOrDefault yields null when the view is empty, and the chart then stays unloaded.
        kpiView = (await analysisService.GetViewAsync<KpiViewModel>(CollectorId)).FirstOrDefault();
        if (kpiView == null) return;
        // Unused is derived: UserSize 1000 with UserSizeUsedFields 600 gives Used 600 and Unused
        // 400, and the stacked segments together span 1000.
        DataSource = new List<MemBarChartData>
        {
            new()
            {
                X = StringTable.bhg(-874734867), Used = kpiView.UserSizeUsedFields,
                Unused = kpiView.UserSize - kpiView.UserSizeUsedFields
            }
        };

        DataLoaded = true;
    }

    /// <summary>
    /// The DataLoaded check keeps the title and legend properties from reading null kpiView or
    /// DataSource.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (DataLoaded)
        {
            builder.OpenElement(0, StringTable.bhg(-874726976));
            builder.OpenComponent<SfChart>(1);
            builder.AddComponentParameter(2, StringTable.bhg(-874727609), StringTable.bhg(-874712139));
            builder.AddComponentParameter(3, StringTable.bhg(-874713870), StringTable.bhg(-874713885));
            builder.AddComponentParameter(4, StringTable.bhg(-874739044), GetUserChartTitle);
            builder.AddComponentParameter(5, StringTable.bhg(-874713833), ViewGlobals.ChartPallete);
            builder.AddComponentParameter(6, StringTable.bhg(-874713907), unusedChartTitle);
            builder.AddAttribute(7, StringTable.bhg(-874725807), new RenderFragment(BuildChartContent));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(47, StringTable.bhg(-874729517));
            builder.AddMarkupContent(48, StringTable.bhg(-874750178));
        }
    }

    /// <summary>
    /// Nests the title style, a chart area whose border is given 0, and a category X axis. The Y
    /// axis is given kpiView.DataModelSize, which is a different figure from the UserSize that the
    /// bar totals.
    /// </summary>
    private void BuildChartContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ChartTitleStyle>(8);
        builder.AddComponentParameter(9, StringTable.bhg(-874720767), StringTable.bhg(-874750276));
        builder.CloseComponent();
        builder.AddMarkupContent(10, StringTable.bhg(-874729636));
        builder.OpenComponent<ChartArea>(11);
        builder.AddAttribute(12, StringTable.bhg(-874725807), (RenderFragment)(areaBuilder =>
        {
            areaBuilder.OpenComponent<ChartAreaBorder>(13);
            areaBuilder.AddComponentParameter(14, StringTable.bhg(-874727585), 0d);
            areaBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(15, StringTable.bhg(-874729636));
        builder.OpenComponent<ChartPrimaryXAxis>(16);
        builder.AddComponentParameter(17, StringTable.bhg(-874722501), Syncfusion.Blazor.Charts.ValueType.Category);
        builder.AddComponentParameter(18, StringTable.bhg(-874728883), false);
        builder.CloseComponent();
        builder.AddMarkupContent(19, StringTable.bhg(-874729636));
        builder.OpenComponent<ChartPrimaryYAxis>(20);
        builder.AddComponentParameter(21, StringTable.bhg(-874728883), false);
        builder.AddComponentParameter(22, StringTable.bhg(-874713975), (object)kpiView.DataModelSize);
        builder.CloseComponent();
        builder.AddMarkupContent(23, StringTable.bhg(-874729636));
        builder.OpenComponent<ChartSeriesCollection>(24);
        builder.AddAttribute(25, StringTable.bhg(-874725807), new RenderFragment(BuildSeries));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits two stacking-bar series over the same DataSource with rectangle legend shapes, one per
    /// legend text; each has a ChartSeriesAnimation child given false.
    /// </summary>
    private void BuildSeries(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ChartSeries>(26);
        builder.AddComponentParameter(27, StringTable.bhg(-874726905), (IEnumerable<object>)DataSource);
        builder.AddComponentParameter(28, StringTable.bhg(-874714062), StringTable.bhg(-874727746));
        builder.AddComponentParameter(29, StringTable.bhg(-874714091), StringTable.bhg(-874767408));
        builder.AddComponentParameter(30, StringTable.bhg(-874735403), legend);
        builder.AddComponentParameter(31, StringTable.bhg(-874726888), ChartSeriesType.StackingBar);
        builder.AddComponentParameter(32, StringTable.bhg(-874767413), LegendShape.Rectangle);
        builder.AddAttribute(33, StringTable.bhg(-874725807), (RenderFragment)(seriesBuilder =>
        {
            seriesBuilder.OpenComponent<ChartSeriesAnimation>(34);
            seriesBuilder.AddComponentParameter(35, StringTable.bhg(-874713946), false);
            seriesBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(36, StringTable.bhg(-874728412));
        builder.OpenComponent<ChartSeries>(37);
        builder.AddComponentParameter(38, StringTable.bhg(-874726905), (IEnumerable<object>)DataSource);
        builder.AddComponentParameter(39, StringTable.bhg(-874714062), StringTable.bhg(-874727746));
        builder.AddComponentParameter(40, StringTable.bhg(-874714091), StringTable.bhg(-874767435));
        builder.AddComponentParameter(41, StringTable.bhg(-874735403), legendUnused);
        builder.AddComponentParameter(42, StringTable.bhg(-874726888), ChartSeriesType.StackingBar);
        builder.AddComponentParameter(43, StringTable.bhg(-874767413), LegendShape.Rectangle);
        builder.AddAttribute(44, StringTable.bhg(-874725807), (RenderFragment)(seriesBuilder =>
        {
            seriesBuilder.OpenComponent<ChartSeriesAnimation>(45);
            seriesBuilder.AddComponentParameter(46, StringTable.bhg(-874713946), false);
            seriesBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// One row per category: X labels the bar, and Used and Unused are the two stacked values in
    /// the same units as kpiView's sizes.
    /// </summary>
    public class MemBarChartData
    {
        public string X { get; set; }
        public double Used { get; set; }
        public double Unused { get; set; }
    }
}
