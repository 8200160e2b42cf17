// Stand-in for Syncfusion (Syncfusion.Blazor.Charts) written from the product's usages.
// SfChart renders each series as a table of its points (x, y); a histogram series counts its
// y values per bin of BinInterval. Data labels go through ChartEvents.OnTextRender.
using System.Collections;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>
    /// Renders each series of SfChart as an HTML table of its x and y values instead of the SVG
    /// chart Syncfusion draws. Axis, tooltip and event parts register with the chart through the
    /// cascade. Settings such as Theme, Palettes, EnableAnimation, markers and data-label placement
    /// are kept but do not change the output.
    /// </summary>
    public enum ChartSeriesType { Line, Column, Bar, StackingBar, StackingColumn, Area, Scatter, Histogram, Pie }
    public enum ValueType { Double, Category, DateTime, DateTimeCategory, Logarithmic }
    public enum LabelPosition { Auto, Outer, Top, Bottom, Middle }
    public enum LegendShape { Circle, Rectangle, Triangle, Diamond, Cross, HorizontalLine, VerticalLine, Pentagon, InvertedTriangle, SeriesType }

    public class ChartRegion { public double X { get; set; } public double Y { get; set; } public double Width { get; set; } public double Height { get; set; } }

    public class Points
    {
        public object? X { get; set; }
        public double YValue { get; set; }
        public int Index { get; set; }
        public List<ChartRegion> Regions { get; set; } = new();
    }

    public class TextRenderEventArgs
    {
        public string? Text { get; set; }
        public Points Point { get; set; } = new();
        public string? SeriesName { get; set; }
        public bool Cancel { get; set; }
    }

    public class ChartTooltipInfo
    {
        public object? X { get; set; }
        public object? Y { get; set; }
        public object? PointX { get; set; }
        public object? PointY { get; set; }
        public int PointIndex { get; set; }
        public int SeriesIndex { get; set; }
        public string? SeriesName { get; set; }
    }

    /// <summary>Chart parts: kept for the chart, rendering their child settings in place (they draw nothing).</summary>
    public abstract class ChartPart : SfBaseComponent
    {
        [CascadingParameter] public SfChart? Chart { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class SfChart : SfBaseComponent
    {
        [Parameter] public string? ID { get; set; }
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public string? Height { get; set; }
        [Parameter] public string? Theme { get; set; }
        [Parameter] public string[]? Palettes { get; set; }
        [Parameter] public bool EnableAnimation { get; set; }
        [Parameter] public string? HighlightColor { get; set; }

        internal List<ChartSeries> Series { get; } = new();
        internal ChartEvents? Events { get; set; }
        internal ChartPrimaryXAxis? XAxis { get; set; }
        internal ChartPrimaryYAxis? YAxis { get; set; }
        internal ChartTooltipSettings? Tooltip { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", ("e-chart " + CssClass).Trim());
            b.AddAttribute(2, "id", ID);
            // Height is applied as max-height with scrolling, whereas Syncfusion gives the chart
            // that fixed height.
            b.AddAttribute(3, "style", "overflow:auto;" + (SfUtil.Size(Width) is { } w ? $"width:{w};" : "") + (SfUtil.Size(Height) is { } h ? $"max-height:{h};" : ""));
            b.OpenComponent<CascadingValue<SfChart>>(4);
            b.AddComponentParameter(5, "Value", this);
            b.AddComponentParameter(6, "IsFixed", true);
            b.AddComponentParameter(7, "ChildContent", ChildContent);
            b.CloseComponent();
            if (!string.IsNullOrEmpty(Title)) { b.OpenElement(8, "div"); b.AddAttribute(9, "class", "e-chart-title"); b.AddContent(10, Title); b.CloseElement(); }
            int s = 0;
            foreach (var series in Series.ToList())
            {
                var points = series.Points();
                b.OpenElement(11, "table");
                b.AddAttribute(12, "class", "e-chart-series e-table");
                b.OpenElement(13, "thead");
                b.OpenElement(14, "tr");
                b.OpenElement(15, "th"); b.AddContent(16, XAxis?.Title ?? series.XName); b.CloseElement();
                b.OpenElement(17, "th"); b.AddContent(18, series.Name ?? YAxis?.Title ?? series.YName); b.CloseElement();
                b.CloseElement();
                b.CloseElement();
                b.OpenElement(19, "tbody");
                for (int i = 0; i < points.Count; i++)
                {
                    var (x, y) = points[i];
                    var label = new TextRenderEventArgs { Text = SfUtil.Format(y, null), SeriesName = series.Name, Point = new Points { X = x, YValue = y, Index = i, Regions = { new ChartRegion { Height = y } } } };
                    Events?.OnTextRender?.Invoke(label);
                    b.OpenElement(20, "tr");
                    // A native title attribute stands in for Syncfusion's hover tooltip, and the
                    // tooltip Format setting is not applied.
                    if (Tooltip?.Enable == true && Tooltip.TemplateContent == null) b.AddAttribute(21, "title", $"{x}: {y}");
                    b.OpenElement(22, "td"); b.AddContent(23, SfUtil.Format(x, null)); b.CloseElement();
                    b.OpenElement(24, "td");
                    b.AddAttribute(25, "style", "text-align:right");
                    // A cancelled text-render event still shows the raw y value in the cell,
                    // whereas Syncfusion hides that data label when Cancel is set.
                    b.AddContent(26, label.Cancel ? y.ToString(CultureInfo.CurrentCulture) : label.Text);
                    b.CloseElement();
                    if (Tooltip?.TemplateContent != null)
                    {
                        b.OpenElement(27, "td");
                        // The tooltip template is rendered for every point as an extra table
                        // column, instead of appearing on hover.
                        b.AddContent(28, Tooltip.TemplateContent, new ChartTooltipInfo { X = x, Y = y, PointX = x, PointY = y, PointIndex = i, SeriesIndex = s, SeriesName = series.Name });
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
                b.CloseElement();
                b.CloseElement();
                s++;
            }
            b.CloseElement();
        }
    }

    public class ChartSeriesCollection : ChartPart { }

    public class ChartSeries : ChartPart, IDisposable
    {
        [Parameter] public object? DataSource { get; set; }
        [Parameter] public string? XName { get; set; }
        [Parameter] public string? YName { get; set; }
        [Parameter] public string? Name { get; set; }
        [Parameter] public ChartSeriesType Type { get; set; }
        [Parameter] public double BinInterval { get; set; }
        [Parameter] public double ColumnWidth { get; set; }
        [Parameter] public string? Fill { get; set; }
        [Parameter] public LegendShape LegendShape { get; set; }

        protected override void OnInitialized() { Chart?.Series.Add(this); Chart?.Refresh(); }
        public void Dispose() => Chart?.Series.Remove(this);

        internal List<(object? X, double Y)> Points()
        {
            var rows = (DataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            double Num(object? v) => double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
            if (Type == ChartSeriesType.Histogram)
            {
                var values = rows.Select(r => Num(SfUtil.GetValue(r, YName))).ToList();
                double bin = BinInterval > 0 ? BinInterval : Math.Max(1, Math.Ceiling((values.DefaultIfEmpty().Max() - values.DefaultIfEmpty().Min()) / Math.Max(1, Math.Sqrt(values.Count))));
                return values.GroupBy(v => Math.Floor(v / bin) * bin).OrderBy(g => g.Key)
                    .Select(g => ((object?)$"{g.Key.ToString(CultureInfo.CurrentCulture)} - {(g.Key + bin).ToString(CultureInfo.CurrentCulture)}", (double)g.Count())).ToList();
            }
            return rows.Select(r => (SfUtil.GetValue(r, XName), Num(SfUtil.GetValue(r, YName)))).ToList();
        }
    }

    public class ChartPrimaryXAxis : ChartPart
    {
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? Name { get; set; }
        [Parameter] public ValueType ValueType { get; set; }
        [Parameter] public object? Minimum { get; set; }
        [Parameter] public object? Maximum { get; set; }
        [Parameter] public double Interval { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public object? MajorGridLines { get; set; }
        protected override void OnInitialized() { if (Chart != null) Chart.XAxis = this; }
    }

    public class ChartPrimaryYAxis : ChartPart
    {
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? Name { get; set; }
        [Parameter] public ValueType ValueType { get; set; }
        [Parameter] public object? Minimum { get; set; }
        [Parameter] public object? Maximum { get; set; }
        [Parameter] public double Interval { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        protected override void OnInitialized() { if (Chart != null) Chart.YAxis = this; }
    }

    public class ChartTooltipSettings : ChartPart
    {
        [Parameter] public bool Enable { get; set; }
        [Parameter] public bool Shared { get; set; }
        [Parameter] public string? Format { get; set; }
        [Parameter] public RenderFragment<object>? TemplateContent { get; set; }
        protected override void OnInitialized() { if (Chart != null) { Chart.Tooltip = this; Chart.Refresh(); } }
    }

    public class ChartEvents : ChartPart
    {
        [Parameter] public Action<TextRenderEventArgs>? OnTextRender { get; set; }
        protected override void OnInitialized() { if (Chart != null) { Chart.Events = this; Chart.Refresh(); } }
    }

    public class ChartArea : ChartPart { [Parameter] public double BorderWidth { get; set; } }
    public class ChartAreaBorder : ChartPart { [Parameter] public object? Width { get; set; } [Parameter] public string? Color { get; set; } }
    public class ChartAxisMajorGridLines : ChartPart { [Parameter] public object? Width { get; set; } }
    public class ChartAxisMajorTickLines : ChartPart { [Parameter] public object? Width { get; set; } }
    public class ChartAxisLineStyle : ChartPart { [Parameter] public object? Width { get; set; } }
    public class ChartSeriesAnimation : ChartPart { [Parameter] public bool Enable { get; set; } }
    public class ChartMarker : ChartPart { [Parameter] public bool Visible { get; set; } }
    public class ChartDataLabel : ChartPart { [Parameter] public bool Visible { get; set; } [Parameter] public LabelPosition Position { get; set; } }
    public class ChartDataLabelFont : ChartPart { [Parameter] public string? Color { get; set; } [Parameter] public string? Size { get; set; } }
    public class ChartMargin : ChartPart { [Parameter] public double Top { get; set; } [Parameter] public double Bottom { get; set; } [Parameter] public double Left { get; set; } [Parameter] public double Right { get; set; } }
    public class ChartTitleStyle : ChartPart { [Parameter] public string? Size { get; set; } [Parameter] public string? FontWeight { get; set; } [Parameter] public string? Color { get; set; } }
}
