/*
 * Renders a button that, when clicked, reloads the browser at /PackageStatus and sets a text shown
 * in a green span next to it. _packageFilePath is the only value that changes, and initialization
 * does no work.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Resources.Pages.Admin;

namespace Ixlalix.UI.Components.Admin;

public class SupportPackage : ComponentBase
{
    #region Properties

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private IHttpService HttpService { get; set; } = null!;
    [Inject] private IIxlalixConfigurationService ConfigurationService { get; set; } = null!;

    /// <summary>
    /// Starts empty, so the span shows nothing until the button has been clicked.
    /// </summary>
    private string _packageFilePath = string.Empty;
    
    #endregion
    
    #region Build Renderer

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "font-family-sfumono");
        __builder.AddAttribute(2, "style", "border: 1px solid #8080808F; border-radius: 2px; padding: .2em;");
        __builder.OpenComponent<SfButton>(3);
        __builder.AddComponentParameter(4, "IsPrimary", true);
        __builder.AddComponentParameter(5, "Content", (object?)PageServiceStatus.SupportPackage_Button_CreatePackage_Label);
        // Creating the callback with this as receiver makes the component re-render after
        // CreateSupportPackage returns, which is how the new _packageFilePath reaches the span.
        __builder.AddComponentParameter(6, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreateSupportPackage));
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n        ");
        __builder.OpenElement(8, "span");
        __builder.AddAttribute(9, "style", "color: #009933");
        __builder.AddContent(10, _packageFilePath);
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n            ");
        // These blocks are HTML comments sent to the browser as they are; the Razor expressions
        // inside them are not evaluated.
        __builder.AddMarkupContent(12, "<!-- <div -->\n            <!--     @if (ConfigurationService.CurrentEnvironment == IxlalixEnvironmentType.Mock) -->\n            <!--     { -->\n            <!--         <div style=\"color: #FFA500\">⮞ @PageServiceStatus.SupportPackage_Placeholder_1</div> -->\n            <!--     } -->\n            <!--     else -->\n            <!--     { -->\n            <!--         <div style=\"color: #FF0000\">⮞ @PageServiceStatus.SupportPackage_Placeholder_2</div> -->\n            <!--     } -->\n            <!-- </div> -->");
        __builder.AddMarkupContent(13, "<!-- <div style=\"color: #009933\">⮞ @PageServiceStatus.SupportPackage_Placeholder_3 <a target=\"_blank\" >https://help.qlik.com/en-US/sense/November2025/Subsystems/ManagementConsole/Content/QMC/logging-and-support/log-in-to-support-portal.htm</a></div> -->");
        __builder.AddMarkupContent(14, "<!-- <div style=\"color: #009933\">⮞ @PageServiceStatus.SupportPackage_Placeholder_4 <a target=\"_blank\">https://help.qlik.com/en-US/sense-saas/May2024/Subsystems/CloudServicesLogs/Content/Sense_CloudServicesLogs/ManagementConsole/Create-log-bundle.htm</a></div> -->");
        __builder.CloseElement();
    }

    #endregion
    #region Function Blocks

    /// <summary>
    /// Completes at once, because the component needs no data before its first render.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        return;
    }

    private void CreateSupportPackage()
    {
        // forceLoad true makes the browser load the page in full instead of routing on the client,
        // and replace false adds a history entry.
        NavigationManager.NavigateTo("/PackageStatus", true, false);
        // Sets the text for the green span; the re-render triggered by the OnClick callback picks
        // it up.
        this._packageFilePath = @"Placeholder for file path. To be implemented";
    }
    
    #endregion
}
