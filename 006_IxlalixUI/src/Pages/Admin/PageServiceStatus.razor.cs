/*
 * Renders an admin page at /servicestatus with a heading followed by a tab control of three tabs.
 * Each tab pairs a header text from the page's resource class with one child component: service
 * status, SSL certificates or support package. Access needs the admin-policy authorization policy,
 * and the page sits in the admin layout. The component holds no fields, so every render builds the
 * same structure. The sequence numbers are literals, which keeps them stable from one render to
 * the next so the renderer can diff them.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using ServiceStatusResources = Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus;

namespace Ixlalix.UI.Pages.Admin
{
    /// <summary>
    /// These attributes set the layout, require the admin-policy policy before the page renders,
    /// and map the page to its route.
    /// </summary>
    [Layout(typeof(AdminLayout))]
    [Authorize(Policy = "admin-policy")]
    [Route("/servicestatus")]
    public class PageServiceStatus : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The heading text is read from the resource class on each render rather than written
            // into the markup.
            builder.OpenElement(0, StringTable.bhg(-874736067));
            builder.AddContent(1, ServiceStatusResources.Page_Heading);
            builder.CloseElement();
            builder.AddMarkupContent(2, StringTable.bhg(-874729485));

            // The tab's child content is a render fragment lambda. Each nested lambda writes into
            // its own builder, so its sequence numbers only need to be unique within that
            // fragment.
            builder.OpenComponent<SfTab>(3);
            builder.AddAttribute(4, StringTable.bhg(-874725807), (RenderFragment)(tab =>
            {
                // The next and previous animations are both set to no effect, so switching tabs is
                // not animated in either direction.
                tab.OpenComponent<TabAnimationSettings>(5);
                tab.AddAttribute(6, StringTable.bhg(-874725807), (RenderFragment)(animation =>
                {
                    animation.OpenComponent<TabAnimationNext>(7);
                    animation.AddComponentParameter(8, StringTable.bhg(-874717007), AnimationEffect.None);
                    animation.CloseComponent();
                    animation.AddMarkupContent(9, StringTable.bhg(-874728531));
                    animation.OpenComponent<TabAnimationPrevious>(10);
                    animation.AddComponentParameter(11, StringTable.bhg(-874717007), AnimationEffect.None);
                    animation.CloseComponent();
                }));
                tab.CloseComponent();
                tab.AddMarkupContent(12, StringTable.bhg(-874729517));

                // Tabs appear in the order the items are added here: service status, then SSL
                // certificates, then support files.
                tab.OpenComponent<TabItems>(13);
                tab.AddAttribute(14, StringTable.bhg(-874725807), (RenderFragment)(items =>
                {
                    items.OpenComponent<TabItem>(15);
                    // Each item gets two fragments. The first wraps a header component that
                    // carries the resource text, and the second wraps the component shown as the
                    // tab body.
                    items.AddAttribute(16, StringTable.bhg(-874725807), (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(17);
                        header.AddComponentParameter(18, StringTable.bhg(-874727580), ServiceStatusResources.Tab_ServiceStatus);
                        header.CloseComponent();
                    }));
                    items.AddAttribute(19, StringTable.bhg(-874710464), (RenderFragment)(content =>
                    {
                        // The body component is opened with no parameters, so it must get whatever
                        // it displays by itself.
                        content.OpenComponent<ServiceStatus>(20);
                        content.CloseComponent();
                    }));
                    items.CloseComponent();
                    items.AddMarkupContent(21, StringTable.bhg(-874728531));

                    items.OpenComponent<TabItem>(22);
                    items.AddAttribute(23, StringTable.bhg(-874725807), (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(24);
                        header.AddComponentParameter(25, StringTable.bhg(-874727580), ServiceStatusResources.Tab_SslCertificates);
                        header.CloseComponent();
                    }));
                    items.AddAttribute(26, StringTable.bhg(-874710464), (RenderFragment)(content =>
                    {
                        content.OpenComponent<SslCertificatesDisplay>(27);
                        content.CloseComponent();
                    }));
                    items.CloseComponent();
                    items.AddMarkupContent(28, StringTable.bhg(-874728531));

                    items.OpenComponent<TabItem>(29);
                    items.AddAttribute(30, StringTable.bhg(-874725807), (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(31);
                        header.AddComponentParameter(32, StringTable.bhg(-874727580), ServiceStatusResources.Tab_SupportFiles);
                        header.CloseComponent();
                    }));
                    items.AddAttribute(33, StringTable.bhg(-874710464), (RenderFragment)(content =>
                    {
                        content.OpenComponent<SupportPackage>(34);
                        content.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                tab.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
