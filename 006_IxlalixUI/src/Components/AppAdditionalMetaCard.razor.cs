/*
 * Blazor code-behind that loads extra metadata for one app when the component first initializes.
 * It reads the active connection id from application state, using an empty string when any link in
 * that chain is null. It then asks the analysis service for the app's additional metadata and
 * keeps the result in _extra for the markup.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

public partial class AppAdditionalMetaCard
{
    [Parameter]
    public AppIdentifierViewModel App { get; set; } = null!;



    private string _activeConnectionId()
    {
        return ApplicationState?.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;
    }

    private bool _initialized = false;
    private AppAdditionalMeta? _extra;
    [Inject]
    private IIxlalixConfigurationService IxlalixConfigurationService { get; set; } = null!;

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;
    [Inject]
    private IAdminService AdminService { get; set; } = null!;
    [Inject]
    private IAnalysisService AnalysisService { get; set; } = null!;
    [Inject]
    private IApplicationStateService ApplicationState { get; set; } = null!;
    protected override async Task OnInitializedAsync()
    {
        if (!_initialized)
        {
            this._extra = await AnalysisService.GetAppAdditionalMeta(_activeConnectionId(), App.AppId);
        }
        // This line is reached only after the fetch returns, so a fetch that throws leaves the
        // flag false.
        _initialized = true;
    }
}
