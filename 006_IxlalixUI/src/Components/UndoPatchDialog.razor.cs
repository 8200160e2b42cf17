/*
 * Runs an undo of a flag's changes inside a modal dialog and reports each change result as it
 * arrives. Show opens the dialog and resets the progress state. It then reads the async stream
 * from the flag apply service, adds one HTML block per result to content, and re-renders after
 * each block with a short pause. When the stream ends it appends a summary line chosen by whether
 * all, some or none of the results succeeded. Only the all-succeeded case marks the flag
 * unresolved, adds a status note and saves the collector's flags; closing the dialog passes the
 * summary text to OnClose.
 */
using System.Net;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.AppPatch.Changes;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Resources;
using Ixlalix.UI.Resources.Pages.Analyze;

namespace Ixlalix.UI.Components;

public class UndoPatchDialog : ComponentBase
{
    [Inject] private IFlagApplyService flagApplyService { get; set; }
    [Inject] private IAnalysisService analysisService { get; set; }
    [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }

    [Parameter] public AnalysisFlagViewModel Flag { get; set; }
    [Parameter] public string CollectorId { get; set; }
    [Parameter] public EventCallback<string> OnClose { get; set; }

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so Show and OnCloseAsync need the
    /// component to have rendered once before they are called.
    /// </summary>
    private SfDialog dialog;

    /// <summary>
    /// Counts Flag.ChangeResults on every call and serves as the denominator in progressPercent,
    /// while completedChanges counts results read from the undo stream.
    /// </summary>
    private int totalChanges()
    {
        return Flag.ChangeResults.Count();
    }

    /// <summary>
    /// Holds raw HTML that is rendered as markup; per-result text is HTML-encoded in
    /// FormatChangeResult, but summary text is appended from resources as it stands.
    /// </summary>
    private string content = string.Empty;
    private bool inProgress = false;
    /// <summary>
    /// Stays null until a Show call finishes; OnDialogClosedAsync hands this value to OnClose.
    /// </summary>
    private String changeResult;
    private int completedChanges = 0;

    public async Task Show()
    {
        // Resetting before the dialog opens means a repeated Show starts with no output from the
        // previous run.
        inProgress = true;
        content = string.Empty;
        completedChanges = 0;
        await dialog.ShowAsync();

        var changeResults = new List<ChangeResult>();

        await foreach (var result in flagApplyService.UndoChangeAsync(Flag))
        {
            changeResults.Add(result);
            completedChanges++;

            // The div tag opened here is left unfinished; FormatChangeResult appends the
            // background colour and closes the style attribute and the element.
            content +=
                "<div style=\"margin:0.5rem 0;padding:0.5rem;border-radius:4px;" + FormatChangeResult(result);


            // Re-rendering after each result updates the list and the progress bar; the 200 ms
            // delay paces updates, so five results take at least one second.
            StateHasChanged();
            await Task.Delay(200);
        }

        // All returns true on an empty list, so a stream that yields no results takes this branch.
        if (changeResults.All(x => x.IsSuccessful))
        {
            changeResult = ApplyChangesResources.Text_UndoComplete;
            content += "<div style=\"background-color:#e8f5e9;margin:0.5rem 0;padding:0.5rem;border-radius:4px;\">🎉" +
                        changeResult +
                        "</div>";

            // Reopens the flag, records a status note under the signed-in name or "Anonymous" with
            // each successful result on its own line, then saves the flags for CollectorId.
            Flag.Resolved = false;
            var username = (await authenticationStateProvider.GetAuthenticationStateAsync()).User.Identity?.Name ?? "Anonymous";
            var results = string.Join(Environment.NewLine, changeResults.Where(r => r.IsSuccessful).Select(r => r.ToString()));
            FlagListPane.AddStatusNote(Flag, username, "Applied fix:\n" + results, "Fix results");
            await analysisService.SaveFlags(CollectorId);
            StateHasChanged();
        }
        else if (changeResults.Any(x => x.IsSuccessful))
        {
            changeResult = ApplyChangesResources.Text_UndoPartiallyComplete;
            content += "<div style=\"background-color:#fffde7;margin:0.5rem 0;padding:0.5rem;border-radius:4px;\">⚠ " +
                        changeResult +
                        "</div>";
        }
        else
        {
            changeResult = ApplyChangesResources.Text_UndoFailed;
            content += "<div style=\"background-color:#ffebee;margin:0.5rem 0;padding:0.5rem;border-radius:4px;\">⛔ " +
                        changeResult +
                        "</div>";
        }


        // Clearing inProgress hides the progress bar and shows the close button; progressPercent
        // returns 100 from here on.
        inProgress = false;
        StateHasChanged();
    }

    /// <summary>
    /// Example: 2 of 3 changes done gives 2/3 = 0.666…, times 100, truncated by the int cast to 66.
    /// </summary>
    private int progressPercent()
    {
        if (!inProgress)
            return 100;

        return (int)((double)completedChanges / totalChanges() * 100);
    }

