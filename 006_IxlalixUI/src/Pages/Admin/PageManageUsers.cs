/*
 * Builds the user-management admin page, restricted by the admin policy, and passes all of its
 * content as a child fragment to AdminPasswordCheck. Inside a wrapping element, the configuration
 * service's UiSecurityAllowed feature flag picks the branch. When the flag is set, a help link,
 * the heading and a two-tab control appear, with ManageUsers in the first tab and
 * UISecurityOptions in the second. Otherwise one fixed markup block is shown. The tab structure is
 * built from nested lambdas, not from separate methods as on the log page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Resources.Pages.Admin;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Authorization;
using Ixlalix.Shared.Service;
using PageManageUsersResources = Ixlalix.UI.Resources.Pages.Admin.PageManageUsers;

namespace Ixlalix.UI.Pages.Admin
{
    [Authorize(Policy = "admin-policy")]
    [Layout(typeof(AdminLayout))]
    [Route("/manageusers")]
    public class PageManageUsers : ComponentBase
    {
        /// <summary>
        /// Injected before rendering. Only its Features.UiSecurityAllowed flag is read, during each
        /// render of the content.
        /// </summary>
        [Inject] IIxlalixConfigurationService IxlalixConfigurationService { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdminPasswordCheck>(0);
            // RenderContent runs only when AdminPasswordCheck renders the fragment it receives, so
            // the page adds no markup of its own outside that component.
            builder.AddAttribute(1, StringTable.bhg(-874725807), (RenderFragment)RenderContent);
            builder.CloseComponent();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            // This element wraps both branches and is closed once after the if/else, so each
            // branch must leave its own opened elements and components balanced.
            builder.OpenElement(2, StringTable.bhg(-874726976));
            builder.AddAttribute(3, StringTable.bhg(-874728002), StringTable.bhg(-874755347));

            // The flag is read again each time this fragment renders, so the branch is chosen anew
            // on every render.
            if (IxlalixConfigurationService.Features.UiSecurityAllowed)
            {
                builder.OpenComponent<HelpLink>(4);
                builder.AddComponentParameter(5, StringTable.bhg(-874734770), StringTable.bhg(-874662908));
                builder.CloseComponent();
                builder.AddMarkupContent(6, StringTable.bhg(-874729636));
                builder.OpenElement(7, StringTable.bhg(-874736067));
                builder.AddAttribute(8, StringTable.bhg(-874726982), StringTable.bhg(-874661897));
                builder.AddContent(9, PageManageUsersResources.PageHeading);
                builder.CloseElement();
                builder.AddMarkupContent(10, StringTable.bhg(-874729636));
                builder.OpenComponent<SfTab>(11);
                // Each nested lambda gets its own builder. Its hard-coded sequence numbers
                // continue rising from the outer ones so that Blazor can match frames between
                // renders.
                builder.AddAttribute(12, StringTable.bhg(-874725807), (RenderFragment)(tab =>
                {
                    tab.OpenComponent<TabAnimationSettings>(13);
                    tab.AddAttribute(14, StringTable.bhg(-874725807), (RenderFragment)(animation =>
                    {
                        animation.OpenComponent<TabAnimationNext>(15);
                        // Setting None for both next and previous makes tab switching instant.
                        animation.AddComponentParameter(16, StringTable.bhg(-874717007), Syncfusion.Blazor.AnimationEffect.None);
                        animation.CloseComponent();
                        animation.AddMarkupContent(17, StringTable.bhg(-874729153));
                        animation.OpenComponent<TabAnimationPrevious>(18);
                        animation.AddComponentParameter(19, StringTable.bhg(-874717007), Syncfusion.Blazor.AnimationEffect.None);
                        animation.CloseComponent();
                    }));
                    tab.CloseComponent();
                    tab.AddMarkupContent(20, StringTable.bhg(-874728412));
                    tab.OpenComponent<TabItems>(21);
                    tab.AddAttribute(22, StringTable.bhg(-874725807), (RenderFragment)(items =>
                    {
                        items.OpenComponent<TabItem>(23);
                        items.AddAttribute(24, StringTable.bhg(-874725807), (RenderFragment)(header =>
                        {
                            header.OpenComponent<TabHeader>(25);
                            header.AddComponentParameter(26, StringTable.bhg(-874727580), PageManageUsersResources.Tab_ManageUsers);
                            header.CloseComponent();
                        }));
                        items.AddAttribute(27, StringTable.bhg(-874710464), (RenderFragment)(content =>
                        {
                            // The first tab wraps ManageUsers in an element carrying one
                            // attribute, while the second tab places UISecurityOptions directly in
                            // its body.
                            content.OpenElement(28, StringTable.bhg(-874726976));
                            content.AddAttribute(29, StringTable.bhg(-874726982), StringTable.bhg(-874726994));
                            content.OpenComponent<ManageUsers>(30);
                            content.CloseComponent();
                            content.CloseElement();
                        }));
                        items.CloseComponent();
                        items.AddMarkupContent(31, StringTable.bhg(-874729153));
                        items.OpenComponent<TabItem>(32);
                        items.AddAttribute(33, StringTable.bhg(-874725807), (RenderFragment)(header =>
                        {
                            header.OpenComponent<TabHeader>(34);
                            header.AddComponentParameter(35, StringTable.bhg(-874727580), PageManageUsersResources.Tab_SecurityOptions);
                            header.CloseComponent();
                        }));
                        items.AddAttribute(36, StringTable.bhg(-874710464), (RenderFragment)(content =>
                        {
                            content.OpenComponent<UISecurityOptions>(37);
                            content.CloseComponent();
                        }));
                        items.CloseComponent();
                    }));
                    tab.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                // When the feature is off, only this markup block fills the wrapper. Its sequence
                // number 38 comes after every number used in the other branch.
                builder.AddMarkupContent(38, StringTable.bhg(-874661927));
            }

            // Closes the wrapping element for either branch.
            builder.CloseElement();
        }
    }
}
