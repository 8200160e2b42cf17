/*
 * Lists every analysis flag with its localized label and description, grouped under category
 * headings. The descriptors come from AnalysisFlag.GetDescriptors when the component is
 * constructed, and OnInitializedAsync only sets the ready flag. A loading message is shown only
 * while that flag is false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Product;
using Syncfusion.Blazor.Buttons;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.Shared.Resources;

namespace Ixlalix.UI.Components.Help;

public class FlagDocHelp : ComponentBase
{
    private bool _isInitialized;

    /// <summary>
    /// The list order decides the grouping, because a heading is emitted only when Category changes
    /// from one descriptor to the next.
    /// </summary>
    private List<AnalysisFlagDescriptor> _analysisFlagDescriptors = AnalysisFlag.GetDescriptors();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (!_isInitialized)
        {
            __builder.OpenComponent<LoadingMessage>(0);
            __builder.CloseComponent();
        }
        else
        {
            // Holds the last category written. Descriptors must arrive grouped by category; for
            // example, categories A, A, B, A produce headings A, B, A.
            string text = string.Empty;
            __builder.OpenElement(1, "div");
            foreach (AnalysisFlagDescriptor _analysisFlagDescriptor in _analysisFlagDescriptors)
            {
                if (_analysisFlagDescriptor.Category != text)
                {
                    text = _analysisFlagDescriptor.Category;
                    __builder.OpenElement(2, "div");
                    // The heading uses the PageAnalysis resource key "Category" plus the category
                    // name. A missing key gives null from GetString, which renders as no text.
                    __builder.AddContent(3, PageAnalysis.ResourceManager.GetString("Category" + _analysisFlagDescriptor.Category));
                    __builder.CloseElement();
                }
                __builder.OpenElement(4, "div");
                // The label and description use the Flagdoc keys Type + "_Label" and Type +
                // "_Description". The sequence numbers repeat on each loop pass, as Blazor expects
                // inside a loop.
                __builder.AddContent(5, Flagdoc.ResourceManager.GetString(_analysisFlagDescriptor.Type + "_Label"));
                __builder.CloseElement();
                __builder.AddMarkupContent(6, "\r\n                ");
                __builder.OpenElement(7, "div");
                __builder.AddContent(8, Flagdoc.ResourceManager.GetString(_analysisFlagDescriptor.Type + "_Description"));
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }

    protected override async Task OnInitializedAsync()
    {
        _isInitialized = true;
    }
}
