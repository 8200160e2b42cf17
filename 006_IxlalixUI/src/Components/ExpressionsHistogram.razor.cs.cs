/*
 * Shows a summary card and a histogram chart for the lengths of the expressions returned by the
 * analysis service for the cascaded collector id. Each expression becomes an ExpressionLength with
 * a plain length and an expanded length. A slider from 0.9 to 1.0 sets _quantile, and ChangeValue
 * turns it into a percentile cutoff on each item's larger length. Items at or under the cutoff go
 * to _data, which feeds the summary numbers and both chart series. Items above it are grouped with
 * counts into _tailData, which a second card lists while the quantile is below 1. Every figure,
 * axis title and bin width is recomputed from _data on each render, so changing _data alone is
 * enough to refresh the view.
 */
using LinqStatistics;
using MathNet.Numerics.Statistics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Inputs;

namespace Ixlalix.UI.Components;

/// <summary>
/// A hand-written render tree, so the sequence numbers passed to the builder must stay fixed and
/// increasing per frame; the diff matches nodes by them, and renumbering or reusing them can mix up
/// nodes between renders.
/// </summary>
public class ExpressionsHistogram : ComponentBase {
    /// <summary>
    /// Passed unchanged to the analysis service in OnInitializedAsync to pick whose expressions are
    /// loaded; it is read only once, so a later change of the cascaded value does not reload the
    /// data.
    /// </summary>
    [CascadingParameter] public string? CollectorId { get; set; }
    
    [Inject] 
    private IAnalysisService AnalysisService { get; set; } = null!;
    /// <summary>
    /// One expression reduced to its two lengths, plus how many equal expressions it stands for.
    /// Equality and hashing use only the two lengths, so a grouped row and a raw row with the same
    /// lengths compare equal whatever their Count.
    /// </summary>
    public class ExpressionLength {
        public int DefLength { get; init; }
        public int DefExpandedLength { get; init; }
        /// <summary>
        /// Raw rows keep the default of 1; only the tail grouping in ChangeValue sets it, to the
        /// size of its group.
        /// </summary>
        public int Count { get; init; } = 1;

        public ExpressionLength(int defLength, int defExpandedLength) {
            DefLength = defLength;
            DefExpandedLength = defExpandedLength;
        }

        /// <summary>
        /// The chart's second series and the percentile cutoff both use this larger of the two
        /// lengths, so an expression is judged by whichever form is longer; for lengths 40 and 120
        /// it is 120.
        /// </summary>
        public int MaxLength => Math.Max(DefLength, DefExpandedLength);
        public int MinLength => Math.Min(DefLength, DefExpandedLength);

        /// <summary>
        /// Count is left out on purpose, so two rows for the same pair of lengths are equal even if
        /// one is a grouped total.
        /// </summary>
        public override bool Equals(object? obj) {
            if (obj is not ExpressionLength other)
                return false;

            return DefLength == other.DefLength && DefExpandedLength == other.DefExpandedLength;
        }

        /// <summary>
        /// Matches Equals by combining the same two fields; ChangeValue groups tail rows by this
        /// value.
        /// </summary>
        public override int GetHashCode() {
            return HashCode.Combine(DefLength, DefExpandedLength);
        }
    }

