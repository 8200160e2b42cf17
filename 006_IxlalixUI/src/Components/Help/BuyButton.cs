/*
 * Renders a Syncfusion button labelled Buy Licence. Clicking it opens the product's purchase site
 * in a new browser tab through a JavaScript interop call to window.open.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Components.Help;

public class BuyButton : ComponentBase
{
    [Inject]
    private IJSRuntime JsRuntime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfButton>(0);
        __builder.AddAttribute(1, "IconCss", "fas fa-hand-holding-heart");
        __builder.AddAttribute(2, "Content", "Buy Licence");
        // The interop task is started but not awaited, so the click handler returns immediately.
        __builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Action(() => JsRuntime.InvokeVoidAsync("open", (object)"https://quicksensedesignerapp.com", (object)"_blank"))));
        __builder.CloseComponent();
    }
}
