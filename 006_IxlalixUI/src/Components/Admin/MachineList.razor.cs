/*
 * Shows the machines activated under LicenseKey. The list is fetched once when the component
 * initializes. DeactivateMachine deactivates one machine by id, then fetches the whole list again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.License.Shared.Model.License;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components.Admin
{
    public partial class MachineList : ComponentBase
    {
        [Parameter]
        public string LicenseKey { get; set; }

        private List<ActivatedMachine> _activatedMachines;
        /// <summary>
        /// This stays false until the first fetch of the machine list completes.
        /// </summary>
        private bool _isPageReady;

        protected override async Task OnInitializedAsync()
        {
            _activatedMachines = await _licenseAdminService.GetMachines(this.LicenseKey);
            _isPageReady = true;
        }

        [Inject] private ILicenseAdminService _licenseAdminService { get; set; }

        /// <summary>
        /// The method is async void, so the caller cannot await it. StateHasChanged is called
        /// explicitly so the component re-renders once the refreshed list arrives.
        /// </summary>
        private async void DeactivateMachine(string id)
        {
            await _licenseAdminService.DeactivateMachine(id);
            // The list is fetched only after deactivation completes, so the removed machine no
            // longer appears.
            _activatedMachines = await _licenseAdminService.GetMachines(this.LicenseKey);
            StateHasChanged();
        }
    }
}
