using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

public partial class KpiCardList : ComponentBase
{
    [CascadingParameter]
    public string? CollectorId { get; set; }

    [Inject]
    private IAnalysisService AnalysisService { get; set; } = default!;

    /// <summary>
    /// Stays false until the fetch returns a view, so the loading message shows meanwhile.
    /// </summary>
    private bool IsInitialized;
    private KpiViewModel? _kpi;

    protected override async Task OnInitializedAsync()
    {
        // Only the first view is used; if none comes back _kpi stays null and IsInitialized
        // stays false, so the markup never dereferences it.
        _kpi = (await AnalysisService.GetViewAsync<KpiViewModel>(CollectorId, true, KpiScope.All)).FirstOrDefault();
        IsInitialized = _kpi is not null;
    }
}
