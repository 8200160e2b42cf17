/*
 * Renders an icon-style anchor that opens the analysis rules page of the help site in a new tab.
 * The lowercased Key selects the entry through the open query parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Product;
using Syncfusion.Blazor.Navigations;
using Ixlalix.UI.Resources.Pages.Analyze;

namespace Ixlalix.UI.Components.Help;

public class HelpLink : ComponentBase
{
    private string _key;

    private string _title;

    [Parameter]
    public string Key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
        }
    }

    [Parameter]
    public string? Title
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Key must be set, because calling ToLower on a null Key throws during rendering. For
        // example, Key "MissingMaster" yields HelpSite + "/analyze/rules?open=missingmaster".
        string text = ProductInfo.HelpSite + "/analyze/rules?open=" + Key.ToLower();
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "class", "help-link");
        // Falls back to the localized generic help text when no Title is given.
        __builder.AddAttribute(2, "Title", Title ?? PageAnalysis.Text_OpenHelpLink);
        __builder.AddAttribute(3, "href", text);
        __builder.AddAttribute(4, "target", "_blank");
        // Stops the click from bubbling, so an enclosing clickable element does not also react to
        // it.
        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 5, "onclick", true);
        __builder.CloseElement();
    }
}
