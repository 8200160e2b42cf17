/*
 * Shows the steps recorded for one analysis, either its collector steps or its analyzer steps, as
 * chosen by Process. On initialization the component fetches the analysis view model once through
 * the injected service. While that fetch is pending, it renders a loading message. Once the model
 * is loaded, it renders a header table and then one row per step, showing the step name, the
 * duration in seconds and the formatted item count.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.Helpers;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

/// <summary>
/// Component that displays all steps that were run during analysis collection.
/// </summary>
public class CollectorStepsTable : ComponentBase
{
    /// <summary>
    /// These values are matched against Process in Steps. The header also prints Process followed
    /// by " Steps", so a value of Collector gives the header "Collector Steps".
    /// </summary>
    public const string ProcessCollector = "Collector";
    public const string ProcessAnalyzer = "Analyzer";

    /// <summary>
    /// Unique Id of analysis
    /// </summary>
    [Parameter]
    public string? CollectorId {get;set;}

    /// <summary>
    /// Any value other than the two constants makes Steps return an empty list, so nothing is
    /// rendered for it.
    /// </summary>
    [Parameter]
    public string? Process { get; set; } = ProcessCollector;

    /// <summary>
    /// Service to communicate with backend
    /// </summary>
    [Inject] 
    public IAnalysisService? AnalysisService { get; set; }

    private CollectorViewModel? _collectorViewModel;

    private List<CollectorStepViewModel> Steps
    {
        get
        {
            // The result is null while the view model has not loaded, and also when the selected
            // list itself is null.
            List<CollectorStepViewModel>? steps = Process switch
            {
                ProcessCollector => _collectorViewModel?.CollectorSteps,
                ProcessAnalyzer => _collectorViewModel?.AnalyzerSteps,
                _ => new()
            };

            return steps!;
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // This runs only at initialization, and nothing here refetches when CollectorId changes
        // later. Until the call returns, _collectorViewModel stays null, so BuildRenderTree shows
        // LoadingMessage.
        _collectorViewModel = await AnalysisService!.GetCollector(CollectorId!);
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so the renderer can match elements between
    /// renders. Every loop iteration reuses 14 to 22 for its row.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (_collectorViewModel == null)
        {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
        }
        else
        {
            // An empty step list renders nothing at all, not even the header table.
            if (Steps!.Count > 0)
            {
                __builder.OpenElement(1, "div");
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "card");
                __builder.OpenElement(4, "table");
                __builder.OpenElement(5, "tr");
                __builder.OpenElement(6, "td");
                __builder.AddContent(7, Process);
                __builder.AddContent(8, " Steps");
                __builder.CloseElement();
                __builder.AddMarkupContent(9, "<td>&nbsp;</td>");
                __builder.AddMarkupContent(10, "<td style=\"width: 20%;\">Duration, s</td>");
                __builder.AddMarkupContent(11, "<td style=\"width: 20%;\">Rows</td>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(12, "<br>");
                __builder.OpenElement(13, "table");
                foreach (CollectorStepViewModel step in Steps!)
                {
                    __builder.OpenElement(14, "tr");
                    __builder.OpenElement(15, "td");
                    __builder.AddContent(16, step.StepName);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(17, "<td>&nbsp;</td>");
                    __builder.OpenElement(18, "td");
                    // N3 gives three decimals with the current culture's separators, so a duration
                    // of 1.5 seconds becomes "1.500".
                    __builder.AddContent(19, step.Duration.TotalSeconds.ToString("N3"));
                    __builder.CloseElement();
                    __builder.AddMarkupContent(20, "<td>&nbsp;</td>");
                    __builder.OpenElement(21, "td");
                    __builder.AddContent(22, Formatter.ToString(step.TotalItems));
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                // These three calls close the rows table, then the card div, then the outer div.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    }
}
