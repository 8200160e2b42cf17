/*
 * Renders a Syncfusion button inviting the user to support the developer. Clicking it opens the
 * support page in a new browser tab through a JavaScript interop call to window.open.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Components.Help;

public class SupportButton : ComponentBase
{
    [Inject]
    private IJSRuntime JsRuntime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfButton>(0);
        __builder.AddAttribute(1, "IconCss", "fas fa-coffee");
        __builder.AddAttribute(2, "Content", "Buy developer a coffee");
        // The interop call is fired without awaiting, so the click handler returns immediately.
        __builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Action(() => JsRuntime.InvokeVoidAsync("open", (object)"https://www.patreon.com/ixlalix", (object)"_blank"))));
        __builder.CloseComponent();
    }
}
