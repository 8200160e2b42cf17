/*
 * Renders a pin icon that is filled when Element is set and outlined otherwise. Clicking it awaits
 * two JavaScript functions by name: scrollToElementById receives Element, and selectTextInInput
 * receives Text. Each call is made only when its parameter is non-null, and they run in that
 * order. Both functions must be defined in the page's scripts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Ixlalix.UI.Components
{
    public class PinIt : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;

        [Parameter]
        public string? Element { get; set; }

        [Parameter]
        public string? Text { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "class", "pin-it bi " + (Element != null ? "bi-pin-angle-fill" : "bi-pin-angle"));
            // The lambda drops the MouseEventArgs and returns OnClick's task, so the callback
            // awaits both interop calls.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick()));
            builder.AddAttribute(3, "title", "Pin it");
            builder.CloseElement();
        }

        private async Task OnClick()
        {
            if (Element != null)
            {
                await JSRuntime.InvokeVoidAsync("scrollToElementById", Element, "start");
            }
            if (Text != null)
            {
                await JSRuntime.InvokeVoidAsync("selectTextInInput", Text, "start");
            }
        }
    }
}
