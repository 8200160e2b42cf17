/*
 * Hides admin content behind a password check against the application configuration. The
 * configuration is loaded once at initialization. CheckAdminPassword asks it to validate the
 * entered password, stores the result and, on failure, sets an error message that
 * ResetErrorMessage clears.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Admin
{
    public partial class AdminPasswordCheck : ComponentBase
    {
        private RenderFragment _childContent;

        [Parameter]
        public RenderFragment ChildContent
        {
            get => _childContent;
            set => _childContent = value;
        }

        /// <summary>
        /// This is null until _config is loaded, so it has three states: unknown, true and false.
        /// </summary>
        private bool? AdminPasswordDefined => _config?.HasAdminPassword;

        private string _adminPassword = string.Empty;
        private string _syncfusionMessage = string.Empty;
        private string AdminPassword
        {
            get => _adminPassword;
            set => _adminPassword = value;
        }

        private IxlalixConfiguration _config;
        /// <summary>
        /// This stays false until a check succeeds, and a later failed check sets it back to false.
        /// </summary>
        private bool _isPasswordValidated;

        [Inject]
        private IIxlalixConfigurationService ConfigurationService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            _config = ConfigurationService.GetConfiguration();
        }

        private void ResetErrorMessage()
        {
            _syncfusionMessage = string.Empty;
        }

        private void CheckAdminPassword()
        {
            // _config is used without a null check, so OnInitializedAsync must have loaded it
            // first.
            _isPasswordValidated = _config.CheckAdminPassword(this.AdminPassword);
            if (!_isPasswordValidated)
            {
                _syncfusionMessage = "The provided password is incorrect (check also whether it is in Base64).";
            }
        }
    }
}
