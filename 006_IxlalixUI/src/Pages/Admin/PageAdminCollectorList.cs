/*
 * Admin Blazor page at `/collectorlist`, limited to the `admin-policy` authorization policy and
 * shown in AdminLayout. It builds its render tree in code, placing a heading and the
 * AdminCollectorList component inside AdminPasswordCheck.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Pages.Admin;

/// <summary>
/// Admin page listing the collectors.
/// </summary>
[Authorize(Policy = "admin-policy")]
[Layout(typeof(Ixlalix.UI.Shared.AdminLayout))]
[Route("/collectorlist")]
public class PageAdminCollectorList : ComponentBase
{
    [Inject]
    private IAdminService AdminService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants per position so the renderer can diff consecutive
        // renders reliably.
        builder.OpenComponent<Ixlalix.UI.Components.Admin.AdminPasswordCheck>(0);
        // Passing the markup as a RenderFragment lets AdminPasswordCheck decide whether and when
        // the heading and list appear.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(2, "div");
            content.AddAttribute(3, "class", "card shadow");
            content.OpenElement(4, "h2");
            content.AddContent(5, Ixlalix.UI.Resources.Pages.Admin.PageAdminCollectorList.Page_Heading);
            content.CloseElement();
            content.AddMarkupContent(6, "\n\n        ");
            content.OpenComponent<Ixlalix.UI.Components.AdminCollectorList>(7);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
