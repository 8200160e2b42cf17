/*
 * Loads one visualization and its collector for the cascaded CollectorId and MetaId, then wraps
 * each dimension and each expression in a checkable row that holds a calculated result.
 * DeconstructViz checks the login first, clears old results, then calculates each checked
 * drilldown dimension on its own, then each expression against the checked dimensions. Collector,
 * SelectionEnabled and CurrentChartFilter are shared by both calculate paths and decide the app,
 * bookmark and chart filter sent to AnalysisService.Calculate. The checkbox handlers only set
 * CalculateStarted and start no calculation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components;

public partial class VizDeconstruction
{
    [CascadingParameter]
    public string CollectorId { get; set; }
    [Parameter]
    public EventCallback OnClose { get; set; }
    [Parameter]
    public int MetaId { get; set; }
    [Parameter]
    public string Height { get; set; } = "70%";
    [Parameter]
    public string Width { get; set; } = "60%";
    [Inject]
    private IAnalysisService AnalysisService { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    private bool DialogOn;
    private bool CalculateStarted;
    private QlikLoginValidator QlikLoginValidator;
    private SfDialog SfDialog;
    private VizObjectDeepViewModel CurrentViz;
    private CollectorViewModel Collector;
    private List<DeconstructDimension> DeconstructDimensions;
    private List<DeconstructExpression> DeconstructExpressions;
    private DeconstructChartFilter CurrentChartFilter;
    private int NumChecked;
    private bool SelectionEnabled = true;
    protected override async Task OnInitializedAsync()
    {
        // CurrentViz and Collector must be loaded before the lists are built and before
        // DeconstructViz, which reads Collector.AppId and Collector.Bookmark.
        var viz = await AnalysisService.GetViewSingle<VizObjectDeepViewModel>(CollectorId, MetaId);
        CurrentViz = viz;
        Collector = await AnalysisService.GetCollector(CollectorId);
        DeconstructDimensions = CurrentViz.Dimensions.Select(n => new DeconstructDimension
        {
            Dimension = n
        }).ToList();
        // Expressions flagged IsChartFilter get no row, and the chart filter is taken from
        // ContextSetExpression below.
        DeconstructExpressions = CurrentViz.Expressions.Where(x => !x.IsChartFilter)
            .Select(
                n => new DeconstructExpression
                {
                    Expression = n
                }
            ).ToList();
        CurrentChartFilter = new DeconstructChartFilter()
        {
            ChartFilter = CurrentViz.ContextSetExpression
        };
        DialogOn = true;
        // DeconstructViz is async void, so initialization does not wait for the calculations to
        // finish.
        DeconstructViz();
    }
    public void Show()
    {
        SfDialog?.ShowAsync();
    }
    public void Hide()
    {
        SfDialog?.HideAsync();
    }
    public bool IsOpen => SfDialog.Visible;
    private void Close()
    {
        OnClose.InvokeAsync();
    }
    private async void DeconstructViz()
    {
        try
        {
        // When a login is required the page is reloaded at the login URL and no calculation runs.
        if (await QlikLoginValidator.CheckLoginRequired(false))
        {
            NavigationManager.NavigateTo(QlikLoginValidator.LoginUrl, forceLoad: true);
            return;
        }
        CalculateStarted = false;
        ResetCalculateResults();
        // This counts checked dimensions of every type, while the loop below calculates only
        // checked drilldown ones.
        NumChecked = DeconstructDimensions.Count(x => x.Checked);
        foreach (var dim in DeconstructDimensions)
        {
            if (dim.Checked && dim.Dimension.DimensionType == Ixlalix.Shared.Enums.DimensionType.DRILLDOWN)
            {
                var res = await CalculateDim(dim.Dimension);
                dim.CalculateResult = res;
            }
            // Re-rendering after each row lets results appear one by one instead of all at the
            // end.
            StateHasChanged();
        }
        foreach (var expr in DeconstructExpressions)
        {
            var res = await CalculateExpression(expr.Expression);
            expr.CalculateResult = res;
            StateHasChanged();
        }
        }
        catch (Exception)
        {
            // A failed calculation leaves the remaining results empty.
        }
    }
    private void ResetCalculateResults()
    {
        foreach (var dim in DeconstructDimensions)
        {
            dim.CalculateResult = null;
        }
        foreach (var expr in DeconstructExpressions)
        {
            expr.CalculateResult = null;
        }
    }
    async Task<Ixlalix.Shared.Model.Apps.CalculateResult> CalculateDim(DimensionViewModel dim)
    {
        // A dimension is calculated alone, with no expressions and no chart filter, and the
        // bookmark is sent only while SelectionEnabled is true.
        var calculateRes = await AnalysisService.Calculate(Collector.AppId, [dim.Def], [], SelectionEnabled ? Collector.Bookmark : string.Empty, string.Empty).ConfigureAwait(false);
        return calculateRes.Data;
    }
    async Task<Ixlalix.Shared.Model.Apps.CalculateResult> CalculateExpression(ExpressionViewModel expr)
    {
        var dims = new string[] { };
        // Only value-list expressions not ending in FrequencyMode are split by the checked
        // dimensions, and others get an empty dimension list. For a checked non-drilldown
        // dimension only the text before the first comma is sent, so a Def of "A,B" becomes "A".
        if (expr.PropertyPath.Contains("ValueList") && !expr.PropertyPath.EndsWith("FrequencyMode"))
        {
            dims = DeconstructDimensions.Where(x => x.Checked).Select(x => x.Dimension.DimensionType == Ixlalix.Shared.Enums.DimensionType.DRILLDOWN ? x.Dimension.Def : x.Dimension.Def.Split(',')[0]).ToArray();
        }
        var calculateRes = await AnalysisService.Calculate(Collector.AppId, dims, [expr.Def],
            SelectionEnabled ? Collector.Bookmark : string.Empty, (CurrentChartFilter.HasChartFilter && CurrentChartFilter.Checked) ? CurrentChartFilter.ChartFilter : string.Empty).ConfigureAwait(false);
        return calculateRes.Data;
    }
    private void BookmarkCheckboxChanged()
    {
        // Each change handler only sets CalculateStarted, and results stay as they are until
        // DeconstructViz runs again.
        CalculateStarted = true;
    }
    private void ChartFilterChanged()
    {
        CalculateStarted = true;
    }
    private void DimCheckboxChanged()
    {
        CalculateStarted = true;
    }
    public class DeconstructChartFilter
    {
        /// <summary>
        /// Rows start checked, so the first run uses every dimension and any chart filter.
        /// </summary>
        public bool Checked { get; set; } = true;
        public string ChartFilter { get; set; }
        public bool HasChartFilter => !string.IsNullOrEmpty(ChartFilter);
    }
    public class DeconstructDimension
    {
        public bool Checked { get; set; } = true;
        public DimensionViewModel Dimension { get; set; }
        public Ixlalix.Shared.Model.Apps.CalculateResult CalculateResult { get; set; }
    }
    public class DeconstructExpression
    {
        public ExpressionViewModel Expression { get; set; }
        public Ixlalix.Shared.Model.Apps.CalculateResult CalculateResult { get; set; }
    }
}
