/*
 * Shows one analysis flag, picked by FlagId from the cascaded Flags list, and lets the user mark
 * it resolved or unresolved and hide or show it. The flag is looked up again through
 * FlagViewContainerViewModel.GetFlag each time parameters are set. Each status change first opens
 * FlagNoteDialog. Only a confirmed dialog updates the flag and records a status note through
 * FlagListPane.AddStatusNote, tagged with the current user's name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components;

public partial class Flag
{
    [Inject]
    private IAnalysisService AnalysisService { get; set; } = null!;
    
    [Inject]
    private IJSRuntime JSRuntime { get; set; } = null!;
    
    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;
    
    [Parameter] public int FlagId { get; set; }
    
    [CascadingParameter]
    private List<AnalysisFlagViewModel> Flags { get; set; } = null!;

    private bool IsLoaded = false;

    private AnalysisFlagViewModel? FlagDetails;
    private bool ChangePanelVisible = false;
    private SfDialog? ChangePanel;
    private FlagNoteDialog? FlagNoteDialog;

    protected override async Task OnInitializedAsync()
    {
        IsLoaded = true;
        await Task.CompletedTask;
    }
    
    protected override async Task OnParametersSetAsync()
    {
        if (IsLoaded)
        {
            var viewContainerViewModel = new FlagViewContainerViewModel()
            {
                Flags = Flags
            };
            // Because the lookup runs on every parameter set, a new FlagId or a replaced Flags
            // list updates FlagDetails.
            FlagDetails = viewContainerViewModel.GetFlag(FlagId);
        }

        await Task.CompletedTask;
    }

    private void ShowChangePanel() {
        ChangePanel?.ShowAsync();
        ChangePanelVisible = true;
    }

    private void HideChangePanel() {
        ChangePanel?.HideAsync();
        StateHasChanged();
    }

    private async Task MarkAs(AnalysisFlagViewModel flag, bool resolved) {
        // The dialog returns whether the user confirmed, plus the note they typed. The label
        // passed in tells the dialog which state is being applied.
        var (result, note) = await FlagNoteDialog!.OpenAsync(resolved ? "resolved" : "unresolved");
        if (result) {
            // The flag object is changed in place only after confirmation, so a cancelled dialog
            // leaves it untouched.
            flag.Resolved = resolved;
            var user = await GetCurrentUserAsync();
            FlagListPane.AddStatusNote(flag, user, resolved ? "MarkAsResolved" : "MarkAsUnresolved", note);
            await NotifyAsync();
        }
    }

    private async Task Hide(AnalysisFlagViewModel flag, bool hidden) {
        var (result, note) = await FlagNoteDialog!.OpenAsync(hidden ? "hidden" : "shown");
        if (result) {
            flag.Hidden = hidden;
            var user = await GetCurrentUserAsync();
            FlagListPane.AddStatusNote(flag, user, hidden ? "HideFlag" : "ShowFlag", note);
            await NotifyAsync();
        }
    }

    private async Task NotifyAsync()
    {
        await Task.CompletedTask;
    }

    private async Task<string> GetCurrentUserAsync()
    {
        var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
        // Falls back to "Unknown" when the identity is missing or has no name, so the status note
        // still gets a user string.
        return authState.User.Identity?.Name ?? "Unknown";
    }
}
