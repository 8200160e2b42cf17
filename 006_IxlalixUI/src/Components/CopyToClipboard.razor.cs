/*
 * Renders a "Copy" button that passes Text to the JavaScript function clipboardCopy.copyText
 * through JS interop when clicked.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Ixlalix.UI.Components;

/// <summary>
/// Component to copy text to clipboard.
/// </summary>
public class CopyToClipboard : ComponentBase
{
    /// <summary>
    /// Text to be copied.
    /// </summary>
    [Parameter]
    public string Text { get; set; }

    [Inject]
    private IJSRuntime JS {get;set;}

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        __builder.AddAttribute(1, "type", "button");
        __builder.AddAttribute(2, "class", "btn btn-light btn");
        // Passing this as the receiver makes the component re-render after the click handler
        // finishes.
        __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyTextToClipboard));
        __builder.AddContent(4, "Copy");
        __builder.CloseElement();
    }

    private async Task CopyTextToClipboard()
    {
        // The page must define clipboardCopy.copyText, otherwise this call throws a JSException.
        await JS.InvokeVoidAsync("clipboardCopy.copyText", Text);
    }
}
