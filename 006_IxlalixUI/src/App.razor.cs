/*
 * Supplies the root component's state and fills in the current user the first time it initializes.
 * The ApplicationState parameter is handed to IApplicationStateService and then filled from the
 * authentication state and the user service in this order: name, stored record, AD groups, roles,
 * and finally a save.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Service;
using Microsoft.Extensions.Hosting;

namespace Ixlalix.UI
{
    public partial class App : ComponentBase
    {
        [Parameter]
        public ApplicationState applicationState
        {
            get;
            set;
        }

        [Inject]
        private IUIUserService userService
        {
            get;
            set;
        }

        [Inject]
        private AuthenticationStateProvider authenticationState
        {
            get;
            set;
        }

        [Inject]
        private NavigationManager navigationManager
        {
            get;
            set;
        }

        [Inject]
        private IApplicationStateService applicationStateService
        {
            get;
            set;
        }

        /// <summary>
        /// applicationState and its User must be non-null before this runs, because both are
        /// dereferenced without a guard.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // _initialized stops a second initialization of this instance from repeating the
            // lookup and save.
            if (!_initialized)
            {
                applicationStateService.ApplicationState = this.applicationState;
                AuthenticationState state = await authenticationState
                    .GetAuthenticationStateAsync();
                // An anonymous principal with no name yields an empty string rather than null.
                applicationState.User.Name = state.User?.Identity?.Name ?? string.Empty;
                applicationState.User.RepoUser = await userService.GetUserBase(applicationState.User);
                applicationState.User.Groups = AuthorizationHelper.GetUserADGroups(state.User);
                applicationState.User.Roles = AuthorizationHelper.GetRoles(state.User);
                // The second argument tells SaveUser whether a stored record was found; for
                // example, it is false when GetUserBase returned null.
                await userService.SaveUser(applicationState.User, applicationState.User.RepoUser != null);
                _initialized = true;
            }
        }

        private bool _initialized = false;
    }
}
