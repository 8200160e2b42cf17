/*
 * Routes a row-menu click in the admin collector list by item id. Info passes CollectorId to the
 * parent. Delete and Evict call the admin service, drop that collector from the analysis cache,
 * then notify the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Ixlalix.UI.Model;
using Ixlalix.UI.Resources.Components;
using Ixlalix.UI.Resources.Pages.Admin;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components
{
    public partial class AdminCollectorListRowMenu
    {
		[Inject] private IAdminService AdminService { get; set; }
		[Inject] private IAnalysisService AnalysisService { get; set; }

        [Parameter] public bool IncludeEvict { get; set; } = false;
        [Parameter] public string CollectorId { get; set; }
        [Parameter] public EventCallback<string> OnStateHasChanged { get; set; }
        [Parameter] public EventCallback<string> InfoCallback { get; set; }

        private Dictionary<string, object> toggleItemAttributes = new Dictionary<string, object> { { "cssClass", "e-caret-hide" } };

        private async void ClickHandler(MenuEventArgs<MenuItem> args)
        {
            // Ids other than Info, Delete and Evict match no case, so the click does nothing.
            switch (args.Item.Id)
            {
                case "Info":
                    await InfoCallback.InvokeAsync(CollectorId);
                    break;
                case "Delete":
                    await DeleteAsync();
                    break;
                case "Evict":
                    await EvictAsync();
                    break;
            }
        }
        
        private async Task EvictAsync()
        {
            // If this server call throws, the cache removal and parent notification below are
            // skipped.
            await AdminService.EvictCollector(CollectorId);
            AnalysisService.RemoveFromCache(CollectorId);
            // Called with no argument, so the parent's handler receives a null string rather than
            // the collector id.
            await OnStateHasChanged.InvokeAsync();
        }

        private async Task DeleteAsync()
        {
            await AdminService.DeleteCollector(CollectorId);
            AnalysisService.RemoveFromCache(CollectorId);
            await OnStateHasChanged.InvokeAsync();
        }
    }
}
