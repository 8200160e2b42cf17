/*
 * Cell content that shows a check-circle icon, coloured by the passed-status CSS variable, when
 * Value is true. When Value is false it renders nothing, leaving the cell blank.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ixlalix.UI.Components.Helpers;

public class BoolCheckCell : ComponentBase
{
    private bool _value;

    [Parameter]
    public bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Value)
        {
            __builder.AddMarkupContent(0, "<i class=\"fa-solid fa-circle-check\" style=\"font-size: 14px; color: var(--status-type-passed-color)\"></i>");
        }
    }
}
