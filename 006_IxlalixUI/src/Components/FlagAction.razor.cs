/*
 * Code-behind for a Blazor component that shows one analysis flag. It displays the flag's detail
 * properties, with certain property names highlighted according to the flag type, and opens
 * dialogs to apply a recommendation, undo a patch or view item details. Each parameter update
 * reloads the flag detail and collector info from the analysis service. Dialog closes and message
 * updates are passed to the parent through OnChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Pages.Analyze;
using static Ixlalix.Shared.Helpers.Formatter;

namespace Ixlalix.UI.Components;

public partial class FlagAction : ComponentBase
{
    /// <summary>
    /// Property names to highlight, chosen by flag type in GetPropertiesToHilite and recomputed on
    /// every parameter update.
    /// </summary>
    private string[] _propertiesToHilite;
    private bool _initalized = false;
    private string _message = string.Empty;
    private bool _showFlagApplyMulti = false;
    private bool _showFilter = false;

    /// <summary>
    /// Id arrays whose detail view is open. OnCloseItemDetail removes them again by reference,
    /// since arrays use reference equality.
    /// </summary>
    private List<MetaIdViewModel[]> _selectedMetaList = new();

    /// <summary>
    /// Groups of flag properties from GetFlagDetail. The value stays null until the first parameter
    /// load finishes.
    /// </summary>
    private List<List<MetaPropertyViewModel>>? _flagProperties = null;

    private CollectorViewModel? _collectorInfo;

    private FlagApplyRecommendationMulti? _flagApplyRecommendation;

    private UndoPatchDialog? _undoPatchDialog;
    [Inject] private Ixlalix.UI.Service.IAnalysisService Analysis_Service { get; set; }
    [Inject] private SessionState SessionState_Service { get; set; }
    [Inject] private Ixlalix.UI.Service.IFlagApplyService FlagApply_Service { get; set; }
    [Inject] private IIxlalixConfigurationService Configuration_Service { get; set; }
    [Inject] private Ixlalix.UI.Service.IFeatureService _FeatureService { get; set; }

    private ViewItemDetail? _viewDetail;

    [Parameter] public string? CollectorId { get; set; }
    [Parameter] public AnalysisFlagViewModel? Flag { get; set; }
    [CascadingParameter(Name = nameof(OfflineAnalysis))] public bool OfflineAnalysis { get; set; }

    /// <summary>
    /// Returns true only when the flag type is implemented for the collector version, auto-fix is
    /// allowed (treated as unpublished when collector info is not loaded yet) and the analysis is
    /// online.
    /// </summary>
    private bool CanApplyRecommendation()
    {
        if (FlagApply_Service.IsImplemented(Flag!.Type, _collectorInfo?.CollectorVersion))
        {
            if (_FeatureService.CanUseAutoFix(_collectorInfo?.AppIsPublished ?? false))
            {
                return !OfflineAnalysis;
            }
        }

        return false;
    }

    protected override async Task OnInitializedAsync()
    {
        _propertiesToHilite = GetPropertiesToHilite(Flag!);

        _initalized = true;
    }

    protected override async Task OnParametersSetAsync()
    {
        // Blazor runs OnInitializedAsync before the first OnParametersSetAsync, and that method
        // finishes without awaiting, so the flag is already set on the first pass.
        if (!_initalized) return;

        _flagProperties = await Analysis_Service.GetFlagDetail(CollectorId!, Flag!.Id);
        // Sheet links and CanApplyRecommendation read this collector info, so they use null until
        // this call returns.
        _collectorInfo = await Analysis_Service.GetCollector(CollectorId!);
        _propertiesToHilite = GetPropertiesToHilite(Flag!);
    }

    private async Task OnChange()
    {
        if(OnChanged.HasDelegate) await OnChanged.InvokeAsync();
    }

    private MarkupString GetPropertyValue(MetaPropertyViewModel property)
    {
        // Only the value is HTML-encoded. The anchor and pre/code tags stay raw markup. For
        // example, SheetId "abc", IsCode true and online give <a
        // href=...><pre><code>encoded</code></pre></a>.
        return (MarkupString) ((property.SheetId?.Length > 0 && !OfflineAnalysis ? "<a href=\"" + ViewUtil.GetSheetUrl(_collectorInfo, property.SheetId) + "\" target=\"_blank\">"
            : string.Empty)

            + (property.IsCode ? "<pre><code>" : string.Empty)
            + System.Web.HttpUtility.HtmlEncode(property.Value)
            + (property.IsCode ? "</code></pre>" : string.Empty)

            + (property.SheetId?.Length > 0 && !OfflineAnalysis ? "</a>" : string.Empty));
    }

    private string[] GetPropertiesToHilite(AnalysisFlagViewModel flag)
    {
        // Parses Flag.TypeKey as an enum name. A failed parse or an unlisted type gives an empty
        // array, so nothing is highlighted.
        bool ok = Enum.TryParse(typeof(AnalysisFlagType), Flag!.TypeKey, out var result);

        if (ok && result is AnalysisFlagType type)
        {
            switch (type)
            {
                case AnalysisFlagType.ExpressionContainsSet:
                    return new[] { "Value" };
                case AnalysisFlagType.HardCoded:
                    return new[] { "Value" };
                case AnalysisFlagType.ExpressionMissingIndentation:
                    return new[] { "Value" };
                case AnalysisFlagType.MeasureWithIndentation:
                    return new[] { "MetaDescription", "Value" };
                case AnalysisFlagType.DimensionWithIndentation:
                    return new[] { "MetaDescription" };
                case AnalysisFlagType.MeasureUsesRange:
                    return new[] { "Value" };
                case AnalysisFlagType.ObjectExpressionWithIndentation:
                    return new[] { "MetaDescription", "Value" };
                case AnalysisFlagType.ExpressionWithIndentation:
                    return new[] { "MetaDescription" };
                case AnalysisFlagType.ObjectExpressionUsesRange:
                    return new[] { "Value" };
                default:
                    return new string[0];
            }
        }

        return new string[0];
    }

    public void ShowItemDetail(MetaIdViewModel[] metadIds)
    {
        _selectedMetaList.Add(metadIds);
        // _viewDetail is null until the component reference is bound, and in that case only the
        // list grows.
        _viewDetail?.Show();
    }

    private async void LoadRecommendations(MetaIdViewModel metaId)
    {
        // Takes the flag's cohort and expands it once, then expands again only the items of type
        // "Qlik.MasterObject". Union drops duplicates, and the result is stored as the
        // "ApplyFlagRecommendation" session filter.
        var idsCohort = await Analysis_Service.GetFlagCohort(CollectorId, Flag!.Id);
        var cycle = await Analysis_Service.ExpandSelect(CollectorId, idsCohort, false);
        var charts = await Analysis_Service.ExpandSelect(CollectorId, cycle.Where(x => x.Type == "Qlik.MasterObject").Select(x => x.Id), false);
        var all = cycle.Union(charts);
        SessionState_Service.SetFilter("ApplyFlagRecommendation",
            "ApplyFlagRecommendation" + Flag.Label,
            Flag.Description,
            all);
        _showFilter = true;
        StateHasChanged();
    }

    private async Task CloseFilter()
    {
        SessionState_Service.SetFilter("ApplyFlagRecommendation");
        _showFilter = false;
        StateHasChanged();
    }

    public async Task OnCloseFlagApply()
    {
        _showFlagApplyMulti = false;
        StateHasChanged();
        await OnChange();
    }

    public void OnCloseItemDetail(MetaIdViewModel[] metadIds)
    {
        _selectedMetaList.Remove(metadIds);
    }

    private string? GetFlagStringResource(string key)
    {
        // Example: key "HardCoded" looks up "HardCodedFlag".
        var resourceKey = $"{key}Flag";
        var value = MetaPropertyResources.ResourceManager.GetString(resourceKey);

        // A lookup that returns the key itself counts as missing, the same as null.
        if (value == resourceKey) return null;

        return value;
    }

    private async Task ShowFlagApply()
    {
        // Stops a second open while the awaited Show is still pending. Afterwards it clears the
        // flag, rerenders and tells the parent.
        if (_showFlagApplyMulti) return;

        _showFlagApplyMulti = true;
        _message = string.Empty;
        await _flagApplyRecommendation!.Show();
        _showFlagApplyMulti = false;
        StateHasChanged();

        await OnChange();
    }

    private async Task ShowUndoPatchFlag()
    {
        await _undoPatchDialog!.Show();
    }

    [Parameter] public EventCallback OnChanged { get; set; }

    private async Task UpdateMessage(string message)
    {
        // An empty message keeps the earlier text, but the component still rerenders and notifies
        // the parent.
        if (!String.IsNullOrEmpty(message))
        {
            _message = message;
        }

        StateHasChanged();

        await OnChange();
    }
}
