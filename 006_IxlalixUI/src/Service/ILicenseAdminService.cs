/*
 * Reads the license record, with an optional forced reload, and replaces, validates, refreshes or
 * removes it. It also lists and deactivates machines tied to a key and names the license tier.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.FileProviders;
using Ixlalix.License.Shared.Model.License;

namespace Ixlalix.UI.Service
{
    public interface ILicenseAdminService
    {
        /// <summary>
        /// Get the license record
        /// </summary>
        IxlalixLicense GetLicense(bool forceReload = false);

        /// <summary>
        /// Unlike the validation and machine calls, setting the license is synchronous.
        /// </summary>
        void SetLicense(IxlalixLicense license);

        Task<IxlalixLicense> ValidateLicense(string licenseKey);

        Task<bool> RefreshLicense();

        Task RemoveLicense();

        Task<List<ActivatedMachine>> GetMachines(string licenseKey);

        Task<bool> DeactivateMachine(string machineId);

        string GetLicenseTierName();
    }
}