    /// <summary>
    /// Stays false until data has loaded and at least one expression exists, which keeps the render
    /// from calling Max and Median on an empty sequence, where they throw.
    /// </summary>
    private bool _initialized;
    /// <summary>
    /// The subset the summary and chart read; it is either the whole of _originalData or the part
    /// at or under the cutoff, and it is reassigned, never mutated.
    /// </summary>
    private IEnumerable<ExpressionLength> _data = new List<ExpressionLength>();
    /// <summary>
    /// A deferred LINQ projection over the service results, so each enumeration builds fresh
    /// ExpressionLength objects; reference identity between enumerations can't be relied on, which
    /// is why grouping goes through the value-based hash.
    /// </summary>
    private IEnumerable<ExpressionLength> _originalData = new List<ExpressionLength>();
    /// <summary>
    /// Grouped rows above the cutoff, sorted by plain length descending; it keeps its last value
    /// after the quantile returns to 1 but is only rendered while TailHistogram is true.
    /// </summary>
    private IEnumerable<ExpressionLength> _tailData = new List<ExpressionLength>();
    /// <summary>
    /// Bound two-way to the slider; 1 means no trimming, and any value below 1 turns on the tail
    /// card and the split done in ChangeValue.
    /// </summary>
    private float _quantile = 1;
    private SfChart? _chart;
    /// <summary>
    /// The cutoff on MaxLength for the current quantile, truncated to an int; items equal to it
    /// stay in _data.
    /// </summary>
    private int _percentile;
    /// <summary>
    /// Captured from the render tree and used by RepositionSlider once the slider reports it has
    /// been created.
    /// </summary>
    private SfSlider<float>? _slider;


    /// <summary>
    /// Until _initialized is set, only the loading message is emitted; afterwards the main card is
    /// always built and the tail card is added after it only while the quantile is below 1.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) {
        if (!_initialized) {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
            return;
        }

