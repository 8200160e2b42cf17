/*
 * Renders a page in the admin layout with fixed markup, followed by an element holding the machine
 * identifier.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Shared;
using Ixlalix.License.Shared.Model.License;

namespace Ixlalix.UI.Pages.Admin
{
    [Layout(typeof(AdminLayout))]
    [Route("/machineid")]
    public class PageMachineId : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, StringTable.bhg(-874662670));
            builder.OpenElement(1, StringTable.bhg(-874727064));
            builder.AddMarkupContent(2, StringTable.bhg(-874662858));
            // A new MachineIdentity is created on every render to read the identifier.
            builder.AddContent(3, new MachineIdentity().MachineId);
            builder.CloseElement();
        }
    }
}
