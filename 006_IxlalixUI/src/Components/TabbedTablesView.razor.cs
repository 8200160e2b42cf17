/*
 * Renders a wrapper element holding a Syncfusion SfTab with two tabs, one showing TablesView and
 * one showing KeysView, and gives both views the same CollectorId. BuildRenderTree writes the
 * wrapper, the tab, and two markup strings after the tab. It passes the tab's inner content to
 * RenderTabContent, which sets the animations and delegates the tab list to RenderTabItems. Each
 * tab body comes from its own method, RenderTablesContent or RenderKeysContent. These methods run
 * only when the enclosing component renders the RenderFragment that wraps them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

/// <summary>
/// Represents a component that displays a set of tabbed views for tables and keys, associating them with a specific
/// collector identified by the CollectorId parameter.
/// </summary>
public class TabbedTablesView : ComponentBase
{
    /// <summary>
    /// Sent unchanged to both TablesView and KeysView, and a null value is passed on as null
    /// because nothing here checks it.
    /// </summary>
    [Parameter]
    public string? CollectorId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 32 are fixed literals, and no two methods here share one,
        // which lets Blazor's diff match frames between renders. Keep them stable when editing.
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874728002), StringTable.bhg(-874749538));
        builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
        builder.OpenComponent<SfTab>(3);
        builder.AddComponentParameter(4, StringTable.bhg(-874728474), StringTable.bhg(-874732813));
        builder.AddAttribute(5, StringTable.bhg(-874725807), new RenderFragment(RenderTabContent));
        builder.CloseComponent();
        // These two markup strings sit inside the wrapper but after the tab, so they render below
        // the tab strip. They use 31 and 32 because the nested methods already take the numbers up
        // to 30.
        builder.AddMarkupContent(31, StringTable.bhg(-874729485));
        builder.AddMarkupContent(32, StringTable.bhg(-874749563));
        builder.CloseElement();
    }

    private void RenderTabContent(RenderTreeBuilder builder)
    {
        // Both the next and previous animations are set to AnimationEffect.None, so tab changes
        // are not animated.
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
        // Each TabItem gets a header fragment and a separate body fragment, and the body is built
        // by a method group so it reads CollectorId when rendered.
        builder.OpenComponent<TabItem>(16);
        builder.AddAttribute(17, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(18);
            header.AddComponentParameter(19, StringTable.bhg(-874727580), PageAnalysis.Label_Tables);
            header.CloseComponent();
        }));
        // RenderTablesContent uses 21 and 22, which fit between 20 and 23 in this method.
        builder.AddAttribute(20, StringTable.bhg(-874710464), new RenderFragment(RenderTablesContent));
        builder.CloseComponent();
        builder.AddMarkupContent(23, StringTable.bhg(-874729636));
        builder.OpenComponent<TabItem>(24);
        builder.AddAttribute(25, StringTable.bhg(-874725807), new RenderFragment(header =>
        {
            header.OpenComponent<TabHeader>(26);
            header.AddComponentParameter(27, StringTable.bhg(-874727580), PageAnalysis.Label_Keys);
            header.CloseComponent();
        }));
        // RenderKeysContent uses 29 and 30, which continue after 28.
        builder.AddAttribute(28, StringTable.bhg(-874710464), new RenderFragment(RenderKeysContent));
        builder.CloseComponent();
    }

    private void RenderTablesContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TablesView>(21);
        // This is the same CollectorId value that KeysView gets, so both tabs refer to one
        // collector.
        builder.AddComponentParameter(22, StringTable.bhg(-874733553), CollectorId);
        builder.CloseComponent();
    }

    private void RenderKeysContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<KeysView>(29);
        // A change to CollectorId re-renders both views with the new value when the component next
        // renders.
        builder.AddComponentParameter(30, StringTable.bhg(-874733553), CollectorId);
        builder.CloseComponent();
    }
}
