/*
 * Renders, without Razor markup, a wrapper element holding a Syncfusion SfTab with two tabs: one
 * shows ScriptsView for the current CollectorId and the other shows ScriptLogView. BuildRenderTree
 * writes the wrapper and passes the tab's inner content to RenderTabContent as a RenderFragment.
 * RenderTabContent turns off the tab animations and hands the tab list to RenderTabItems, which
 * takes the first tab's body from RenderScriptsContent. Each nested method runs only when Blazor
 * renders the fragment it was wrapped in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

/// <summary>
/// Represents a component that displays a tabbed interface for viewing script and log views related to a specific
/// collector instance.
/// </summary>
public class TabbedScriptsView : ComponentBase
{
    /// <summary>
    /// Passed to ScriptsView exactly as received, and nothing here checks it, so a null value
    /// reaches ScriptsView as null.
    /// </summary>
    [Parameter]
    public string? CollectorId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 29 are fixed literals, and no two methods here share one, so
        // Blazor's diff can match frames between renders. Keep each number constant and give any
        // new frame an unused number.
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874728002), StringTable.bhg(-874749514));
        builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
        // Every Open call must be closed in reverse order, so the SfTab is closed before the
        // wrapper element.
        builder.OpenComponent<SfTab>(3);
        builder.AddComponentParameter(4, StringTable.bhg(-874728474), StringTable.bhg(-874732813));
        // The method group becomes a delegate, so RenderTabContent runs whenever SfTab renders
        // this fragment and reads CollectorId at that moment.
        builder.AddAttribute(5, StringTable.bhg(-874725807), new RenderFragment(RenderTabContent));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderTabContent(RenderTreeBuilder builder)
    {
        // The next and previous animations are both set to AnimationEffect.None, so switching tabs
        // has no transition effect.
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
        // Two TabItem components are emitted, and each takes one fragment for its header and a
        // separate fragment for its body.
        builder.OpenComponent<TabItem>(16);
        builder.AddAttribute(17, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(18);
            header.AddComponentParameter(19, StringTable.bhg(-874727580), PageAnalysis.Label_Script);
            header.CloseComponent();
        }));
        // RenderScriptsContent uses sequence numbers 21 and 22, which fill the gap between 20 and
        // 23 here.
        builder.AddAttribute(20, StringTable.bhg(-874710464), new RenderFragment(RenderScriptsContent));
        builder.CloseComponent();
        builder.AddMarkupContent(23, StringTable.bhg(-874729636));
        builder.OpenComponent<TabItem>(24);
        builder.AddAttribute(25, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(26);
            header.AddComponentParameter(27, StringTable.bhg(-874727580), PageAnalysis.Label_ReloadLog);
            header.CloseComponent();
        }));
        builder.AddAttribute(28, StringTable.bhg(-874710464), new RenderFragment(content =>
        {
            // The log tab's view is opened with no parameters, so it does not receive CollectorId.
            content.OpenComponent<ScriptLogView>(29);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderScriptsContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScriptsView.ScriptsView>(21);
        // This forwards the parameter value current at render time, so a change to CollectorId
        // re-renders ScriptsView with the new value.
        builder.AddComponentParameter(22, StringTable.bhg(-874733553), CollectorId);
        builder.CloseComponent();
    }
}
