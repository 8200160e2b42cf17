/*
 * Serves the root path and, after every render, sends the browser to applist without a full page
 * reload.
 */
using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Pages
{
    [Route("/")]
    public partial class Index
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void OnAfterRender(bool firstRender)
        {
            NavigationManager.NavigateTo("applist", forceLoad: false);

        }
    }
}
