/*
 * On initialization, starts a background license refresh when the license looks stale, and skips
 * offline licenses entirely.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.License.Shared.Model.License;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components.Admin
{
    public partial class LicenseBackgroundRefresh : ComponentBase
    {
        [Inject] private ILicenseAdminService LicenseAdminService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            IxlalixLicense license = LicenseAdminService.GetLicense(false);

            if (license.Offline)
            {
                return;
            }

            // && binds tighter than ||, so there are three cases. For example, a NotFound license
            // last validated 2 days ago with an expiration 10 days past gives 10 < 30 and
            // refreshes. One with an expiration 40 days past does not.
            if (license.Status == LicenseStatus.Active && license.DaysSinceValidation > 5 ||
                (license.Status == LicenseStatus.Active && license.IsExpired) ||
                (license.Status == LicenseStatus.NotFound && license.DaysSinceValidation > 1 && DateTime.Now.Subtract(license.Expiration).Days < 30))
            {
                // The task is not awaited, so initialization finishes without waiting for the
                // refresh.
                Task.Run(() => LicenseAdminService.RefreshLicense());
            }
        }
    }
}