    /// <summary>
    /// Wired to the dialog's close event in BuildDialogContent; nothing happens when no handler is
    /// bound to OnClose.
    /// </summary>
    private async Task OnDialogClosedAsync()
    {
        if (OnClose.HasDelegate)
        {
            await OnClose.InvokeAsync(changeResult);
        }
    }

    /// <summary>
    /// Produces the second half of the div begun in Show: green for success, red for failure. The
    /// encoded text cannot add markup to content.
    /// </summary>
    private string FormatChangeResult(ChangeResult result)
    {
        return $"background-color:{(result.IsSuccessful ? "#e8f5e9" : "#ffebee")}\"><h6>⚙️ {WebUtility.HtmlEncode(result.ToString())}</h6></div>";
    }

    /// <summary>
    /// Bound to the button that appears only after the undo has finished.
    /// </summary>
    private async Task OnCloseAsync()
    {
        await dialog.HideAsync();
    }

    /// <summary>
    /// Builds the dialog by hand; sequence numbers stay fixed so Blazor's diff matches frames
    /// across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDialog>(0);
        builder.AddComponentParameter(1, StringTable.bhg(-874727660), true);
        builder.AddComponentParameter(2, StringTable.bhg(-874727609), StringTable.bhg(-874759642));
        builder.AddComponentParameter(3, StringTable.bhg(-874727585), StringTable.bhg(-874759654));
        builder.AddComponentParameter(4, StringTable.bhg(-874728883), false);
        builder.AddComponentParameter(5, StringTable.bhg(-874729500), StringTable.bhg(-874750133));
        builder.AddComponentParameter(6, StringTable.bhg(-874734214), true);
        builder.AddAttribute(7, StringTable.bhg(-874725807), new RenderFragment(BuildDialogContent));
        builder.AddComponentReferenceCapture(35, reference => dialog = (SfDialog)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// While running, shows a message and a linear progress bar ranging from 0 to 100 that is fed
    /// by progressPercent. The accumulated content is always shown; the buttons appear only after
    /// the undo has finished.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogEvents>(8);
        builder.AddComponentParameter(9, StringTable.bhg(-874717057),
            EventCallback.Factory.Create<CloseEventArgs>(this, OnDialogClosedAsync));
        builder.CloseComponent();
        builder.AddMarkupContent(10, StringTable.bhg(-874729517));
        builder.OpenElement(11, StringTable.bhg(-874726976));
        builder.AddAttribute(12, StringTable.bhg(-874726982), StringTable.bhg(-874735909));
        if (inProgress)
        {
            builder.OpenElement(13, StringTable.bhg(-874726976));
            builder.AddAttribute(14, StringTable.bhg(-874726982), StringTable.bhg(-874738967));
            builder.AddContent(15, ApplyChangesResources.Text_UndoInProgress);
            builder.CloseElement();
            builder.AddMarkupContent(16, StringTable.bhg(-874729636));
            builder.OpenComponent<SfProgressBar>(17);
            builder.AddComponentParameter(18, StringTable.bhg(-874726888), ProgressType.Linear);
            builder.AddComponentParameter(19, StringTable.bhg(-874726893), (double)progressPercent());
            builder.AddComponentParameter(20, StringTable.bhg(-874727609), StringTable.bhg(-874734567));
            builder.AddComponentParameter(21, StringTable.bhg(-874713957), 0d);
            builder.AddComponentParameter(22, StringTable.bhg(-874713975), 100d);
            builder.AddComponentParameter(23, StringTable.bhg(-874760507), true);
            builder.AddComponentParameter(24, StringTable.bhg(-874760531), true);
            builder.AddComponentParameter(25, StringTable.bhg(-874727585), StringTable.bhg(-874760548));
            builder.CloseComponent();
        }
        builder.OpenElement(26, StringTable.bhg(-874726976));
        builder.AddAttribute(27, StringTable.bhg(-874726982), StringTable.bhg(-874738967));
        // The MarkupString cast renders content as HTML instead of escaped text.
        builder.AddContent(28, (MarkupString)content);
        builder.CloseElement();
        if (!inProgress)
        {
            builder.OpenComponent<DialogButtons>(29);
            builder.AddAttribute(30, StringTable.bhg(-874725807), new RenderFragment(BuildDialogButtons));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void BuildDialogButtons(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogButton>(31);
        builder.AddComponentParameter(32, StringTable.bhg(-874727719), StringTable.bhg(-874729252));
        builder.AddComponentParameter(33, StringTable.bhg(-874729259), true);
        builder.AddComponentParameter(34, StringTable.bhg(-874729275),
            EventCallback.Factory.Create<MouseEventArgs>(this, OnCloseAsync));
        builder.CloseComponent();
    }
}