        // The outer container opened here is closed at the very end, after the optional tail card,
        // so both cards sit inside it.
        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "container-fluid");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "row gy-1 mt-1");
        __builder.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(5);
        __builder.AddAttribute(6, "ChildContent",
            (RenderFragment) ((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardHeader>(7);
                __builder2.AddComponentParameter(8, "Title", PageAnalysis.Label_Expressions);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\n                ");
                __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(10);
                __builder2.AddAttribute(11, "ChildContent",
                    (RenderFragment) ((__builder3) => {
                        __builder3.OpenElement(12, "div");
                        __builder3.AddAttribute(13, "class", "content");
                        __builder3.OpenElement(14, "div");
                        __builder3.AddAttribute(15, "class", "table-responsive");
                        __builder3.OpenElement(16, "table");
                        __builder3.AddAttribute(17, "class", "card-list-table");
                        __builder3.AddAttribute(18, "role", "table");
                        __builder3.OpenElement(19, "tr");
                        __builder3.AddAttribute(20, "class", "card-list-table-row");
                        __builder3.AddAttribute(21, "role", "row");
                        // Shows how many expressions are in _data, so after trimming the number
                        // shown excludes the tail.
                        __builder3.AddContent(22,
                            $"{Enumerable.Count(_data)}");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(23, "\n                                ");
                        __builder3.OpenElement(24, "th");
                        __builder3.AddAttribute(25, "class", "card-list-table-cell");
                        __builder3.AddContent(26, PageAnalysis.Label_Expressions);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(27,
                            "\n                            ");
                        __builder3.OpenElement(28, "tr");
                        __builder3.AddAttribute(29, "class", "card-list-table-row");
                        __builder3.AddAttribute(30, "role", "row");
                        __builder3.OpenElement(31, "td");
                        __builder3.AddAttribute(32, "class", "card-list-table-cell");
                        __builder3.AddAttribute(33, "valign", "middle");
                        // Largest plain length and largest expanded length in _data, side by side.
                        __builder3.AddContent(34,
                            $"{MaxDefLength()} - {MaxDefExpandedLength()}");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(35, "\n                                ");
                        __builder3.OpenElement(36, "th");
                        __builder3.AddAttribute(37, "class", "card-list-table-cell");
                        __builder3.AddContent(38,
                            PageAnalysis.
                                ExpressionHistogram_MaxExpressionLength);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(39,
                            "\n                            ");
                        __builder3.OpenElement(40, "tr");
                        __builder3.AddAttribute(41, "class", "card-list-table-row");
                        __builder3.AddAttribute(42, "role", "row");
                        __builder3.OpenElement(43, "td");
                        __builder3.AddAttribute(44, "class", "card-list-table-cell");
                        __builder3.AddAttribute(45, "valign", "middle");
                        // Median of each length over _data; for plain lengths 3, 5 and 9 the first
                        // figure is 5.
                        __builder3.AddContent(46,
                            $"{MedianDefLength()} - {MedianDefExpandedLength2()}");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(47, "\n                                ");
                        __builder3.OpenElement(48, "th");
                        __builder3.AddAttribute(49, "class", "card-list-table-cell");
                        __builder3.AddContent(50,
                            PageAnalysis.
                                ExpressionHistogram_MedianExpressionLength);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(51,
                            "\n                            ");
                        __builder3.OpenElement(52, "tr");
                        __builder3.AddAttribute(53, "class", "card-list-table-row");
                        __builder3.OpenElement(54, "th");
                        __builder3.AddAttribute(55, "class", "card-list-table-cell");
                        __builder3.AddAttribute(56, "valign", "middle");
                        __builder3.AddContent(57,
                            PageAnalysis.
                                ExpressionHistogram_SliderTitle);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(58,
                            "\n                                    ");
                        // A MinRange slider from 0.9 to 1.0 in steps of 0.01, so the cutoff can
                        // only drop to the 90th percentile.
                        __builder3.OpenComponent<SfSlider<float>>(59);
                        __builder3.AddComponentParameter(60, "Type",
                            SliderType.MinRange);
                        __builder3.AddComponentParameter(61, "Min",
                            0.9);
                        __builder3.AddComponentParameter(62, "Max", 1.0);
                        __builder3.AddComponentParameter(63, "Step",
                            0.01);
                        __builder3.AddComponentParameter(64, "Width",
                            "100%");
                        __builder3.AddComponentParameter(66, "Value",
                            _quantile);
                        // Writes the new value into _quantile; the recomputation itself happens in
                        // HandleValueChange, which reads the field rather than the event
                        // arguments.
                        __builder3.AddComponentParameter(67, "ValueChanged",
                            EventCallback.Factory.Create<float>(this, EventCallback.Factory.CreateInferred<float>(this, (__value) => _quantile = __value, _quantile)));
                        __builder3.AddComponentParameter(68, "ValueExpression",
                            (System.Linq.Expressions.Expression<Func<float>>) (() => _quantile));
                        __builder3.AddAttribute(69, "ChildContent",
                            (RenderFragment) ((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SliderTicks>(70
                                   );
                                __builder4.AddComponentParameter(71,
                                    "Placement", Syncfusion.Blazor.Inputs.Placement.Both);
                                __builder4.AddComponentParameter(72,
                                    "LargeStep", 0.02); 
                                __builder4.AddComponentParameter(73,
                                    "SmallStep", 0.01);
                                __builder4.AddComponentParameter(74,
                                    "ShowSmallTicks", true);
                                __builder4.AddComponentParameter(75,
                                    "ShowButtons", true);
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(76,
                                    " \n                                    ");
                                __builder4.OpenComponent<SliderEvents<float>>(77
                                   );
                                // Both the settled change and the tooltip change run the same
                                // handler, so the histogram follows the handle while it is being
                                // dragged.
                                __builder4.AddComponentParameter(78,
                                    "ValueChange", EventCallback.Factory.Create<SliderChangeEventArgs<float>>(this, HandleValueChange));
                                __builder4.AddComponentParameter(79,
                                    "OnTooltipChange", EventCallback.Factory.Create<SliderChangeEventArgs<float>>(this, HandleValueChange));
                                // Once the slider exists, RepositionSlider asks it to recalculate
                                // its layout after a delay.
                                __builder4.AddComponentParameter(80, "Created",
                                    EventCallback.Factory.Create<object>(this, RepositionSlider));
                                __builder4.CloseComponent();
                            }));
                         // Keeps the slider instance in _slider for the repositioning call.
                         __builder3.AddComponentReferenceCapture(81,

                            (__value) => _slider = (SfSlider<float>) __value);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(82,
                            "\n                            ");
                        __builder3.OpenElement(83, "tr");
                        // The row's class tracks TailHistogram, so it reads as expanded while the
                        // tail card is shown and collapsed otherwise.
                        __builder3.AddAttribute(84, "class",
                            "card-list-table-row " + (TailHistogram()
                                ? "accordion"
                                : "accordion collapsed"));
                        // Clicking the row resets the quantile to 1, which puts every expression
                        // back into _data and hides the tail card; the default click action is
                        // suppressed.
                        __builder3.AddAttribute<MouseEventArgs>(85, "onclick",
                            EventCallback.Factory.Create<MouseEventArgs>(this,
                                RestoreQuantile));
                        __builder3.AddEventPreventDefaultAttribute(86, "onclick",
                            true);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(87,
                            "\n");
                        __builder3.OpenComponent<SfChart>(88
                           );
                        __builder3.AddComponentParameter(89, "Height",
                            "px");
                        __builder3.AddComponentParameter(90, "ID",
                            "histogram-chart");
                        __builder3.AddComponentParameter(91, "Theme",
                            "Bootstrap5");
                        __builder3.AddComponentParameter(92, "Palettes",
                            ViewGlobals.ChartPallete);
                        __builder3.AddAttribute(93, "ChildContent",
                            (RenderFragment) ((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartArea>(94
                                   );
                                __builder4.AddAttribute(95, "ChildContent",
                                    (RenderFragment) ((__builder5) => {
                                        __builder5.OpenComponent<Syncfusion.Blazor.Charts.ChartAreaBorder>(96
                                           );
                                        __builder5.AddComponentParameter(97,
                                            "Width", 0.0);
                                        __builder5.CloseComponent();
                                    }));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(98,
                                    "\n                ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartEvents>(99
                                   );
                                __builder4.AddComponentParameter(100,
                                    "OnTextRender",
                                    (Action<TextRenderEventArgs>) OnTextRender);
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(101,
                                    "\n                ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartPrimaryXAxis>(102
                                   );
                                __builder4.AddComponentParameter(103, "Name",
                                    "x-axis");
                                // The axis title is filled from the bin width and the interval,
                                // both derived from _data, so it changes whenever the slider trims
                                // the data.
                                __builder4.AddComponentParameter(104, "Title",
                                    Formatter.FormatString(
                                        PageAnalysis.
                                            ExpressionHistogram_XAxisTitle,
                                        Frequency(), GetInterval()));
                                __builder4.AddComponentParameter(105,
                                     "ValueType", Syncfusion.Blazor.Charts.ValueType.Double);
                                __builder4.AddComponentParameter(106,
                                    "MajorGridLines", true);
                                __builder4.AddAttribute(107, "ChildContent",
                                    (RenderFragment) ((__builder5) => {
                                        __builder5.OpenComponent<Syncfusion.Blazor.Charts.ChartAxisMajorGridLines>(108
                                           );
                                        __builder5.AddComponentParameter(109,
                                            "Width", 0.0);
                                        __builder5.CloseComponent();
                                    }));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(110,
                                    "\n                ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartPrimaryYAxis>(111
                                   );
                                // The count axis starts at 0, so bars are not drawn against a
                                // shifted baseline.
                                __builder4.AddComponentParameter(112, "Minimum",
                                    (object) 0);
                                __builder4.AddComponentParameter(113, "Title",
                                    PageAnalysis.
                                        ExpressionHistogram_YAxisTitle);
                                __builder4.AddAttribute(114, "ChildContent",
                                    (RenderFragment) ((__builder5) => {
                                        __builder5.OpenComponent<Syncfusion.Blazor.Charts.ChartAxisMajorGridLines>(115
                                           );
                                        __builder5.AddComponentParameter(116,
                                            "Width", 0.0);
                                        __builder5.CloseComponent();
                                    }));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(117,
                                    "\n                ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartSeriesCollection>(118);
                                __builder4.AddAttribute(119, "ChildContent",
                                    (RenderFragment) ((__builder5) => {
                                        __builder5.OpenComponent<Syncfusion.Blazor.Charts.ChartSeries>(120
                                           );
                                        __builder5.AddComponentParameter(121,
                                            "DataSource", _data);
                                        __builder5.AddComponentParameter(122,
                                            "Name",
                                            PageAnalysis.
                                                ExpressionHistogram_ExpressionDefinition);
                                        // The first series bins the plain length of each item in
                                        // _data.
                                        __builder5.AddComponentParameter(123,
                                            "YName", 
                                            "DefLength");
                                        __builder5.AddComponentParameter(124,
                                            "Type",
                                            Syncfusion.Blazor.Charts.ChartSeriesType
                                                .Histogram);
                                        __builder5.AddComponentParameter(125,
                                            "ColumnWidth", 0.99);
                                        // Both series use the same bin width from Frequency, so
                                        // their bars fall on the same bins and can be compared.
                                        __builder5.AddComponentParameter(126,
                                            "BinInterval", (double) Frequency());
                                        __builder5.AddAttribute(127,
                                            "ChildContent",
                                            (RenderFragment) ((__builder6) => {
                                                __builder6.OpenComponent<Syncfusion.Blazor.Charts.ChartMarker>(128
                                                   );
                                                __builder6.AddComponentParameter(129,
                                                    "Visible", false);
                                                __builder6.AddAttribute(130,
                                                    "ChildContent",
                                                    (RenderFragment) ((
                                                        __builder7) => {
                                                        __builder7.OpenComponent<Syncfusion.Blazor.Charts.ChartDataLabel>(131
                                                           );
                                                        __builder7.AddComponentParameter(132,
                                                            "Visible", true);
                                                        __builder7.AddComponentParameter(133,
                                                            "Position",
                                                             Syncfusion.Blazor.Charts.LabelPosition.Outer);
                                                        __builder7.AddAttribute(134,
                                                            "ChildContent",
                                                            (RenderFragment) ((
                                                                __builder8) => {
                                                                __builder8.OpenComponent<Syncfusion.Blazor.Charts.ChartDataLabelFont>(135
                                                                    );
                                                                __builder8.AddComponentParameter(136,
                                                                    "Size",
                                                                    "12px");
                                                                __builder8.AddComponentParameter(137,
                                                                    "Color",
                                                                    "#ffffff");
                                                                __builder8.CloseComponent();
                                                            }));
                                                        __builder7.CloseComponent();
                                                    }));
                                                __builder6.CloseComponent();
                                            }));
                                        __builder5.CloseComponent();
                                        __builder5.AddMarkupContent(138,
                                                "\n                            ");
                                        __builder5.OpenComponent<Syncfusion
                                            .Blazor.Charts.ChartSeries>(139
                                           );
                                        __builder5.AddComponentParameter(140,
                                           "DataSource", _data);
                                        __builder5.AddComponentParameter(141,
                                            "Name",
                                            PageAnalysis
                                                 .ExpressionHistogram_ExpandedExpressionDefinition);
                                        // The second series bins the larger of the two lengths, so
                                        // any item whose expanded form is longer moves to the
                                        // right relative to the first series.
                                        __builder5.AddComponentParameter(142,
                                            "YName", "MaxLength");
                                        __builder5.AddComponentParameter(143,
                                            "Type",
                                            Syncfusion.Blazor.Charts.ChartSeriesType
                                                .Histogram);
                                        // Must stay equal to the first series' bin width to keep
                                        // the bins aligned.
                                        __builder5.AddComponentParameter(144,
                                            "BinInterval", (double) Frequency());
                                        __builder5.AddComponentParameter(145,
                                            "ColumnWidth", 0.99);
                                        __builder5.AddAttribute(146,
                                            "ChildContent",
                                            (RenderFragment) ((__builder6) => {
                                                __builder6.OpenComponent<Syncfusion.Blazor.Charts.ChartMarker>(147
                                                   );
                                                __builder6.AddComponentParameter(148,
                                                    "Visible", false);
                                                __builder6.AddAttribute(149,
                                                    "ChildContent",
                                                    (RenderFragment) ((
                                                        __builder7) => {
                                                        __builder7.OpenComponent<Syncfusion.Blazor.Charts.ChartDataLabel>(150
                                                           );
                                                        __builder7.AddComponentParameter(151,
                                                            "Visible", true);
                                                        __builder7.AddComponentParameter(152,
                                                            "Position",
                                                            Syncfusion.Blazor.Charts.LabelPosition.Outer);
                                                        __builder7.AddAttribute(153,
                                                            "ChildContent",
                                                            (RenderFragment) ((
                                                                __builder8) => {
                                                                __builder8.OpenComponent<Syncfusion.Blazor.Charts.ChartDataLabelFont>(154
                                                                    );
                                                                __builder8.AddComponentParameter(155,
                                                                    "Size",
                                                                    "12px");
                                                               __builder8.AddComponentParameter(156,
                                                                    "Color",
                                                                    "#ffffff");
                                                                __builder8.CloseComponent();
                                                            }));
                                                        __builder7.CloseComponent();
                                                    }));
                                                __builder6.CloseComponent();
                                            }));
                                        __builder5.CloseComponent();
                                    }));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(157,
                                    "\n                ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Charts.ChartTooltipSettings>(158);
                                // A shared tooltip shows both series' values for the bin under the
                                // pointer.
                                __builder4.AddComponentParameter(159, "Shared",
                                    true);
                                __builder4.CloseComponent();
                            }));
                        // Keeps the chart instance in _chart.
                        __builder3.AddComponentReferenceCapture(160,

                            (__value) => _chart = (SfChart) __value);
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }));
                __builder2.CloseComponent();
            }));
        __builder.CloseComponent();
        __builder.CloseElement();
        // The tail card is only built while the quantile is below 1, so _tailData left over from
        // an earlier setting is never shown after a reset.
        if (TailHistogram()) {
            __builder.OpenElement(161, "div");
            __builder.AddAttribute(162, "class", "row gy-1 mt-1");
            __builder.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(163);
            __builder.AddAttribute(164, "ChildContent",
                (RenderFragment) ((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardHeader>(165
                       );
                    // The header shows the number of distinct grouped rows above the cutoff
                    // followed by the cutoff value.
                    __builder2.AddComponentParameter(166, "Title",
                        MaxInfo());
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(167,
                        "\n                ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(168
                       );
                    __builder2.AddAttribute(169, "ChildContent",
                        (RenderFragment) ((__builder3) => {
                            __builder3.OpenElement(170, "div");
                            __builder3.AddAttribute(171, "class", "content");
                            // The outer box is fixed at 200px and hides overflow, while the inner
                            // one scrolls, so a long tail list scrolls inside the card without
                            // stretching the page.
                            __builder3.AddAttribute(172, "style",
                                "height: 200px; overflow: hidden;");
                            __builder3.OpenElement(173, "div");
                            __builder3.AddAttribute(174, "class",
                                "table-responsive");
                            __builder3.AddAttribute(175, "style",
                                "height: 100%; overflow-y: auto;");
                            // Static header cells in the same order as the three cells written for
                            // each row below.
                            __builder3.AddMarkupContent(176,
                                "<table class=\"card-list-table\" role=\"table\">\r\n                                        <thead>\r\n                                        <th class=\"card-list-table-cell\">LENGTH</th>\r\n                                        <th class=\"card-list-table-cell\">LENGTH expanded</th>\r\n                                       <th class=\"card-list-table-cell\">COUNT</th>\r\n                                        </thead>");
                            __builder3.OpenElement(177, "tbody");
                            // One row per distinct pair of lengths above the cutoff, longest plain
                            // length first, with Count telling how many expressions share that
                            // pair.
                            foreach (var item in _tailData) {
                                __builder3.OpenElement(178, "tr");
                                __builder3.OpenElement(179, "td");
                                __builder3.AddContent(180,
                                    $"{item.DefLength}");
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(181,
                                    "\n                                                    ");
                                __builder3.OpenElement(182, "td");
                                __builder3.AddContent(183,
                                    $"{item.DefExpandedLength}");
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(184,
                                    "\n                                                    ");
                                __builder3.OpenElement(185, "td");
                                __builder3.AddContent(186,
                                    $"{item.Count}");
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                            }
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                        }));
                    __builder2.CloseComponent();
                    }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }

    /// <summary>
    /// Count of grouped tail rows, not of expressions; three expressions with the same lengths add
    /// one here.
    /// </summary>
    private string MaxInfo() {
        return
            $"{_tailData.Count()} {_percentile}";
    }

    /// <summary>
    /// Largest of the per-item larger lengths over _data; with MinLength it gives the full span of
    /// both length kinds.
    /// </summary>
    private int MaxLength() {
        return _data.Max(x => x.MaxLength);
    }

    /// <summary>
    /// Smallest of the per-item smaller lengths over _data, the lower end of that span.
    /// </summary>
    private int MinLength() {
        return _data.Min(x => x.MinLength);
    }

    private double MaxDefLength() {
        return _data.Max(x => x.DefLength);
    }

    private double MinDefLength() {
        return _data.Min(x => x.DefLength);
    }

    /// <summary>
    /// Median of the plain lengths over _data.
    /// </summary>
    private double MedianDefLength() {
        return _data.Select(x => x.DefLength).Median();
    }

    private double MaxDefExpandedLength() {
        return _data.Max(x => x.DefExpandedLength);
    }

    private double MedianDefExpandedLength() {
        return _data.Max(x => x.DefExpandedLength);
    }

    /// <summary>
    /// Median of the expanded lengths over _data, shown next to the plain median in the summary.
    /// </summary>
    private double MedianDefExpandedLength2() {
        return _data.Select(x => x.DefExpandedLength).Median();
    }
    /// <summary>
    /// True for any slider position below 1; it drives the tail card and the accordion row's class.
    /// </summary>
    private bool TailHistogram()
    {
        return _quantile < 1;
    }
    /// <summary>
    /// The width covered by both length kinds, floored at 10 so that GetInterval never goes below
    /// 1; a span from 4 to 850 gives 846, and a span from 4 to 8 gives 10.
    /// </summary>
    private double GetChartMaxWidth() {
        return Math.Max(MaxLength() - MinLength(), 10);
    }
    /// <summary>
    /// Maps the span to a step size: up to 1000 it is a tenth of the span with integer division,
    /// above that a fixed step per band. It is always at least 1, because the smallest span, 10,
    /// gives 10 / 10 = 1.
    /// </summary>
    private int GetInterval()
    {
        int aggregateSize;
        switch (GetChartMaxWidth()) {
            // The cast binds to the width before the division, so it is integer division; a width
            // of 846 gives 84 and a width of 10 gives 1.
            case <= 1000:
                aggregateSize = (int)GetChartMaxWidth() / 10;
                break;

            case <= 5000:
                aggregateSize = 100;
                break;

            case <= 10000:
                aggregateSize = 200;
                break;

            default:
                aggregateSize = 300;
                break;
        }
        return aggregateSize;
    }
    /// <summary>
    /// Because the lengths are whole numbers, the ceiling leaves the product unchanged, so this
    /// works out to the largest expanded length in _data integer-divided by the interval. For a
    /// largest expanded length of 850 and an interval of 84, that is 71400 / 84 = 850, then 850 /
    /// 84 = 10. GetInterval being at least 1 keeps the divisions defined.
    /// </summary>
    private int Frequency() {
        return (int)(Math.Ceiling(MaxDefExpandedLength() * GetInterval())
                     / GetInterval()) / GetInterval();
    }

    /// <summary>
    /// Waits a second before asking the slider to reposition. It relies on the reference capture
    /// having assigned _slider by the time the Created event fires.
    /// </summary>
    private async Task RepositionSlider() {
        await Task.Delay(1000);
        await _slider!.RepositionAsync();
    }

    /// <summary>
    /// Loads once per component instance; _data starts as the full set, so the first render shows
    /// all expressions with no trimming.
    /// </summary>
    protected override async Task OnInitializedAsync() {
        var queryResults = await AnalysisService
            .GetViewAsync<ExpressionViewModel>(CollectorId);
        // Reduces each view model to its two lengths; the projection stays deferred and is
        // enumerated again by every later query over it.
        _originalData = queryResults.Select(x =>
            new ExpressionLength(x.DefLength, x.DefExpandedLength));
        // An identity projection, so _data is a separate query over the same source and can later
        // be swapped for a filtered one without touching _originalData.
        _data = _originalData.Select(x => x);
        // Set last so the first render with data never calls Max/Median before _data is assigned;
        // with no expressions the statistics can't be taken, so the component stays unloaded.
        _initialized = _originalData.Any();
    }

    /// <summary>
    /// Resets the quantile and reruns the split so that _data matches it at once; the slider picks
    /// up the new value from its bound Value on the next render.
    /// </summary>
    private void RestoreQuantile() {
        _quantile = 1;
        ChangeValue();
    }

    /// <summary>
    /// The event arguments are ignored; the value is read from _quantile.
    /// </summary>
    private void HandleValueChange(SliderChangeEventArgs<float> _) {
        ChangeValue();
    }
    /// <summary>
    /// Splits _originalData around a percentile cutoff while the quantile is below 1, or restores
    /// the full set when it is not. Both branches read from _originalData, never from the current
    /// _data, so moving the slider back and forth does not trim the data repeatedly.
    /// </summary>
    private void ChangeValue() {
        if (_quantile < 1) {
            // Scales the quantile to a whole percent by truncation, takes that percentile of every
            // item's larger length, and truncates the result to an int, so the cutoff is a whole
            // number.
            _percentile = (int)Statistics.Percentile(_originalData.Select(x => (double)x.MaxLength), (int)((_quantile) * 100));
            // Tail rows are grouped by the value hash of their two lengths, rebuilt with Count set
            // to the group size, and sorted longest plain length first for the table.
            _tailData = _originalData.Where(IsAboveQuantile)
                .GroupBy(e => e.GetHashCode())
                .Select(g => new ExpressionLength(g.First().DefLength, g.First().DefExpandedLength)
                    { Count = g.Count() })
                .OrderByDescending(x => x.DefLength);
            // This filter and the tail filter use > and <= against the same cutoff, so each
            // expression lands on exactly one side.
            _data = _originalData.Where(IsUnderQuantile);
            return;
        }

        // Quantile 1 means no trimming: _data goes back to the full set, and the stale _tailData
        // is hidden because TailHistogram is false.
        _data = _originalData.Select(x => x);
    }

    /// <summary>
    /// Runs for each data label before it is drawn; setting the text to empty hides that label.
    /// </summary>
    async private void OnTextRender(TextRenderEventArgs args)
    {
        // Labels are hidden for empty bins and for points whose first region is taller than 4.
        if (args.Point.YValue == 0 || args.Point.Regions.FirstOrDefault().Height > 4)
        {
            args.Text = string.Empty;
        }
    }

    /// <summary>
    /// Strictly above the cutoff, the complement of IsUnderQuantile.
    /// </summary>
    private bool IsAboveQuantile(ExpressionLength expression) {
        return expression.MaxLength > _percentile;
    }

    /// <summary>
    /// At or under the cutoff, so items equal to the percentile stay in the chart.
    /// </summary>
    private bool IsUnderQuantile(ExpressionLength expression) {
        return expression.MaxLength <= _percentile;
    }
}
