/*
 * Shows the details of one selected analysis flag when the panel is visible. The panel has buttons
 * that toggle the flag's resolved and hidden states, a close button, a flag action component and a
 * status history. A toggle first opens a note dialog, which is captured by reference during
 * render. Only when the dialog reports success does the toggle change the flag in place, add a
 * status note with the signed-in user's name and the name the dialog returned, and then save flags
 * for the cascading collector id. Setting resolved clears hidden and setting hidden clears
 * resolved, so these handlers never leave both set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Components;

public class FlagDetailsPanel : ComponentBase
{
    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;

    [Inject]
    private IAnalysisService AnalysisService { get; set; } = null!;

    [CascadingParameter]
    public string? CollectorId { get; set; }

    [Parameter]
    public AnalysisFlagViewModel? SelectedFlag { get; set; }

    [Parameter]
    public bool Show { get; set; }

    [Parameter]
    public EventCallback OnClose { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The dialog is rendered outside the Show check, so the reference capture assigns dlg even
        // while the panel body is not shown.
        builder.OpenComponent<FlagNoteDialog>(0);
        builder.AddComponentReferenceCapture(1, value => dlg = (FlagNoteDialog)value);
        builder.CloseComponent();
        // The panel body needs both Show and a non-null SelectedFlag. Otherwise only the dialog is
        // rendered.
        if (Show && SelectedFlag != null)
        {
            builder.OpenElement(2, StringTable.bhg(-874726976));
            builder.AddAttribute(3, StringTable.bhg(-874726982), StringTable.bhg(-874760615));
            builder.AddAttribute(4, StringTable.bhg(-874733306), StringTable.bhg(-874760626));
            builder.OpenElement(5, StringTable.bhg(-874726976));
            builder.AddAttribute(6, StringTable.bhg(-874726982), StringTable.bhg(-874760656));
            builder.OpenElement(7, StringTable.bhg(-874726976));
            builder.AddAttribute(8, StringTable.bhg(-874726982), StringTable.bhg(-874760698));
            builder.AddMarkupContent(9, StringTable.bhg(-874761733));
            builder.OpenElement(10, StringTable.bhg(-874726976));
            builder.AddAttribute(11, StringTable.bhg(-874726982), StringTable.bhg(-874758615));
            builder.OpenElement(12, StringTable.bhg(-874736067));
            // Each badge is checked on its own, and both show the latest status note as formatted
            // by FlagListPane. A flag loaded with both states set would show both badges.
            if (SelectedFlag.Resolved)
            {
                builder.OpenElement(13, StringTable.bhg(-874741505));
                builder.AddAttribute(14, StringTable.bhg(-874726982), StringTable.bhg(-874761832));
                builder.AddAttribute(15, StringTable.bhg(-874726782), FlagListPane.FormatLatestStatusNote(SelectedFlag));
                builder.CloseElement();
            }
            if (SelectedFlag.Hidden)
            {
                builder.OpenElement(16, StringTable.bhg(-874741505));
                builder.AddAttribute(17, StringTable.bhg(-874726982), StringTable.bhg(-874761876));
                builder.AddAttribute(18, StringTable.bhg(-874726782), FlagListPane.FormatLatestStatusNote(SelectedFlag));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(19, StringTable.bhg(-874729636));
            builder.OpenElement(20, StringTable.bhg(-874726976));
            builder.AddAttribute(21, StringTable.bhg(-874726982), StringTable.bhg(-874761915));
            builder.OpenComponent<SfButton>(22);
            builder.AddComponentParameter(23, StringTable.bhg(-874728474), StringTable.bhg(-874761925));
            // The label and the next parameter are chosen from the current Resolved value, so the
            // button changes as the flag changes.
            builder.AddComponentParameter(24, StringTable.bhg(-874726782), SelectedFlag.Resolved ? StringTable.bhg(-874724619) : StringTable.bhg(-874724642));
            builder.AddComponentParameter(25, StringTable.bhg(-874736619), SelectedFlag.Resolved ? StringTable.bhg(-874758882) : StringTable.bhg(-874758860));
            // The EventCallback is bound to this component, so the panel re-renders once
            // ToggleResolved's task completes, including after a cancelled dialog.
            builder.AddComponentParameter(26, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, ToggleResolved));
            builder.CloseComponent();
            builder.AddMarkupContent(27, StringTable.bhg(-874734587));
            builder.OpenComponent<SfButton>(28);
            builder.AddComponentParameter(29, StringTable.bhg(-874728474), StringTable.bhg(-874761971));
            builder.AddComponentParameter(30, StringTable.bhg(-874726782), SelectedFlag.Hidden ? StringTable.bhg(-874724558) : StringTable.bhg(-874724583));
            builder.AddComponentParameter(31, StringTable.bhg(-874736619), SelectedFlag.Hidden ? StringTable.bhg(-874758997) : StringTable.bhg(-874758980));
            builder.AddComponentParameter(32, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, ToggleHidden));
            builder.CloseComponent();
            builder.AddMarkupContent(33, StringTable.bhg(-874728412));
            builder.OpenComponent<SfButton>(34);
            builder.AddComponentParameter(35, StringTable.bhg(-874728474), StringTable.bhg(-874762009));
            builder.AddComponentParameter(36, StringTable.bhg(-874726782), StringTable.bhg(-874762056));
            builder.AddComponentParameter(37, StringTable.bhg(-874736619), StringTable.bhg(-874758882));
            builder.AddComponentParameter(38, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(39, StringTable.bhg(-874736825));
            builder.OpenElement(40, StringTable.bhg(-874726976));
            builder.AddAttribute(41, StringTable.bhg(-874733306), StringTable.bhg(-874762069));
            // FlagAction gets the cascading CollectorId and the flag. Its completion callback only
            // asks this panel to re-render.
            builder.OpenComponent<FlagAction>(42);
            builder.AddComponentParameter(43, StringTable.bhg(-874733553), CollectorId);
            builder.AddComponentParameter(44, StringTable.bhg(-874759800), SelectedFlag);
            builder.AddComponentParameter(45, StringTable.bhg(-874762115), EventCallback.Factory.Create(this, HandleJobCompleted));
            builder.CloseComponent();
            builder.AddMarkupContent(46, StringTable.bhg(-874729636));
            builder.OpenComponent<FlagStatusHistory>(47);
            builder.AddComponentParameter(48, StringTable.bhg(-874759800), SelectedFlag);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Nothing is initialized here. The panel takes all its state from its parameters and injected
    /// services.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// OnClose is invoked without being awaited. Show is a parameter, so the parent has to hide the
    /// panel.
    /// </summary>
    public void Close()
    {
        OnClose.InvokeAsync();
    }

    /// <summary>
    /// Re-renders so that flag changes made through FlagAction show up in the badges and buttons.
    /// </summary>
    private void HandleJobCompleted()
    {
        StateHasChanged();
    }

    /// <summary>
    /// SelectedFlag is non-null here because the button only renders when a flag is selected. The
    /// negated value is passed, so an unresolved flag is asked to become resolved.
    /// </summary>
    private async Task ToggleResolved()
    {
        await SelectedFlag_Resolved(SelectedFlag!, !SelectedFlag!.Resolved);
    }

    private async Task ToggleHidden()
    {
        await SelectedFlag_Hidden(SelectedFlag!, !SelectedFlag!.Hidden);
    }

    /// <summary>
    /// Set by reference capture in BuildRenderTree. It is used only by the toggle handlers, which
    /// run after that render.
    /// </summary>
    private FlagNoteDialog dlg = null!;
    /// <summary>
    /// The dialog prompt depends on the target state. If the dialog does not succeed, the method
    /// returns with the flag unchanged, no note added and nothing saved. On success the order is:
    /// change the flag, add the note, then save, so the saved state includes both.
    /// </summary>
    private async Task SelectedFlag_Resolved(AnalysisFlagViewModel flag, bool resolved)
    {
        var (success, userFullname) = await dlg.OpenAsync(resolved ? StringTable.bhg(-874724642) : StringTable.bhg(-874724619));
        if (!success)
        {
            return;
        }

        ChangeFlagResolution(flag, resolved);
        var userName = await GetLoggedUserName();
        FlagListPane.AddStatusNote(flag, userName, resolved ? StringTable.bhg(-874724667) : StringTable.bhg(-874738397), userFullname);
        await SaveFlags();
    }

    /// <summary>
    /// A resolution equal to the current one returns at once without touching Hidden. Example: a
    /// hidden, unresolved flag resolved with true ends up Resolved true and Hidden false.
    /// </summary>
    private void ChangeFlagResolution(AnalysisFlagViewModel flag, bool resolved)
    {
        if (flag.Resolved == resolved)
        {
            return;
        }
        flag.Resolved = resolved;
        if (resolved && flag.Hidden)
        {
            flag.Hidden = false;
        }
    }


    /// <summary>
    /// Works like SelectedFlag_Resolved for the hidden state, with its own dialog prompts and note
    /// texts.
    /// </summary>
    private async Task SelectedFlag_Hidden(AnalysisFlagViewModel flag, bool hidden)
    {
        var (success, userFullname) = await dlg.OpenAsync(hidden ? StringTable.bhg(-874724583) : StringTable.bhg(-874724558));
        if (!success)
        {
            return;
        }

        ChangeFlagHidden(flag, hidden);
        var userName = await GetLoggedUserName();
        FlagListPane.AddStatusNote(flag, userName, hidden ? StringTable.bhg(-874735319) : StringTable.bhg(-874724602), userFullname);
        await SaveFlags();
    }

    /// <summary>
    /// Mirrors ChangeFlagResolution. Example: hiding a resolved flag sets Hidden true and Resolved
    /// false, and hiding an already hidden flag changes nothing.
    /// </summary>
    private void ChangeFlagHidden(AnalysisFlagViewModel flag, bool hidden)
    {
        if (flag.Hidden == hidden)
        {
            return;
        }
        flag.Hidden = hidden;
        if (hidden && flag.Resolved)
        {
            flag.Resolved = false;
        }
    }

    /// <summary>
    /// Falls back to a fixed string when the principal has no identity or the identity has no name,
    /// so the status note always gets a user name.
    /// </summary>
    private async Task<string> GetLoggedUserName()
    {
        var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
        var userName = authState.User.Identity?.Name ?? StringTable.bhg(-874724548);
        return userName;
    }

    /// <summary>
    /// Only CollectorId is passed, so the flag's in-place changes must already be made before this
    /// call. CollectorId is assumed to have been cascaded by an ancestor.
    /// </summary>
    private async Task SaveFlags()
    {
        await AnalysisService.SaveFlags(CollectorId!);
    }
}
