/*
 * Renders a wrapper element holding a Syncfusion SfTab with two tabs, one showing VizView and one
 * showing ExtensionsView, and gives both the same CollectorId. BuildRenderTree writes the wrapper,
 * the tab and two markup strings after it. It delegates the tab's inner content to
 * RenderTabContent, which turns off the animations and delegates the tabs to RenderTabItems. The
 * two tab bodies come from RenderVizContent and RenderExtensionsContent. Each nested method runs
 * only when its RenderFragment is rendered.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

/// <summary>
/// Represents a component that displays related visualization and extension views within a tabbed interface.
/// </summary>
public class TabbedVizView : ComponentBase
{
    /// <summary>
    /// Forwarded unchanged to VizView and ExtensionsView, so a null value reaches both views as
    /// null because nothing here checks it.
    /// </summary>
    [Parameter]
    public string? CollectorId { get; set; }

    [Parameter]
    public bool Offline { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 32 are fixed literals, and no two methods here share one, so
        // Blazor can match frames between renders. Give any new frame an unused constant.
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874728002), StringTable.bhg(-874749710));
        builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
        builder.OpenComponent<SfTab>(3);
        builder.AddComponentParameter(4, StringTable.bhg(-874728474), StringTable.bhg(-874732813));
        builder.AddAttribute(5, StringTable.bhg(-874725807), new RenderFragment(RenderTabContent));
        builder.CloseComponent();
        // These markup strings follow the closed SfTab inside the wrapper, so they render after
        // the tab strip. They use 31 and 32 because numbers up to 30 are taken by the nested
        // methods.
        builder.AddMarkupContent(31, StringTable.bhg(-874714436));
        builder.AddMarkupContent(32, StringTable.bhg(-874749563));
        builder.CloseElement();
    }

    private void RenderTabContent(RenderTreeBuilder builder)
    {
        // Setting both animations to AnimationEffect.None makes switching tabs happen with no
        // transition.
        builder.OpenComponent<TabAnimationSettings>(6);
        builder.AddAttribute(7, StringTable.bhg(-874725807), new RenderFragment(animation =>
        {
            animation.OpenComponent<TabAnimationNext>(8);
            animation.AddComponentParameter(9, StringTable.bhg(-874717007), AnimationEffect.None);
            animation.CloseComponent();
            animation.AddMarkupContent(10, StringTable.bhg(-874729636));
            animation.OpenComponent<TabAnimationPrevious>(11);
            animation.AddComponentParameter(12, StringTable.bhg(-874717007), AnimationEffect.None);
            animation.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(13, StringTable.bhg(-874728531));
        builder.OpenComponent<TabItems>(14);
        builder.AddAttribute(15, StringTable.bhg(-874725807), new RenderFragment(RenderTabItems));
        builder.CloseComponent();
    }

    private void RenderTabItems(RenderTreeBuilder builder)
    {
        // Two TabItem components are built, and each has its own header fragment and body
        // fragment.
        builder.OpenComponent<TabItem>(16);
        builder.AddAttribute(17, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(18);
            header.AddComponentParameter(19, StringTable.bhg(-874727580), PageAnalysis.Label_Viz);
            header.CloseComponent();
        }));
        // RenderVizContent uses 21 and 22, placed between 20 and 23 of this method.
        builder.AddAttribute(20, StringTable.bhg(-874710464), new RenderFragment(RenderVizContent));
        builder.CloseComponent();
        builder.AddMarkupContent(23, StringTable.bhg(-874729636));
        builder.OpenComponent<TabItem>(24);
        builder.AddAttribute(25, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(26);
            header.AddComponentParameter(27, StringTable.bhg(-874727580), PageAnalysis.Label_Extensions);
            header.CloseComponent();
        }));
        // RenderExtensionsContent continues with 29 and 30 after 28.
        builder.AddAttribute(28, StringTable.bhg(-874710464), new RenderFragment(RenderExtensionsContent));
        builder.CloseComponent();
    }

    private void RenderVizContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<VizView>(21);
        // The CollectorId read at render time goes to VizView, the same value ExtensionsView
        // receives.
        builder.AddComponentParameter(22, StringTable.bhg(-874733553), CollectorId);
        builder.CloseComponent();
    }

    private void RenderExtensionsContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ExtensionsView>(29);
        // Both tab bodies share one CollectorId, so changing it re-renders each view with the new
        // value.
        builder.AddComponentParameter(30, StringTable.bhg(-874733553), CollectorId);
        builder.CloseComponent();
    }
}
