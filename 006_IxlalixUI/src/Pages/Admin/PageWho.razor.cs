/*
 * Shows details about the current user on an admin-layout page: the name, the authentication type,
 * the results of two claim checks, the roles held in application state and, for one authentication
 * type, the user's directory groups. OnInitializedAsync fills both fields once. It takes the
 * application user from the shared state service and the claims principal from the authentication
 * state provider, and the render only reads them. While the authentication state is still pending,
 * or when the principal is not authenticated, a single fallback markup block is shown instead.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;

namespace Ixlalix.UI.Pages.Admin
{
    [Layout(typeof(AdminLayout))]
    [Route("/who")]
    public class PageWho : ComponentBase
    {
        /// <summary>
        /// This stays null until the authentication state arrives. The null-conditional checks in
        /// the render let the first render fall through to the fallback branch.
        /// </summary>
        private ClaimsPrincipal _user;
        /// <summary>
        /// This is null when the state or its user is absent, and in that case the roles list is
        /// skipped.
        /// </summary>
        private IxlalixUser _ixlalixUser;

        [Inject]
        private IApplicationStateService ApplicationStateService { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Comparing with true turns a null principal, a null identity or a false flag into the
            // fallback branch.
            if (_user?.Identity?.IsAuthenticated == true)
            {
                builder.OpenElement(0, StringTable.bhg(-874727064));
                builder.AddContent(1, StringTable.bhg(-874670190));
                builder.OpenElement(2, StringTable.bhg(-874726724));
                builder.AddAttribute(3, StringTable.bhg(-874726982), StringTable.bhg(-874670202));
                builder.AddContent(4, _user.Identity.Name);
                builder.CloseElement();
                builder.AddContent(5, StringTable.bhg(-874670225));
                // The label depends on whether the authentication type equals the same
                // string-table entry that later decides whether directory groups are listed.
                builder.AddContent(6, _user?.Identity?.AuthenticationType == StringTable.bhg(-874727224)
                    ? StringTable.bhg(-874731128)
                    : StringTable.bhg(-874731146));
                builder.CloseElement();
                builder.AddMarkupContent(7, StringTable.bhg(-874729517));

                builder.AddMarkupContent(8, StringTable.bhg(-874670278));
                builder.OpenElement(9, StringTable.bhg(-874715958));
                builder.OpenElement(10, StringTable.bhg(-874741291));
                builder.AddContent(11, StringTable.bhg(-874670318));
                // HasClaim needs both the claim type and the value to match. The resulting boolean
                // is written as text.
                builder.AddContent(12, _user.HasClaim(StringTable.bhg(-874727394), StringTable.bhg(-874726439)));
                builder.CloseElement();
                builder.AddMarkupContent(13, StringTable.bhg(-874728531));
                builder.OpenElement(14, StringTable.bhg(-874741291));
                builder.AddContent(15, StringTable.bhg(-874670340));
                builder.AddContent(16, _user.HasClaim(StringTable.bhg(-874727394), StringTable.bhg(-874726471)));
                builder.CloseElement();
                builder.CloseElement();

                if (_ixlalixUser != null)
                {
                    builder.AddMarkupContent(17, StringTable.bhg(-874670361));
                    builder.OpenElement(18, StringTable.bhg(-874715958));
                    // Roles is enumerated with no null check, so a non-null user must also supply
                    // a non-null role collection.
                    foreach (string role in _ixlalixUser.Roles)
                    {
                        builder.OpenElement(19, StringTable.bhg(-874741291));
                        builder.AddContent(20, role);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }

                // Directory groups are listed only under the same authentication-type condition
                // that chose the label above.
                if (_user?.Identity?.AuthenticationType == StringTable.bhg(-874727224))
                {
                    builder.AddMarkupContent(21, StringTable.bhg(-874670398));
                    builder.OpenElement(22, StringTable.bhg(-874715958));
                    foreach (string group in AuthorizationHelper.GetUserADGroups(_user))
                    {
                        builder.OpenElement(23, StringTable.bhg(-874741291));
                        builder.AddContent(24, group);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(25, StringTable.bhg(-874670441));
            }
        }

        /// <summary>
        /// This runs once per component instance. The fields are not refreshed again while the page
        /// stays open.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // This assignment runs before the await, so the application user is already set when
            // the first render happens during the pending authentication call.
            _ixlalixUser = ApplicationStateService.ApplicationState?.User;
            _user = (await AuthenticationStateProvider.GetAuthenticationStateAsync()).User;
        }
    }
}
