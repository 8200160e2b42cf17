/*
 * Shows two error logs to users who pass the admin policy, inside the admin layout.
 * OnInitializedAsync fetches the service log and the UI log from the injected admin service and
 * stores them in two fields. BuildRenderTree reads those fields and shows only the heading and a
 * loading component while either one is null. Once both are set, a tab control gets RenderTabs as
 * its child fragment, and RenderTabs adds animation settings and the items from RenderTabItems.
 * Each item's body calls RenderServiceLog or RenderUiLog to write one log string into an element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Components;
using Ixlalix.UI.Resources.Pages.Admin;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Authorization;
using Ixlalix.UI.Service;
using PageLogViewResources = Ixlalix.UI.Resources.Pages.Admin.PageLogView;

namespace Ixlalix.UI.Pages.Admin
{
    [Authorize(Policy = "admin-policy")]
    [Layout(typeof(AdminLayout))]
    [Route("/logview")]
    public class PageLogView : ComponentBase
    {
        /// <summary>
        /// The injection system assigns this before OnInitializedAsync runs, so the null!
        /// initializer only satisfies the nullable checks.
        /// </summary>
        [Inject] IAdminService AdminService { get; set; } = null!;
        
        /// <summary>
        /// Both fields stay null until their fetch finishes, and BuildRenderTree treats null as
        /// still loading.
        /// </summary>
        private string? logService;
        private string? logUi;

        protected override async Task OnInitializedAsync()
        {
            // The two fetches run one after the other. Blazor renders once at the first incomplete
            // await and again after the method ends, so the tabs appear on that later render.
            logService = await AdminService.GetErrorLogForService();
            logUi = await AdminService.GetErrorLogForUI();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, StringTable.bhg(-874736067));
            builder.AddContent(1, PageLogViewResources.PageHeading);
            builder.CloseElement();

            // If either fetch yields null, the page stays on the loading message.
            if (logService == null || logUi == null)
            {
                builder.OpenComponent<LoadingMessage>(2);
                builder.CloseComponent();
                // Returning here skips the tab control, but the heading above still shows.
                return;
            }

            builder.OpenComponent<SfTab>(3);
            // RenderTabs is passed as a method-group fragment, so it runs only when the tab
            // control renders its child content.
            builder.AddAttribute(4, StringTable.bhg(-874725807), (RenderFragment)RenderTabs);
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TabAnimationSettings>(5);
            builder.AddAttribute(6, StringTable.bhg(-874725807), (RenderFragment)(animation =>
            {
                animation.OpenComponent<TabAnimationNext>(7);
                // AnimationEffect.None for both next and previous switches tabs without animation.
                animation.AddComponentParameter(8, StringTable.bhg(-874717007), Syncfusion.Blazor.AnimationEffect.None);
                animation.CloseComponent();
                animation.AddMarkupContent(9, StringTable.bhg(-874729153));
                animation.OpenComponent<TabAnimationPrevious>(10);
                animation.AddComponentParameter(11, StringTable.bhg(-874717007), Syncfusion.Blazor.AnimationEffect.None);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(12, StringTable.bhg(-874728412));
            builder.OpenComponent<TabItems>(13);
            builder.AddAttribute(14, StringTable.bhg(-874725807), (RenderFragment)RenderTabItems);
            builder.CloseComponent();
        }

        private void RenderTabItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TabItem>(15);
            builder.AddAttribute(16, StringTable.bhg(-874725807), (RenderFragment)(header =>
            {
                header.OpenComponent<TabHeader>(17);
                header.AddComponentParameter(18, StringTable.bhg(-874727580), PageLogViewResources.Tab_ApiLog);
                header.CloseComponent();
            }));
            // The body's sequence numbers 20 to 23 live in RenderServiceLog and fill the gap
            // between 19 and 24. Sequence numbers are hard-coded literals so Blazor can match
            // frames between renders, and they must not be computed.
            builder.AddAttribute(19, StringTable.bhg(-874710464), (RenderFragment)RenderServiceLog);
            builder.CloseComponent();
            builder.AddMarkupContent(24, StringTable.bhg(-874729153));
            builder.OpenComponent<TabItem>(25);
            builder.AddAttribute(26, StringTable.bhg(-874725807), (RenderFragment)(header =>
            {
                header.OpenComponent<TabHeader>(27);
                header.AddComponentParameter(28, StringTable.bhg(-874727580), PageLogViewResources.Tab_UILog);
                header.CloseComponent();
            }));
            builder.AddAttribute(29, StringTable.bhg(-874710464), (RenderFragment)RenderUiLog);
            builder.CloseComponent();
        }

        private void RenderServiceLog(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, StringTable.bhg(-874735857));
            builder.AddAttribute(21, StringTable.bhg(-874726982), StringTable.bhg(-874662599));
            builder.AddAttribute(22, StringTable.bhg(-874733306), StringTable.bhg(-874662631));
            // AddContent with a string emits a text node, so any markup inside the log shows
            // literally instead of being parsed.
            builder.AddContent(23, logService);
            builder.CloseElement();
        }

        private void RenderUiLog(RenderTreeBuilder builder)
        {
            builder.OpenElement(30, StringTable.bhg(-874735857));
            builder.AddAttribute(31, StringTable.bhg(-874726982), StringTable.bhg(-874662599));
            builder.AddAttribute(32, StringTable.bhg(-874733306), StringTable.bhg(-874662631));
            builder.AddContent(33, logUi);
            builder.CloseElement();
        }
    }
}
