using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components;

/// <summary>
/// A Syncfusion modal dialog that asks the user to confirm a flag status change.
/// Hosts an optional multi-line note field that starts empty; the user can fill it in
/// before committing.
/// </summary>
public class FlagNoteDialog : ComponentBase
{
    /// <summary>
    /// Assigned by the reference capture when the dialog first renders; OpenAsync and the button
    /// handlers assume that render has already happened.
    /// </summary>
    private SfDialog? _dialog;
    /// <summary>
    /// A fresh source is made on every open. TrySetResult is used throughout because confirm or
    /// cancel hides the dialog, which can also raise the close event, so a second completion must
    /// be ignored.
    /// </summary>
    private TaskCompletionSource<(bool, string)>? _result;
    private string _note = string.Empty;
    private string _statusChangeLabel = string.Empty;

    /// <summary>
    /// Shows the dialog and waits for the user's response.
    /// <paramref name="statusChangeLabel"/> is a short description of the pending change
    /// (e.g. "Active &#8594; Verified") shown in the dialog.
    /// </summary>
    /// <returns>
    /// A tuple <c>(confirmed, note)</c>:
    /// <list type="bullet">
    ///   <item><description><c>confirmed</c> — <c>true</c> if the user confirmed; <c>false</c> if cancelled or closed.</description></item>
    ///   <item><description><c>note</c> — the trimmed text in the note field at the time of confirmation; empty string when cancelled or closed.</description></item>
    /// </list>
    /// </returns>
    public async Task<(bool Confirmed, string Note)> OpenAsync(string statusChangeLabel)
    {
        _statusChangeLabel = statusChangeLabel;
        // Clears the previous note so each open starts with an empty field.
        _note = string.Empty;
        _result = new TaskCompletionSource<(bool, string)>();
        await InvokeAsync(StateHasChanged);
        // The caller's await resolves only when one of the handlers completes the source, not when
        // the dialog has finished showing.
        await _dialog!.ShowAsync();
        return await _result.Task;
    }

    private async Task ConfirmAsync()
    {
        // Completes before hiding, so the close event raised by hiding cannot replace the result.
        // The note is trimmed here, so "  ok \n" is returned as "ok".
        _result?.TrySetResult((true, _note?.Trim() ?? string.Empty));
        await _dialog!.HideAsync();
    }

    private async Task CancelAsync()
    {
        await _dialog!.HideAsync();
        _result?.TrySetResult((false, string.Empty));
    }

    /// <summary>
    /// Covers closing without the buttons, such as the close icon. If confirm or cancel has already
    /// completed the source, this result is ignored.
    /// </summary>
    private void OnDialogClosed()
    {
        _result?.TrySetResult((false, string.Empty));
    }

    /// <summary>
    /// Keeps _note current on each change so that ConfirmAsync reads the latest text.
    /// </summary>
    private void OnNoteChanged(string value)
    {
        _note = value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDialog>(0);
        builder.AddComponentParameter(1, StringTable.bhg(-874728883), false);
        builder.AddComponentParameter(2, StringTable.bhg(-874727660), true);
        builder.AddComponentParameter(3, StringTable.bhg(-874727585), StringTable.bhg(-874764940));
        builder.AddComponentParameter(4, StringTable.bhg(-874727670), true);
        builder.AddComponentParameter(5, StringTable.bhg(-874727640), false);
        builder.AddComponentParameter(6, StringTable.bhg(-874729500), _statusChangeLabel);
        builder.AddAttribute(7, StringTable.bhg(-874725807), (RenderFragment)BuildDialogContent);
        // The sequence number 33 is the highest in the component, so it stays distinct from the
        // 8–32 used by the nested fragments.
        builder.AddComponentReferenceCapture(33, component => _dialog = (SfDialog)component);
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        // Wires the dialog's close event to OnDialogClosed so that a dismissal still completes the
        // pending task.
        builder.OpenComponent<DialogEvents>(8);
        builder.AddComponentParameter(9, StringTable.bhg(-874717057),
            EventCallback.Factory.Create<CloseEventArgs>(this, OnDialogClosed));
        builder.CloseComponent();
        builder.AddMarkupContent(10, StringTable.bhg(-874729517));
        builder.OpenElement(11, StringTable.bhg(-874726976));
        builder.AddAttribute(12, StringTable.bhg(-874726982), StringTable.bhg(-874735909));
        builder.AddMarkupContent(13, StringTable.bhg(-874764952));
        builder.OpenComponent<SfTextBox>(14);
        builder.AddComponentParameter(15, StringTable.bhg(-874765027), true);
        builder.AddComponentParameter(16, StringTable.bhg(-874726845), StringTable.bhg(-874765043));
        builder.AddComponentParameter(17, StringTable.bhg(-874728474), StringTable.bhg(-874740418));
        builder.AddComponentParameter(18, StringTable.bhg(-874735196), new Dictionary<string, object>
        {
            { StringTable.bhg(-874765061), StringTable.bhg(-874760873) }
        });
        builder.AddComponentParameter(19, StringTable.bhg(-874726893), _note);
        builder.AddComponentParameter(20, StringTable.bhg(-874730234),
            EventCallback.Factory.Create<string>(this, OnNoteChanged));
        // The value expression points at _note so that the text box binds to the same field that
        // OnNoteChanged updates.
        builder.AddComponentParameter(21, StringTable.bhg(-874730255), (Expression<Func<string>>)(() => _note));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(22, StringTable.bhg(-874729517));
        builder.OpenComponent<DialogButtons>(23);
        builder.AddAttribute(24, StringTable.bhg(-874725807), (RenderFragment)BuildDialogButtons);
        builder.CloseComponent();
    }

    private void BuildDialogButtons(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogButton>(25);
        builder.AddComponentParameter(26, StringTable.bhg(-874727719), StringTable.bhg(-874729252));
        builder.AddComponentParameter(27, StringTable.bhg(-874729259), true);
        builder.AddComponentParameter(28, StringTable.bhg(-874729275),
            EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmAsync));
        builder.CloseComponent();
        builder.AddMarkupContent(29, StringTable.bhg(-874728531));
        builder.OpenComponent<DialogButton>(30);
        builder.AddComponentParameter(31, StringTable.bhg(-874727719), StringTable.bhg(-874759224));
        builder.AddComponentParameter(32, StringTable.bhg(-874729275),
            EventCallback.Factory.Create<MouseEventArgs>(this, CancelAsync));
        builder.CloseComponent();
    }
}
