/*
 * Wraps child content in a Syncfusion tooltip. The tooltip's Content is a CSS selector built from
 * a per-instance id, pointing at the div that ContentTemplate renders. The two GetContentFragment
 * overloads split the work: the string one builds that selector, and the builder one renders
 * ChildContent as the tooltip's wrapped area.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Help;

public class InfoTooltip : ComponentBase
{
    private RenderFragment _childContent;

    /// <summary>
    /// Defaults to TopCenter when the parent passes no Position.
    /// </summary>
    private Position _position = Position.TopCenter;

    /// <summary>
    /// Unique per instance, for example "info-tooltip-content-" followed by 32 hex digits, so
    /// several tooltips on one page do not share an id.
    /// </summary>
    private string _contentId = $"info-tooltip-content-{Guid.NewGuid():N}";

    [Parameter]
    public RenderFragment ChildContent
    {
        get
        {
            return _childContent;
        }
        set
        {
            _childContent = value;
        }
    }

    [Parameter]
    public Position Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "help-container");
        __builder.OpenComponent<SfTooltip>(2);
        // The string overload returns "#" + _contentId, which matches the id of the div rendered
        // by ContentTemplate below.
        __builder.AddAttribute(3, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetContentFragment()));
        __builder.AddAttribute(4, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Position>(Position));
        // Only span.material-symbols-outlined elements inside the child content act as tooltip
        // targets, so the child content needs such a span.
        __builder.AddAttribute(5, "Target", "span.material-symbols-outlined");
        __builder.AddAttribute(6, "OpensOn", 100.0);
        // The method-group conversion to RenderFragment picks the RenderTreeBuilder overload, not
        // the string one.
        __builder.AddAttribute(7, "ChildContent", (RenderFragment)GetContentFragment);
        __builder.AddAttribute(9, "ContentTemplate", (RenderFragment)delegate(RenderTreeBuilder __builder2)
        {
            __builder2.OpenElement(10, "div");
            __builder2.AddAttribute(11, "id", _contentId);
            __builder2.AddAttribute(12, "class", "info-tooltip-content");
            __builder2.CloseElement();
        });
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    private string GetContentFragment()
    {
        return "#" + _contentId;
    }

    private void GetContentFragment(RenderTreeBuilder __builder)
    {
        // Sequence 8 fits between 7 and 9 in BuildRenderTree, keeping the numbers ordered even
        // though this content is built in a separate method.
        __builder.AddContent(8, ChildContent);
    }
}
