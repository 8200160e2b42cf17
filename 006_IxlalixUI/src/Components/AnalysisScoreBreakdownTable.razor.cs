/*
 * Blazor code-behind that builds the list of score breakdown components for the markup. When no
 * score is passed in, it builds one from the cascaded collector's KPI view and the project
 * configuration.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Components;

public partial class AnalysisScoreBreakdownTable : ComponentBase
{
    [Parameter]
    public AnalysisScore? Score { get; set; }

    [CascadingParameter]
    public CollectorViewModel Collector { get; set; } = null!;

    [Inject]
    public IIxlalixConfigurationService IxlalixConfigurationService { get; set; } = null!;

    private List<AnalysisScore.ScoreComponent>? _scoreComponents;

    protected override void OnParametersSet()
    {
        if (Score == null)
        {
            // The built score is stored in the parameter itself, so it is reused until the parent
            // sets Score again.
            Score = new AnalysisScore(Collector.KpiView, IxlalixConfigurationService.GetProjectConfiguration());
        }
        _scoreComponents = Score.GetScoreBreakdownComponents();
    }
}
