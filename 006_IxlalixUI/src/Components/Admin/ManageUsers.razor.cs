using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Resources.Components;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;

namespace Ixlalix.UI.Components.Admin;

/// <summary>
/// Code-Behind for the ManageUsers.razor component.
/// </summary>
public partial class ManageUsers : ComponentBase {
    [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
    [Inject] private IDataSanitationService DataSanitationService { get; set; } = default!;
    [Inject] private IIxlalixConfigurationService IxlalixConfigurationService { get; set; } = default!;
    [Inject] private ILicenseAdminService LicenseAdminService { get; set; } = default!;
    [Inject] private IApplicationStateService ApplicationStateService { get; set; } = default!;
    [Inject] private IUIUserService UIUserService { get; set; } = default!;

    private bool _isInitialized;
    private IEnumerable<IxlalixUserBase> _users = default!;
    private License.Shared.Model.License.IxlalixLicense? _license;
    private string alertMessage = string.Empty;
    private string _msg = string.Empty;
    private SfGrid<IxlalixUserBase> Grid = default!;
    private string _title = default!;
    private string validationMessage = string.Empty;
    private Syncfusion.Blazor.Popups.SfDialog MessageDialog = default!;
    private bool ShowDialogOnFirstRender;

    protected override async Task OnInitializedAsync() {
        // Guards against reloading and seeding a second time if initialization runs again.
        if (!_isInitialized) {
            _users = await UIUserService.GetUsers();
            // With no stored users, the signed-in user is saved as administrator so the screen is
            // not left without one. If no name is known, the list stays empty.
            if (!_users.Any()) {
                // Add current user as initial Ixlalix UI administrator
                var initialUser = ApplicationStateService?.ApplicationState?.User?.Name;
                if (!string.IsNullOrEmpty(initialUser)) {
                    await UIUserService.SaveUserBase(new IxlalixUserBase {
                        UserId = initialUser,
                        IsAdministrator = true,
                    });
                    _users = await UIUserService.GetUsers();
                    ShowMessage(ManageUsersResources.Label_Info, ManageUsersResources.Text_InitialAdminAdded);
                }
            }
            // The license is read after the user list, so NewUserAllowed compares against the
            // current count.
            _license = LicenseAdminService.GetLicense(false);
            _isInitialized = true;
        }
    }

    private string GetTitle() => _title;

    private void SetInfo(string text) {
        _title = text;
    }

    /// <summary>
    /// Returns the number of used licenses or minus1 if the list of users is not initialized yet.
    /// </summary>
    private int UsedLicenses() => _users?.Count(x => x.IsUser) ?? -1;

    public async Task Cancel() {
        await Grid.CloseEditAsync();
    }

    public async Task Save() {
        await Grid.EndEditAsync();
    }

    public void ActionBeginHandler(ActionEventArgs<IxlalixUserBase> args) {
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Add) {
            // Cancelling at Add stops the new row from opening at all once the licensed user count
            // is reached.
            if (!NewUserAllowed()) {
                args.Cancel = true;
                ShowMessage(ManageUsersResources.Label_Error, ManageUsersResources.Text_UserLimitReached);
            }
        }
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save) {
            // Stops the signed-in user from saving their own row with the administrator flag
            // cleared, so they cannot remove their own admin rights from this screen.
            if (args.RowData.UserId == ApplicationStateService.ApplicationState.User.Name &&
                !args.Data.IsAdministrator) {
                args.Cancel = true;
                ShowMessage(ManageUsersResources.Label_Error, ManageUsersResources.Text_SelfAdmin);
            }
        }
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete) {
            if (args.RowData.IsAdministrator) {
                // Blocks deletion only when this row holds the single remaining administrator.
                // Deleting any of two or more administrators is allowed.
                if (_users.Count(x => x.IsAdministrator) == 1) {
                    args.Cancel = true;
                    ShowMessage(ManageUsersResources.Label_Error, ManageUsersResources.Text_LastAdmin);
                }
            }
        }
        // This check runs even when the last-admin check above has already cancelled. If both
        // apply, the quarantine message replaces the last-admin message in the dialog.
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete) {
            int quarantineDays = 3;
            DateTime lastUsed = args.RowData.LastUsed;
            // DateTime.MinValue marks a user who was never used, and such a user is never held
            // back by the quarantine rule.
            if (lastUsed > DateTime.MinValue) {
                TimeSpan timeSinceLastUsed = DateTime.Now - lastUsed;
                // TimeSpan.Days counts only whole days, so a user last seen 2 days and 23 hours
                // ago still cannot be deleted, while one seen exactly 3 days ago can.
                if (timeSinceLastUsed.Days < quarantineDays) {
                    args.Cancel = true;
                    ShowMessage(ManageUsersResources.Label_Error,
                        string.Format(ManageUsersResources.Text_QuarantinedUser, quarantineDays)
                   );
                }
            }
        }
    }

    public async void ActionCompletedHandler(ActionEventArgs<IxlalixUserBase> args) {
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save) {
            if (args.RowData is not null) {
                try {
                    // Only InvalidOperationException is caught and shown; any other failure is not
                    // reported to the user here.
                    await UIUserService.SaveUserBase(args.RowData);
                }
                catch (InvalidOperationException ex) {
                    ShowMessage("Warning", ex.Message);
                }
            }
        }

        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete) {
            if (args.RowData is not null) {
                try {
                    await UIUserService.DeleteUserBase(args.RowData.Id);
                }
                catch (InvalidOperationException ex) {
                    ShowMessage(ManageUsersResources.Label_Error, ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Sets the title and the message to be shown in the message dialog.
    /// If the dialog is not rendering yet, the 'ShowDialogOnFirstRender' field is set to true to show the dialog in the initial render.
    /// </summary>
    /// <param name="title">The title for the message dialog.</param>
    /// <param name="message">The message to be shown in the dialog.</param>
    private void ShowMessage(string title, string message) {
        _msg = message;
        alertMessage = title;

        // Show the dialog
        if (MessageDialog != null) {
            // The dialog is opened without awaiting so ShowMessage can be called from synchronous
            // grid handlers.
            _ = MessageDialog.ShowAsync();
        } else {
            // If the dialog is not rendering yet, set a field to show it on the first render
            ShowDialogOnFirstRender = true;
        }
    }

    /// <summary>
    /// Checks if a new user can be added based on the In-App license.
    /// </summary>
    private bool NewUserAllowed() {
        // A UserLimit of -1 means no limit. If no license is loaded, comparing against a null
        // limit is false, so adding is refused.
        if (_license?.UserLimit == -1) return true;
        return UsedLicenses() < _license?.UserLimit;
    }

    private string DialogHeader(IxlalixUserBase h) {
        // An empty UserId means the dialog is adding a new row. The button caption is set as a
        // side effect of building the header.
        if (String.IsNullOrEmpty(h.UserId)) {
            SetInfo(ManageUsersResources.Button_Add);
        return ManageUsersResources.Text_AddUser;
        }
        SetInfo(ManageUsersResources.Button_Save);
        return ManageUsersResources.Text_EditUser;
    }

    /// <summary>
    /// Checks the changed user name in the browser.
    /// If the check fails a validation message is shown, otherwise the username will be sanitized.
    /// </summary>
    /// <param name="args">The input change arguments.</param>
    /// <param name="user">The affected user.</param>
    /// <returns>void</returns>
    private async Task OnChange(ChangeEventArgs args, IxlalixUserBase user) {
        string value = args.Value?.ToString() ?? string.Empty;
        // When the browser check returns false, only the validation message is set, and UserId
        // keeps its previous value.
        bool result = await JSRuntime.InvokeAsync<bool>("IsTextInElementInnerHTML", value);
        if (!result) {
            validationMessage = ManageUsersResources.Sanitation_Required;
        } else {
            user.UserId = DataSanitationService.XSSSanitizeData(value);
        }

        StateHasChanged();
    }

    /// <summary>
    /// Checks the user name when the field loses focus.
    /// If the name is changed by the sanitation then a validation message is shown.
    /// </summary>
    /// <param name="args">The input focus event arguments.</param>
    /// <param name="user">The affected user.</param>
    /// <returns>void</returns>
    private async Task OnFocusOut(FocusEventArgs args, IxlalixUserBase user) {
        if (!String.IsNullOrEmpty(user.UserId)) {
            string sanitizedValue = DataSanitationService.XSSSanitizeData(user.UserId);
            // Shows the message only when sanitizing actually changed the name; an unchanged name
            // stays silent.
            if (sanitizedValue != user.UserId) {
                user.UserId = sanitizedValue;
                validationMessage = ManageUsersResources.Sanitation_Required;
                // Runs the re-render through InvokeAsync so it happens on the component's
                // dispatcher.
                await InvokeAsync(StateHasChanged);
            }
        }
    }
}
