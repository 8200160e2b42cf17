/*
 * Renders a name as a badge whose inline style comes from AppColor, so each distinct name keeps a
 * stable tint. A null or empty name renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ixlalix.UI.Components.Helpers;

public class AppNameBadge : ComponentBase
{
    private string _name = string.Empty;

    [Parameter]
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (!string.IsNullOrEmpty(Name))
        {
            __builder.OpenElement(0, "span");
            __builder.AddAttribute(1, "class", "name-badge");
            // Joins the two AppColor declarations, each ending in a semicolon, with a fixed font
            // weight into one style attribute.
            __builder.AddAttribute(2, "style", "" + AppColor.Background(Name) + "" + AppColor.Foreground(Name) + "font-weight: 500;");
            __builder.AddContent(3, Name);
            __builder.CloseElement();
        }
    }
}
