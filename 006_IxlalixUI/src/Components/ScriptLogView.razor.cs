/*
 * Loads the script log view for the cascaded collector once, when the component initializes, then
 * builds the markup by hand. Until that fetch finishes, only a loading component is shown. After
 * it finishes, an error takes precedence over content. One specific error value gets an
 * explanation that varies by Qlik platform, a second gets fixed markup, and any other error shows
 * its own text. Without an error, the content is passed to ScriptLogAnalyzer, and fixed markup is
 * the fallback when there is none.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.UI.Service;
using Ixlalix.UI.Resources.Components;

namespace Ixlalix.UI.Components;

public partial class ScriptLogView : ComponentBase
{
    [Inject]
    private IAnalysisService AnalysisService { get; set; } = default!;

    [CascadingParameter]
    public CollectorViewModel Collector { get; set; } = default!;

    /// <summary>
    /// Set only after the fetch completes, so renders that run while OnInitializedAsync is awaiting
    /// take the loading branch.
    /// </summary>
    private bool kpiLoaded = false;
    private ScriptLogViewModel? _scriptLogView;

    protected override async Task OnInitializedAsync()
    {
        // Only the first returned view is used; an empty result becomes a new empty view model, so
        // the null check below only matters before loading ends.
        var scriptLogViews = await AnalysisService.GetViewAsync<ScriptLogViewModel>(Collector.Id, false, kpiScope: KpiScope.CollectionOnly);
        _scriptLogView = scriptLogViews.FirstOrDefault() ?? new ScriptLogViewModel();
        kpiLoaded = true;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!kpiLoaded || _scriptLogView == null)
        {
            // Each builder call keeps its own literal sequence number, which Blazor's render
            // diffing relies on to match frames between renders.
            builder.OpenComponent<LoadingMessage>(0);
            builder.CloseComponent();
            return;
        }

        if (_scriptLogView.HasError)
        {
            // This error value gets an explanatory block: a general message, then one line for
            // Cloud, ClientManaged or Desktop (other platforms get none), then a pointer to the
            // manual viewer.
            if (_scriptLogView.Error == StringTable.bhg(-874743678))
            {
                builder.OpenElement(1, StringTable.bhg(-874726976));
                builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874766519));
                builder.OpenElement(3, StringTable.bhg(-874727064));
                builder.AddContent(4, ScriptLogAnalysisViewResources.Text_NoReloadLog);
                builder.CloseElement();
                if (Collector.QlikPlatform == QlikPlatform.Cloud)
                {
                    builder.OpenElement(5, StringTable.bhg(-874727064));
                    builder.AddContent(6, ScriptLogAnalysisViewResources.Text_OnlyTenantReloads);
                    builder.CloseElement();
                }
                else if (Collector.QlikPlatform == QlikPlatform.ClientManaged)
                {
                    builder.OpenElement(7, StringTable.bhg(-874727064));
                    builder.AddContent(8, ScriptLogAnalysisViewResources.Text_OnlyQmcTaskReloads);
                    builder.CloseElement();
                }
                else if (Collector.QlikPlatform == QlikPlatform.Desktop)
                {
                    builder.OpenElement(9, StringTable.bhg(-874727064));
                    builder.AddContent(10, ScriptLogAnalysisViewResources.Text_NoDesktopReloads);
                    builder.CloseElement();
                }
                builder.OpenElement(11, StringTable.bhg(-874727064));
                builder.AddContent(12, ScriptLogAnalysisViewResources.Text_UseManualReloadLogViewer);
                builder.CloseElement();
                // Closes the outer container opened with sequence 1; each inner element was
                // already closed after its text.
                builder.CloseElement();
                return;
            }

            // A second known error value renders fixed markup instead of the error text.
            if (_scriptLogView.Error == StringTable.bhg(-874743711))
            {
                builder.AddMarkupContent(13, StringTable.bhg(-874743727));
                return;
            }

            // Any other error shows its raw text in the same kind of container and attribute as
            // the first error branch.
            builder.OpenElement(14, StringTable.bhg(-874726976));
            builder.AddAttribute(15, StringTable.bhg(-874726982), StringTable.bhg(-874766519));
            builder.AddContent(16, _scriptLogView.Error);
            builder.CloseElement();
            return;
        }

        if (_scriptLogView.HasContent)
        {
            builder.OpenComponent<ScriptLogAnalyzer>(17);
            // The parameter name passed to ScriptLogAnalyzer comes from the string table rather
            // than a literal.
            builder.AddComponentParameter(18, StringTable.bhg(-874742799), _scriptLogView.Content);
            builder.CloseComponent();
            return;
        }

        // Reached when there is neither an error nor content.
        builder.AddMarkupContent(19, StringTable.bhg(-874742816));
    }
}
