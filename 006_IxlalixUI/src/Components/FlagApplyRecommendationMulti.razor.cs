/*
 * Drives a two-dialog Blazor component that proposes, lets the user adjust, and applies the
 * changes that resolve one analysis flag. Show resets all per-run state and asks IFlagApplyService
 * for proposed changes. For measure or dimension reference flags it first fetches a cohort of
 * library items, ranks it and validates it so one item to keep can be chosen. Picking a different
 * item rebuilds the proposal through RebuildProposal, which uses a version counter to drop stale
 * results. ApplyChanges streams results from the service into a progress log; if any change
 * succeeded it marks the flag resolved and saves flags. The render methods read the shared fields
 * (proposedChanges, isComplete, isExpanded, editContext) to decide which inputs, messages and
 * buttons to draw.
 */
using System.Linq.Expressions;
using Blazored.FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared;
using Ixlalix.Shared.AppPatch;
using Ixlalix.Shared.AppPatch.Changes;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;

namespace Ixlalix.UI.Components;

/// <summary>
/// Show opens the dialog through a reference captured during rendering (DialogProposedChanges), so
/// it must only be called on an instance that has already rendered.
/// </summary>
public class FlagApplyRecommendationMulti : ComponentBase, IDisposable
{
    [Inject]
    private IFlagApplyService FlagApplyService { get; set; } = null!;

    [Inject]
    private IAnalysisService AnalysisService { get; set; } = null!;

    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;

    [Parameter]
    public string? CollectorId { get; set; }

    [Parameter]
    public AnalysisFlagViewModel Flag { get; set; } = null!;

    [Parameter]
    public EventCallback OnClose { get; set; }

    /// <summary>
    /// BuildRenderTree emits nothing until OnInitializedAsync sets this, so the dialogs and their
    /// reference captures only exist from then on.
    /// </summary>
    private bool isInitialized;

    /// <summary>
    /// True only while ApplyChanges is running. It is passed to the second dialog and shows the
    /// applying text under the proposal.
    /// </summary>
    private bool isExpanded;

    /// <summary>
    /// Set after an apply run or after a failure while building the proposal. Once true, radio
    /// buttons and checkboxes are disabled, the Apply/Cancel pair is hidden, and a single close
    /// button with the footer is shown.
    /// </summary>
    private bool isComplete;

    /// <summary>
    /// HTML that ApplyChanges builds up, one "&lt;br&gt;"-prefixed entry per streamed result,
    /// rendered as a MarkupString in the progress dialog.
    /// </summary>
    private string outputLog = string.Empty;

    /// <summary>
    /// Summary shown under the proposal when isComplete is true; it is also rendered as a
    /// MarkupString.
    /// </summary>
    private string outputLogFooter = string.Empty;

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree. Show, Hide and Close all act on it, so
    /// the component must have rendered at least once before they are used.
    /// </summary>
    private SfDialog? DialogProposedChanges;

    /// <summary>
    /// Assigned during rendering whenever a create-measure change is drawn, so it holds the context
    /// from the latest such render; Dispose unsubscribes from whichever instance it holds.
    /// </summary>
    private EditContext? editContext;
    /// <summary>
    /// Only written by Show, which resets it, and by HandleFieldChanged; IsApplyAllowed reads it.
    /// </summary>
    private bool isFormValid = false;

    /// <summary>
    /// Incremented at the start of each RebuildProposal call. A call whose captured number no
    /// longer matches has been superseded and discards its result.
    /// </summary>
    private int proposalVersion;

    private SfDialog? DialogResults;

    /// <summary>
    /// Three states matter to rendering. Null shows the gathering message, a filled sequence shows
    /// the proposal, and an empty array after a failure leaves only the close button and footer.
    /// </summary>
    private IEnumerable<IProposedChange>? proposedChanges;

    /// <summary>
    /// Non-null only for measure reference flags. Holds the cohort sorted by UseCount, highest
    /// first, and drives the measure radio table.
    /// </summary>
    private List<SelectedExpressionView>? measures;

    /// <summary>
    /// Dimension counterpart of measures, non-null only for dimension reference flags.
    /// </summary>
    private List<SelectedDimensionView>? dimensions;

    /// <summary>
    /// LibraryId of the measure to keep. Every radio button in the measure table binds to it
    /// two-way, and GetProposedChangesMasterMeasure copies it into each item's Selected flag.
    /// </summary>
    private string? selectedMeasure;

    private string? selectedDimension;

    /// <summary>
    /// Number of results received from the service during the current ApplyChanges run.
    /// </summary>
    private int progress;

    /// <summary>
    /// Percent of enabled changes that have produced a result, truncated toward zero. For example,
    /// 3 results out of 4 enabled changes give 3 / 4 * 100 = 75, and 1 of 3 gives 33.33, which
    /// becomes 33. Without the double cast, integer division would give 0 until every change had
    /// finished.
    /// </summary>
    private int ProgressPercent => (int)((double)progress / EligibleChangesCount * 100);

    /// <summary>
    /// When no create form was rendered, editContext stays null and applying is allowed without
    /// form validation. Once a form exists, isFormValid must be true. It starts false, is reset in
    /// Show, and is otherwise only set in HandleFieldChanged, so Apply stays disabled until a field
    /// has changed and the whole
    /// form validated.
    /// </summary>
    private bool IsApplyAllowed => editContext == null || isFormValid;

    /// <summary>
    /// Recounted on every read from the current Enabled flags, so unchecking a box before applying
    /// lowers the denominator of ProgressPercent. The null-forgiving operator means it may only be
    /// read once a proposal exists.
    /// </summary>
    private int EligibleChangesCount => proposedChanges!.Count(x => x.Enabled);

    /// <summary>
    /// Starts hiding the proposal dialog without waiting for it, and does nothing if the dialog has
    /// not been captured yet.
    /// </summary>
    public void Hide()
    {
        _ = DialogProposedChanges?.HideAsync();
    }

    /// <summary>
    /// Only sets isInitialized; no data is loaded here, so the dialog content stays empty until
    /// Show is called.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        isInitialized = true;
    }

    /// <summary>
    /// Public entry point: the caller sets Flag and CollectorId, then awaits this to load a fresh
    /// proposal and open the dialog.
    /// </summary>
    public async Task Show()
    {
        try
        {
            // Clears all per-run state first, so a reused component never shows the previous
            // flag's cohort, log or form. selectedMeasure and selectedDimension are not cleared
            // here and are overwritten only when a cohort has items.
            proposedChanges = null;
            measures = null;
            dimensions = null;
            outputLog = string.Empty;
            outputLogFooter = string.Empty;
            isExpanded = false;
            isComplete = false;
            editContext = null;
            isFormValid = false;

            IEnumerable<IProposedChange> changes;

            // Measure reference flags need a choice of which library measure to keep before
            // changes can be proposed, so the cohort is fetched, ranked and validated first.
            if (this.Flag.Type == AnalysisFlagType.MeasureReferenceError ||
                this.Flag.Type == AnalysisFlagType.MeasureReferenceInMasterItemReferenceError)
            {
                // Measure replacement

                try
                {
                    var selectedMeasures = await FlagApplyService.GetMeasureCohort(this.Flag, CollectorId);
                    // Sorting by UseCount descending puts the most-used measure at the top of the
                    // table and makes it the first candidate for preselection. The collection
                    // expression builds a List, which is what makes ForEach and Count available
                    // later.
                    measures = [.. selectedMeasures.OrderByDescending(x => x.UseCount)];
                    // Cohort validation must run before preselection, because preselection reads
                    // each item's StateIsValid.
                    await ValidateState(measures);
                    if (measures.Count > 0)
                    {
                        // Preselects the first valid item in use-count order. With counts 12
                        // (invalid), 7 (valid) and 3 (valid), the 7-use measure is chosen; if none
                        // is valid, selectedMeasure becomes null.
                        selectedMeasure = measures.FirstOrDefault(x => x.StateIsValid)?.LibraryId;
                    }
                }
                catch (Exception ex)
                {
                    // A cohort failure writes the message to both logs and returns before the
                    // dialog is opened, so both the outer catch and ShowAsync are skipped.
                    outputLog = ApplyChangesResources.Error_RetrieveCohorts + ex.Message;
                    outputLogFooter = ApplyChangesResources.Error_RetrieveCohorts + ex.Message;

                    StateHasChanged();
                    return;
                }

                // Builds the proposal from the preselected measure. This call sits outside the
                // inner try, so a failure here reaches the outer catch instead.
                changes = await GetProposedChangesMasterMeasure();
            }
            else if (this.Flag.Type == AnalysisFlagType.DimensionReferenceError ||
                     this.Flag.Type == AnalysisFlagType.DimensionReferenceInMasterItemReferenceError)
            {
                // Dimension replacement

                try
                {
                    // Same sequence as the measure branch: fetch, rank by UseCount, validate, then
                    // preselect the first valid dimension.
                    var selectedDimensions = await FlagApplyService.GetDimensionCohort(this.Flag, CollectorId);
                    dimensions = [.. selectedDimensions.OrderByDescending(x => x.UseCount)];
                    await ValidateState(dimensions);
                    if (dimensions.Count > 0)
                    {
                        selectedDimension = dimensions.FirstOrDefault(x => x.StateIsValid)?.LibraryId;
                    }
                }
                catch (Exception ex)
                {
                    outputLog = ApplyChangesResources.Error_RetrieveCohorts + ex.Message;
                    outputLogFooter = ApplyChangesResources.Error_RetrieveCohorts + ex.Message;

                    StateHasChanged();
                    return;
                }

                changes = await GetProposedChangesMasterDimension();
            }
            else
            {
                // Other flag types need no user choice and get their proposal directly.
                changes = await FlagApplyService.GetProposedChanges(this.Flag, CollectorId);
            }

            // Validation sets each change's Enabled flag before the proposal is stored in the
            // field, so the first render already shows only valid changes checked.
            await ValidateState(changes);
            proposedChanges = changes;
            StateHasChanged();
        }
        catch (Exception ex)
        {
            // Any other failure still opens the dialog. With isComplete set and an empty proposal,
            // the render shows only the close button and this message as the footer.
            outputLog = ex.Message;
            outputLogFooter = ex.Message;
            isComplete = true;
            proposedChanges = [];
            StateHasChanged();
        }

        // Reached after success or after the outer catch, but not after a cohort failure, which
        // returns earlier.
        await DialogProposedChanges!.ShowAsync();
    }

    /// <summary>
    /// The service call must come first because Enabled is copied from StateIsValid afterwards. A
    /// change whose current state does not match therefore starts unchecked.
    /// </summary>
    private async Task ValidateState(IEnumerable<IProposedChange> proposedChanges)
    {
        await FlagApplyService.ValidateState(proposedChanges);
        foreach (var change in proposedChanges)
        {
            change.Enabled = change.StateIsValid;
        }
    }

    /// <summary>
    /// Cohort validation is left entirely to the service; afterwards the radio table reads each
    /// item's StateIsValid and StateValidationMessage.
    /// </summary>
    private async Task ValidateState(IEnumerable<SelectedExpressionView> measures)
    {
        await FlagApplyService.ValidateState(measures, CollectorId);
    }

    private async Task ValidateState(IEnumerable<SelectedDimensionView> dimensions)
    {
        await FlagApplyService.ValidateState(dimensions, CollectorId);
    }

    /// <summary>
    /// Marks every item whose LibraryId equals selectedMeasure as Selected and passes the whole
    /// cohort to the service. The service learns the choice through these Selected flags rather
    /// than through a separate argument.
    /// </summary>
    private async Task<IEnumerable<IProposedChange>> GetProposedChangesMasterMeasure()
    {
        measures!.ForEach(x => x.Selected = x.LibraryId == selectedMeasure);

        return await FlagApplyService.GetProposedChangesMasterMeasure(this.Flag, CollectorId, measures!);
    }

    /// <summary>
    /// Dimension counterpart of GetProposedChangesMasterMeasure, keyed on selectedDimension.
    /// </summary>
    private async Task<IEnumerable<IProposedChange>> GetProposedChangesMasterDimension()
    {
        dimensions!.ForEach(x => x.Selected = x.LibraryId == selectedDimension);

        return await FlagApplyService.GetProposedChangesMasterDimension(this.Flag, CollectorId, dimensions!);
    }

    /// <summary>
    /// Clearing the proposal first makes the next render show the gathering message while the new
    /// proposal is built. The args are not read; the choice comes from selectedMeasure.
    /// </summary>
    private async void OnSelectedMeasureChanged(ChangeArgs<string> args)
    {
        proposedChanges = null;
        await RebuildProposal(GetProposedChangesMasterMeasure);
    }

    /// <summary>
    /// Same as OnSelectedMeasureChanged, but rebuilds from the dimension cohort.
    /// </summary>
    private async void OnSelectedDimensionChanged(ChangeArgs<string> args)
    {
        proposedChanges = null;
        await RebuildProposal(GetProposedChangesMasterDimension);
    }

    /// <summary>
    /// Only the latest selection's proposal is kept, and a failure is shown instead of escaping
    /// the event handler.
    /// </summary>
    private async Task RebuildProposal(Func<Task<IEnumerable<IProposedChange>>> getChanges)
    {
        // Example: choosing A takes version 1, then choosing B takes version 2 before A's call
        // returns. A's continuation sees 1 != 2 and leaves, so only B's proposal or error is
        // shown.
        var version = ++proposalVersion;
        try
        {
            var changes = await getChanges();
            await ValidateState(changes);
            // The check comes after validation, so an older call that finishes its validation
            // later than a newer one is still dropped.
            if (version != proposalVersion)
            {
                return;
            }

            proposedChanges = changes;
        }
        catch (Exception ex)
        {
            // A superseded call's failure is ignored as well, so an error from an old selection
            // cannot overwrite a newer proposal.
            if (version != proposalVersion)
            {
                return;
            }

            // A failure in the current call ends the run the same way a failure in Show does:
            // isComplete plus an empty proposal leave only the footer and close button.
            outputLog = ex.Message;
            outputLogFooter = ex.Message;
            isComplete = true;
            proposedChanges = [];
        }

        // Superseded calls return before reaching this, so only the latest call triggers a render.
        StateHasChanged();
    }

    private async Task ApplyChanges()
    {
        // isExpanded drives the applying text and the progress dialog. progress and outputLog
        // restart so each run's percent and log begin at zero.
        isExpanded = true;
        progress = 0;
        var changeResults = new List<ChangeResult>();
        outputLog = string.Empty;

        // A deferred query that is not materialised, so the Enabled flags are read when it is
        // enumerated.
        var enabledChanges = proposedChanges!.Where(x => x.Enabled);

        try
        {
            // Results arrive one at a time. Each one is logged and rendered immediately, then the
            // loop waits 200 ms before pulling the next result.
            await foreach (var item in FlagApplyService.ApplyChangesAsync(enabledChanges!))
            {
                changeResults.Add(item);
                progress += 1;
                outputLog += "<br>" + GetResultsText(item);
                StateHasChanged();
                await Task.Delay(200);
            }
        }
        catch (Exception ex)
        {
            // A failure of the stream itself is recorded as one extra result carrying only the
            // message, so it takes part in the success checks below.
            changeResults.Add(new ChangeResult(null!, null!)
            {
                ErrorMessage = ex.Message
            });
        }

        // A single success is enough to mark the whole flag resolved. In that case the flag keeps
        // only the successful results, replacing any earlier list, gets a status note with the
        // user's name ("Unknown" when the identity has no name), and the collector's flags are
        // saved.
        if (changeResults.Any(x => x.IsSuccessful))
        {
            Flag.ChangeResults = [.. changeResults.Where(x => x.IsSuccessful)];
            Flag.Resolved = true;

            var user = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var username = user.User.Identity?.Name ?? "Unknown";
            // One line per successful result, joined with the platform newline.
            var changeResultsText = string.Join(Environment.NewLine, Flag.ChangeResults.Select(r => r.ToString()));
            FlagListPane.AddStatusNote(Flag, username, $"Resolutions:{Environment.NewLine}" + changeResultsText, "Resolved");
            await AnalysisService.SaveFlags(CollectorId!);
        }

        // All results successful gives the complete text, some gives partial, and none gives
        // failed. With no results at all, All returns true on the empty list, so the complete text
        // is shown, while the Any check above stays false and nothing is saved.
        if (changeResults.All(x => x.IsSuccessful))
        {
            outputLogFooter = $"<br /><strong>{ApplyChangesResources.Text_ApplyComplete}</strong><br />";
        }
        else if (changeResults.Any(x => x.IsSuccessful))
        {
            outputLogFooter = $"<br /><strong>{ApplyChangesResources.Text_ApplyPartiallyComplete}</strong><br />";
        }
        else
        {
            outputLogFooter = $"<br /><strong>{ApplyChangesResources.Text_ApplyFailed}</strong><br />";
        }

        // isExpanded is cleared only after the save, so the applying text stays visible while
        // flags are written. No StateHasChanged call is needed here because the EventCallback that
        // invoked this method re-renders when the task completes.
        isExpanded = false;
        isComplete = true;
    }

    /// <summary>
    /// Hides the proposal dialog; OnBeforeClose then notifies the parent.
    /// </summary>
    private async Task Close()
    {
        await DialogProposedChanges!.HideAsync();
    }

    /// <summary>
    /// Called from the dialog's before-close event, so the parent is told about a close whichever
    /// button triggered it; the returned task is not awaited.
    /// </summary>
    private void OnBeforeClose()
    {
        OnClose.InvokeAsync();
    }

    /// <summary>
    /// Revalidates the whole form on every field change, so isFormValid reflects all fields, not
    /// just the one that changed. The null-forgiving operator relies on this handler only being
    /// attached right after editContext is assigned.
    /// </summary>
    private void HandleFieldChanged(object? sender, FieldChangedEventArgs args)
    {
        isFormValid = editContext!.Validate();
    }

    /// <summary>
    /// Maps a change to a status flag and message for display. Before applying, an already-applied
    /// change is shown as fine with a note, a state mismatch as failed, and anything else with no
    /// message. After applying, a success shows the applied time and a failure shows the error
    /// message.
    /// </summary>
    private (bool, string) ValidateResult(IProposedChange proposedChange)
    {
        if (proposedChange.ChangeResult == null)
        {
            if (proposedChange.IsAlreadyUpdated)
            {
                return (true, ApplyChangesResources.Text_ChangeAlreadyApplied);
            }

            return !proposedChange.StateIsValid
                ? (false, ApplyChangesResources.Text_UnexpectedCurrentValue)
                : (true, string.Empty);
        }

        return proposedChange.ChangeResult.IsSuccessful
            ? (true, $"{ApplyChangesResources.Label_Applied}: {proposedChange.ChangeResult.AppliedTime}")
            : ((false, ApplyChangesResources.Label_Error + ": " + proposedChange.ChangeResult.ErrorMessage));
    }

    private string GetResultsText(ChangeResult r)
    {
        // The text is HTML because outputLog is rendered as a MarkupString. The result's ToString
        // text is HTML-encoded before it is inserted.
        return "<strong>" + (r.IsSuccessful ? ApplyChangesResources.Label_Success : ApplyChangesResources.Label_Fail) + "</strong>&nbsp;" + System.Net.WebUtility.HtmlEncode(r.ToString()) + "&nbsp;";
    }

    /// <summary>
    /// Detaches the handler from the edit context held at disposal time.
    /// </summary>
    public void Dispose()
    {
        if (editContext != null)
        {
            editContext.OnFieldChanged -= HandleFieldChanged;
        }
    }

    /// <summary>
    /// Sequence numbers are constants so Blazor's diff can match nodes across renders. Each number
    /// must stay unique within its builder, and loops and branches reuse the same numbers on every
    /// pass.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (isInitialized)
        {
            // First dialog: holds the proposal, built by RenderProposedChangesContent.
            builder.OpenComponent<SfDialog>(0);
            builder.AddComponentParameter(1, StringTable.bhg(-874728883), false);
            builder.AddComponentParameter(2, StringTable.bhg(-874727609), StringTable.bhg(-874728079));
            builder.AddComponentParameter(3, StringTable.bhg(-874727585), StringTable.bhg(-874735658));
            builder.AddComponentParameter(4, StringTable.bhg(-874727640), true);
            builder.AddComponentParameter(5, StringTable.bhg(-874727660), true);
            builder.AddComponentParameter(6, StringTable.bhg(-874734214), true);
            builder.AddComponentParameter(7, StringTable.bhg(-874720119), new[] { ResizeDirection.All });
            builder.AddComponentParameter(8, StringTable.bhg(-874734174), true);
            builder.AddAttribute(9, StringTable.bhg(-874725807), new RenderFragment(RenderProposedChangesContent));
            // Captures the dialog instance that Show, Hide and Close use.
            builder.AddComponentReferenceCapture(299, reference => DialogProposedChanges = (SfDialog)reference);
            builder.CloseComponent();
            builder.AddMarkupContent(300, StringTable.bhg(-874729517));
            // Second dialog: shows the progress bar and live log. isExpanded is one of its
            // parameters, so it follows an apply run.
            builder.OpenComponent<SfDialog>(301);
            builder.AddComponentParameter(302, StringTable.bhg(-874727660), true);
            builder.AddComponentParameter(303, StringTable.bhg(-874727609), StringTable.bhg(-874759642));
            builder.AddComponentParameter(304, StringTable.bhg(-874727585), StringTable.bhg(-874759654));
            builder.AddComponentParameter(305, StringTable.bhg(-874728883), isExpanded);
            builder.AddComponentParameter(306, StringTable.bhg(-874729500), StringTable.bhg(-874759666));
            builder.AddComponentParameter(307, StringTable.bhg(-874734214), true);
            builder.AddAttribute(308, StringTable.bhg(-874725807), new RenderFragment(RenderProgressContent));
            builder.AddComponentReferenceCapture(329, reference => DialogResults = (SfDialog)reference);
            builder.CloseComponent();
        }
    }

    private void RenderProposedChangesContent(RenderTreeBuilder builder)
    {
        // Wires the dialog's before-close event to OnBeforeClose.
        builder.OpenComponent<DialogEvents>(10);
        builder.AddComponentParameter(11, StringTable.bhg(-874728102), EventCallback.Factory.Create<BeforeCloseEventArgs>(this, OnBeforeClose));
        builder.CloseComponent();
        builder.AddMarkupContent(12, StringTable.bhg(-874728531));
        builder.OpenComponent<DialogTemplates>(13);
        builder.AddAttribute(14, StringTable.bhg(-874729500), new RenderFragment(RenderHeader));
        builder.CloseComponent();
        builder.AddMarkupContent(27, StringTable.bhg(-874728531));
        // A warning message rendered at the top of every proposal.
        builder.OpenComponent<SfMessage>(28);
        builder.AddComponentParameter(29, StringTable.bhg(-874760716), MessageSeverity.Warning);
        builder.AddComponentParameter(30, StringTable.bhg(-874727640), true);
        builder.AddAttribute(31, StringTable.bhg(-874725807), new RenderFragment(content =>
        {
            content.AddContent(32, ApplyChangesResources.Text_ApplyRecoveryWarning);
        }));
        builder.CloseComponent();

        // The measure table appears only for measure reference flags, because measures stays null
        // otherwise.
        if (measures != null)
        {
            builder.OpenElement(33, StringTable.bhg(-874726976));
            builder.AddAttribute(34, StringTable.bhg(-874726982), StringTable.bhg(-874760725));
            builder.OpenElement(35, StringTable.bhg(-874730179));
            builder.AddContent(36, ApplyChangesResources.Label_SelectMeasureToKeep);
            builder.CloseElement();
            builder.AddMarkupContent(37, StringTable.bhg(-874728412));
            builder.OpenElement(38, StringTable.bhg(-874729285));
            builder.AddAttribute(39, StringTable.bhg(-874726982), StringTable.bhg(-874738181));
            builder.OpenElement(40, StringTable.bhg(-874730960));
            builder.OpenElement(41, StringTable.bhg(-874728460));
            builder.AddMarkupContent(42, StringTable.bhg(-874760745));
            builder.OpenElement(43, StringTable.bhg(-874729961));
            builder.AddAttribute(44, StringTable.bhg(-874713028), StringTable.bhg(-874760805));
            builder.AddContent(45, MetaPropertyResources.Expression_Label_Label);
            builder.CloseElement();
            builder.AddMarkupContent(46, StringTable.bhg(-874727537));
            builder.OpenElement(47, StringTable.bhg(-874729961));
            builder.AddAttribute(48, StringTable.bhg(-874713028), StringTable.bhg(-874760819));
            builder.AddContent(49, MetaPropertyResources.Expression_UseCount_Label);
            builder.CloseElement();
            builder.AddMarkupContent(50, StringTable.bhg(-874727537));
            builder.OpenElement(51, StringTable.bhg(-874729961));
            builder.AddContent(52, MetaPropertyResources.Expression_Description_Label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, StringTable.bhg(-874729153));
            builder.OpenElement(54, StringTable.bhg(-874729472));

            // One row per cohort item, in use-count order.
            foreach (var measure in measures)
            {
                builder.OpenElement(55, StringTable.bhg(-874728460));
                builder.OpenElement(56, StringTable.bhg(-874728467));
                builder.OpenComponent<SfRadioButton<string>>(57);
                builder.AddComponentParameter(58, StringTable.bhg(-874735403), StringTable.bhg(-874760825));
                builder.AddComponentParameter(59, StringTable.bhg(-874727435), string.Empty);
                builder.AddComponentParameter(60, StringTable.bhg(-874726893), measure.LibraryId);
                // An item cannot be picked once a run is complete or when its own state is
                // invalid.
                builder.AddComponentParameter(61, StringTable.bhg(-874735635), isComplete || !measure.StateIsValid);
                // Change runs the rebuild; the next three parameters form a two-way binding to
                // selectedMeasure.
                builder.AddComponentParameter(62, StringTable.bhg(-874727523), EventCallback.Factory.Create<ChangeArgs<string>>(this, OnSelectedMeasureChanged));
                builder.AddComponentParameter(63, StringTable.bhg(-874710507), selectedMeasure);
                builder.AddComponentParameter(64, StringTable.bhg(-874710517), EventCallback.Factory.Create<string>(this, value => selectedMeasure = value));
                builder.AddComponentParameter(65, StringTable.bhg(-874711568), (Expression<Func<string?>>)(() => selectedMeasure));
                builder.CloseComponent();
                builder.AddMarkupContent(66, StringTable.bhg(-874737782));
                builder.OpenElement(67, StringTable.bhg(-874726724));
                builder.AddAttribute(68, StringTable.bhg(-874726982), StringTable.bhg(-874760851));
                builder.AddContent(69, measure.LibraryId);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(70, StringTable.bhg(-874734879));
                builder.OpenElement(71, StringTable.bhg(-874728467));
                builder.AddContent(72, measure.Label);
                builder.CloseElement();
                builder.AddMarkupContent(73, StringTable.bhg(-874734879));
                builder.OpenElement(74, StringTable.bhg(-874728467));
                builder.AddContent(75, measure.UseCount);
                builder.CloseElement();
                builder.AddMarkupContent(76, StringTable.bhg(-874734879));
                builder.OpenElement(77, StringTable.bhg(-874728467));
                builder.AddContent(78, measure.Description);
                builder.CloseElement();
                builder.CloseElement();

                // Invalid items get an extra row, placed under the item's own row, giving the
                // reason.
                if (!measure.StateIsValid)
                {
                    builder.OpenElement(79, StringTable.bhg(-874728460));
                    builder.OpenElement(80, StringTable.bhg(-874728467));
                    builder.AddAttribute(81, StringTable.bhg(-874760863), StringTable.bhg(-874760873));
                    builder.OpenElement(82, StringTable.bhg(-874726724));
                    builder.AddAttribute(83, StringTable.bhg(-874726982), StringTable.bhg(-874760881));
                    builder.AddContent(84, measure.StateValidationMessage);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // The dimension table mirrors the measure table, reading from dimensions and
        // selectedDimension.
        if (dimensions != null)
        {
            builder.OpenElement(85, StringTable.bhg(-874726976));
            builder.AddAttribute(86, StringTable.bhg(-874726982), StringTable.bhg(-874760725));
            builder.OpenElement(87, StringTable.bhg(-874730179));
            builder.AddContent(88, ApplyChangesResources.Label_SelectDimensionToKeep);
            builder.CloseElement();
            builder.AddMarkupContent(89, StringTable.bhg(-874728412));
            builder.OpenElement(90, StringTable.bhg(-874729285));
            builder.AddAttribute(91, StringTable.bhg(-874726982), StringTable.bhg(-874738181));
            builder.OpenElement(92, StringTable.bhg(-874730960));
            builder.OpenElement(93, StringTable.bhg(-874728460));
            builder.AddMarkupContent(94, StringTable.bhg(-874760745));
            builder.OpenElement(95, StringTable.bhg(-874729961));
            builder.AddAttribute(96, StringTable.bhg(-874713028), StringTable.bhg(-874760805));
            builder.AddContent(97, MetaPropertyResources.Dimension_Label_Label);
            builder.CloseElement();
            builder.AddMarkupContent(98, StringTable.bhg(-874727537));
            builder.OpenElement(99, StringTable.bhg(-874729961));
            builder.AddAttribute(100, StringTable.bhg(-874713028), StringTable.bhg(-874760819));
            builder.AddContent(101, MetaPropertyResources.Dimension_UseCount_Label);
            builder.CloseElement();
            builder.AddMarkupContent(102, StringTable.bhg(-874727537));
            builder.OpenElement(103, StringTable.bhg(-874729961));
            builder.AddContent(104, MetaPropertyResources.Dimension_Description_Label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(105, StringTable.bhg(-874729153));
            builder.OpenElement(106, StringTable.bhg(-874729472));

            foreach (var dimension in dimensions)
            {
                builder.OpenElement(107, StringTable.bhg(-874728460));
                builder.OpenElement(108, StringTable.bhg(-874728467));
                builder.OpenComponent<SfRadioButton<string>>(109);
                builder.AddComponentParameter(110, StringTable.bhg(-874735403), StringTable.bhg(-874760825));
                builder.AddComponentParameter(111, StringTable.bhg(-874727435), string.Empty);
                builder.AddComponentParameter(112, StringTable.bhg(-874726893), dimension.LibraryId);
                // Same disabling rule as for measures.
                builder.AddComponentParameter(113, StringTable.bhg(-874735635), isComplete || !dimension.StateIsValid);
                builder.AddComponentParameter(114, StringTable.bhg(-874727523), EventCallback.Factory.Create<ChangeArgs<string>>(this, OnSelectedDimensionChanged));
                builder.AddComponentParameter(115, StringTable.bhg(-874710507), selectedDimension);
                builder.AddComponentParameter(116, StringTable.bhg(-874710517), EventCallback.Factory.Create<string>(this, value => selectedDimension = value));
                builder.AddComponentParameter(117, StringTable.bhg(-874711568), (Expression<Func<string?>>)(() => selectedDimension));
                builder.CloseComponent();
                builder.AddMarkupContent(118, StringTable.bhg(-874737782));
                builder.OpenElement(119, StringTable.bhg(-874726724));
                builder.AddAttribute(120, StringTable.bhg(-874726982), StringTable.bhg(-874760851));
                builder.AddContent(121, dimension.LibraryId);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(122, StringTable.bhg(-874734879));
                builder.OpenElement(123, StringTable.bhg(-874728467));
                builder.AddContent(124, dimension.Label);
                builder.CloseElement();
                builder.AddMarkupContent(125, StringTable.bhg(-874734879));
                builder.OpenElement(126, StringTable.bhg(-874728467));
                builder.AddContent(127, dimension.UseCount);
                builder.CloseElement();
                builder.AddMarkupContent(128, StringTable.bhg(-874734879));
                builder.OpenElement(129, StringTable.bhg(-874728467));
                builder.AddContent(130, dimension.Description);
                builder.CloseElement();
                builder.CloseElement();

                if (!dimension.StateIsValid)
                {
                    builder.OpenElement(131, StringTable.bhg(-874728460));
                    builder.OpenElement(132, StringTable.bhg(-874728467));
                    builder.AddAttribute(133, StringTable.bhg(-874760863), StringTable.bhg(-874760873));
                    builder.OpenElement(134, StringTable.bhg(-874726724));
                    builder.AddAttribute(135, StringTable.bhg(-874726982), StringTable.bhg(-874760881));
                    builder.AddContent(136, dimension.StateValidationMessage);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Null while loading, in which case the else branch shows the gathering message instead.
        if (proposedChanges != null)
        {
            builder.OpenElement(137, StringTable.bhg(-874726976));
            builder.AddAttribute(138, StringTable.bhg(-874726982), StringTable.bhg(-874760725));
            builder.AddAttribute(139, StringTable.bhg(-874728002), StringTable.bhg(-874760906));
            builder.AddMarkupContent(140, StringTable.bhg(-874760931));

            // The three checks below are separate if statements, so a change that matches more
            // than one pattern renders each matching block.
            foreach (var change in proposedChanges)
            {
                // A measure that is to be created needs a name typed by the user, so it gets its
                // own form.
                if (change is ProposedMeasureChange { ChangeType: ProposedMeasureChange.MeasureChangeType.Create } measureChange)
                {
                    // Each render that reaches this line creates a fresh EditContext over the
                    // change and attaches HandleFieldChanged, so the field holds the context from
                    // the latest render.
                    editContext = new EditContext(measureChange);
                    editContext.OnFieldChanged += HandleFieldChanged;
                    builder.OpenComponent<EditForm>(141);
                    builder.AddComponentParameter(142, StringTable.bhg(-874740500), editContext);
                    builder.AddComponentParameter(143, StringTable.bhg(-874760975), StringTable.bhg(-874760992));
                    builder.AddAttribute(144, StringTable.bhg(-874725807), new RenderFragment<EditContext>(context => form =>
                    {
                        // FluentValidationValidator supplies the rules that editContext.Validate()
                        // checks.
                        form.OpenComponent<FluentValidationValidator>(145);
                        form.CloseComponent();
                        form.AddMarkupContent(146, StringTable.bhg(-874734879));
                        form.OpenElement(147, StringTable.bhg(-874726976));
                        form.AddAttribute(148, StringTable.bhg(-874726982), StringTable.bhg(-874735808));
                        form.AddMarkupContent(149, StringTable.bhg(-874759235));
                        form.OpenComponent<SfTextBox>(150);
                        form.AddComponentParameter(151, StringTable.bhg(-874726873), StringTable.bhg(-874759269));
                        form.AddComponentParameter(152, StringTable.bhg(-874726845), StringTable.bhg(-874759292));
                        form.AddComponentParameter(153, StringTable.bhg(-874726893), measureChange.ObjectName);
                        // Two-way binding to ObjectName on the change object itself.
                        form.AddComponentParameter(154, StringTable.bhg(-874730234), EventCallback.Factory.Create<string>(this, value => measureChange.ObjectName = value));
                        form.AddComponentParameter(155, StringTable.bhg(-874730255), (Expression<Func<string>>)(() => measureChange.ObjectName));
                        form.CloseComponent();
                        form.AddMarkupContent(156, StringTable.bhg(-874737782));
                        form.OpenComponent<ValidationMessage<string>>(157);
                        form.AddComponentParameter(158, nameof(ValidationMessage<string>.For), (Expression<Func<string>>)(() => measureChange.ObjectName));
                        form.CloseComponent();
                        form.CloseElement();

                        // This prompt stays visible until HandleFieldChanged has found the whole
                        // form valid.
                        if (!isFormValid)
                        {
                            form.OpenElement(159, StringTable.bhg(-874726976));
                            form.AddAttribute(160, StringTable.bhg(-874726982), StringTable.bhg(-874732053));
                            form.AddContent(161, ApplyChangesResources.Text_EnterRequiredFields);
                            form.AddContent(162, StringTable.bhg(-874739503));
                            form.CloseElement();
                        }

                        form.OpenElement(163, StringTable.bhg(-874726976));
                        // Status line from ValidateResult for this change.
                        var (isValid, message) = ValidateResult(change);
                        form.OpenElement(164, StringTable.bhg(-874726724));
                        form.AddAttribute(165, StringTable.bhg(-874726982), StringTable.bhg(-874759332) + (isValid ? StringTable.bhg(-874732075) : StringTable.bhg(-874732053)));
                        form.AddContent(166, message);
                        form.CloseElement();
                        form.CloseElement();
                    }));
                    builder.CloseComponent();
                }

                // Object changes get a checkbox plus a table of property edits.
                if (change is ProposedObjectChange objectChange)
                {
                    builder.OpenElement(167, StringTable.bhg(-874726976));
                    builder.AddAttribute(168, StringTable.bhg(-874726982), StringTable.bhg(-874761020));

                    // Only a valid change gets a bound checkbox. An invalid one gets a disabled,
                    // unbound box, so its Enabled flag, left false by ValidateState, cannot be
                    // switched on.
                    if (change.StateIsValid)
                    {
                        builder.OpenComponent<SfCheckBox<bool>>(169);
                        builder.AddComponentParameter(170, StringTable.bhg(-874727435), string.Empty);
                        builder.AddComponentParameter(171, StringTable.bhg(-874735635), isComplete);
                        // These three parameters bind the checkbox to change.Enabled in both
                        // directions.
                        builder.AddComponentParameter(172, StringTable.bhg(-874710507), change.Enabled);
                        builder.AddComponentParameter(173, StringTable.bhg(-874710517), EventCallback.Factory.Create<bool>(this, value => change.Enabled = value));
                        builder.AddComponentParameter(174, StringTable.bhg(-874711568), (Expression<Func<bool>>)(() => change.Enabled));
                        // Keyed by ObjectId so Blazor reuses the right checkbox when the list
                        // changes.
                        builder.SetKey(change.ObjectId);
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.OpenComponent<SfCheckBox<bool>>(175);
                        builder.AddComponentParameter(176, StringTable.bhg(-874727435), string.Empty);
                        builder.AddComponentParameter(177, StringTable.bhg(-874735635), true);
                        builder.SetKey(change.ObjectId);
                        builder.CloseComponent();
                    }

                    builder.OpenElement(178, StringTable.bhg(-874726724));
                    builder.AddAttribute(179, StringTable.bhg(-874726982), StringTable.bhg(-874761038));
                    builder.AddContent(180, StringTable.bhg(-874761066));
                    builder.AddContent(181, change.ObjectName);
                    builder.CloseElement();
                    builder.AddMarkupContent(182, StringTable.bhg(-874727537));
                    builder.OpenElement(183, StringTable.bhg(-874729285));
                    builder.AddAttribute(184, StringTable.bhg(-874726982), StringTable.bhg(-874738181));
                    builder.OpenElement(185, StringTable.bhg(-874730960));
                    builder.OpenElement(186, StringTable.bhg(-874728460));
                    builder.OpenElement(187, StringTable.bhg(-874729961));
                    builder.AddContent(188, ApplyChangesResources.Label_Property);
                    builder.CloseElement();
                    builder.AddMarkupContent(189, StringTable.bhg(-874741329));
                    builder.OpenElement(190, StringTable.bhg(-874729961));
                    builder.AddContent(191, ApplyChangesResources.Label_ExpectedValue);
                    builder.CloseElement();
                    builder.AddMarkupContent(192, StringTable.bhg(-874741329));
                    builder.OpenElement(193, StringTable.bhg(-874729961));
                    builder.AddContent(194, ApplyChangesResources.Label_ActualValue);
                    builder.CloseElement();
                    builder.AddMarkupContent(195, StringTable.bhg(-874741329));
                    builder.OpenElement(196, StringTable.bhg(-874729961));
                    builder.AddContent(197, ApplyChangesResources.Label_TargetValue);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(198, StringTable.bhg(-874734879));
                    builder.OpenElement(199, StringTable.bhg(-874729472));

                    // One row per property: path, expected value, actual value with an indicator
                    // whose class depends on IsExpected, and target value. Each is followed by a
                    // row with the status of the whole change.
                    foreach (var propertyChange in objectChange.PropertyChanges)
                    {
                        builder.OpenElement(200, StringTable.bhg(-874728460));
                        builder.OpenElement(201, StringTable.bhg(-874728467));
                        builder.AddAttribute(202, StringTable.bhg(-874713028), StringTable.bhg(-874760819));
                        builder.AddContent(203, propertyChange.PathLabel);
                        builder.CloseElement();
                        builder.AddMarkupContent(204, StringTable.bhg(-874741618));
                        builder.OpenElement(205, StringTable.bhg(-874728467));
                        builder.AddAttribute(206, StringTable.bhg(-874713028), StringTable.bhg(-874761083));
                        builder.AddContent(207, propertyChange.CurrentExpectedValue);
                        builder.CloseElement();
                        builder.AddMarkupContent(208, StringTable.bhg(-874741618));
                        builder.OpenElement(209, StringTable.bhg(-874728467));
                        builder.AddAttribute(210, StringTable.bhg(-874713028), StringTable.bhg(-874761083));
                        builder.OpenElement(211, StringTable.bhg(-874741505));
                        builder.AddAttribute(212, StringTable.bhg(-874726982), StringTable.bhg(-874761089) + (propertyChange.IsExpected ? StringTable.bhg(-874761127) : StringTable.bhg(-874761102)));
                        builder.CloseElement();
                        builder.AddContent(213, StringTable.bhg(-874732670));
                        builder.AddContent(214, propertyChange.CurrentActualValue);
                        builder.CloseElement();
                        builder.AddMarkupContent(215, StringTable.bhg(-874741618));
                        builder.OpenElement(216, StringTable.bhg(-874728467));
                        builder.AddAttribute(217, StringTable.bhg(-874713028), StringTable.bhg(-874761083));
                        builder.AddContent(218, propertyChange.TargetValue);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(219, StringTable.bhg(-874741329));
                        builder.OpenElement(220, StringTable.bhg(-874728460));
                        builder.OpenElement(221, StringTable.bhg(-874728467));
                        builder.AddAttribute(222, StringTable.bhg(-874760863), StringTable.bhg(-874760873));
                        // The status comes from the change, not from the property, so it is
                        // repeated under every property row.
                        var (isValid, message) = ValidateResult(change);
                        builder.OpenElement(223, StringTable.bhg(-874726724));
                        builder.AddAttribute(224, StringTable.bhg(-874726982), StringTable.bhg(-874759332) + (isValid ? StringTable.bhg(-874732075) : StringTable.bhg(-874732053)));
                        builder.AddContent(225, message);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Delete changes of either kind share one layout.
                if (change is ProposedMeasureChange { ChangeType: ProposedMeasureChange.MeasureChangeType.Delete } ||
                    change is ProposedDimensionChange { ChangeType: ProposedDimensionChange.DimensionChangeType.Delete })
                {
                    builder.OpenElement(226, StringTable.bhg(-874726976));
                    builder.AddAttribute(227, StringTable.bhg(-874726982), StringTable.bhg(-874761155));
                    builder.OpenComponent<SfCheckBox<bool>>(228);
                    builder.AddComponentParameter(229, StringTable.bhg(-874727435), string.Empty);
                    // Disabled once the run is complete or when the current state is invalid.
                    // Unlike for object changes, this checkbox stays bound in both cases.
                    builder.AddComponentParameter(230, StringTable.bhg(-874735635), isComplete || !change.StateIsValid);
                    builder.AddComponentParameter(231, StringTable.bhg(-874710507), change.Enabled);
                    builder.AddComponentParameter(232, StringTable.bhg(-874710517), EventCallback.Factory.Create<bool>(this, value => change.Enabled = value));
                    builder.AddComponentParameter(233, StringTable.bhg(-874711568), (Expression<Func<bool>>)(() => change.Enabled));
                    builder.SetKey(change.ObjectId);
                    builder.CloseComponent();
                    builder.AddMarkupContent(234, StringTable.bhg(-874727537));
                    builder.OpenElement(235, StringTable.bhg(-874726724));
                    builder.AddAttribute(236, StringTable.bhg(-874726982), StringTable.bhg(-874738967));
                    builder.OpenElement(237, StringTable.bhg(-874730179));
                    builder.AddContent(238, StringTable.bhg(-874761173) + change.ObjectId);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(239, StringTable.bhg(-874727537));
                    builder.OpenElement(240, StringTable.bhg(-874726724));
                    builder.AddAttribute(241, StringTable.bhg(-874726982), StringTable.bhg(-874738967));
                    // The wording depends on whether the change deletes a measure or a dimension.
                    builder.AddContent(242, change is ProposedMeasureChange ? ApplyChangesResources.Label_DeleteMeasure : ApplyChangesResources.Label_DeleteDimension);
                    builder.CloseElement();
                    builder.AddMarkupContent(243, StringTable.bhg(-874727537));
                    builder.OpenElement(244, StringTable.bhg(-874726976));
                    builder.AddAttribute(245, StringTable.bhg(-874726982), StringTable.bhg(-874738967));

                    // Before applying, the validation message is shown; after applying, the result
                    // from ValidateResult.
                    if (change.ChangeResult == null)
                    {
                        builder.OpenElement(246, StringTable.bhg(-874726724));
                        builder.AddAttribute(247, StringTable.bhg(-874726982), StringTable.bhg(-874760881));
                        builder.AddContent(248, change.StateValidationMessage);
                        builder.CloseElement();
                    }
                    else
                    {
                        var (isValid, message) = ValidateResult(change);
                        builder.OpenElement(249, StringTable.bhg(-874726724));
                        builder.AddAttribute(250, StringTable.bhg(-874726982), StringTable.bhg(-874759332) + (isValid ? StringTable.bhg(-874732075) : StringTable.bhg(-874732053)));
                        builder.AddContent(251, message);
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            builder.CloseElement();

            // Apply and Cancel are offered only while at least one change is checked, no run has
            // completed, and any create form is valid.
            if (proposedChanges.Any(x => x.Enabled) && !isComplete && IsApplyAllowed)
            {
                builder.OpenComponent<SfMessage>(252);
                builder.AddComponentParameter(253, StringTable.bhg(-874760716), MessageSeverity.Info);
                builder.AddAttribute(254, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(255, ApplyChangesResources.Text_ChangesMayBeApplied);
                    content.AddContent(256, StringTable.bhg(-874739503));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(257, StringTable.bhg(-874729153));
                builder.OpenComponent<SfButton>(258);
                // Apply runs ApplyChanges; because it is an EventCallback, the component
                // re-renders when that task finishes.
                builder.AddComponentParameter(259, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, ApplyChanges));
                builder.AddComponentParameter(260, StringTable.bhg(-874728474), StringTable.bhg(-874761189));
                builder.AddComponentParameter(261, StringTable.bhg(-874735635), !IsApplyAllowed);
                builder.AddAttribute(262, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(263, StringTable.bhg(-874759212));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(264, StringTable.bhg(-874729153));
                builder.OpenComponent<SfButton>(265);
                // Cancel closes the dialog without applying.
                builder.AddComponentParameter(266, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                builder.AddComponentParameter(267, StringTable.bhg(-874728474), StringTable.bhg(-874761209));
                builder.AddAttribute(268, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(269, StringTable.bhg(-874759224));
                }));
                builder.CloseComponent();
            }

            // When no change is checked and no run has completed, a warning and a close button
            // replace Apply.
            if (!proposedChanges.Any(x => x.Enabled) && !isComplete)
            {
                builder.OpenComponent<SfMessage>(270);
                builder.AddComponentParameter(271, StringTable.bhg(-874760716), MessageSeverity.Warning);
                builder.AddAttribute(272, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(273, ApplyChangesResources.Text_NoEligibleChanges);
                    content.AddContent(274, StringTable.bhg(-874739503));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(275, StringTable.bhg(-874728412));
                builder.OpenComponent<SfButton>(276);
                builder.AddComponentParameter(277, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                builder.AddComponentParameter(278, StringTable.bhg(-874728474), StringTable.bhg(-874761189));
                builder.AddAttribute(279, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(280, StringTable.bhg(-874759224));
                }));
                builder.CloseComponent();
            }

            // After a run or a failure, a close button and the footer replace the other buttons.
            if (isComplete)
            {
                builder.OpenComponent<SfButton>(281);
                builder.AddComponentParameter(282, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                builder.AddComponentParameter(283, StringTable.bhg(-874728474), StringTable.bhg(-874761189));
                builder.AddAttribute(284, StringTable.bhg(-874725807), new RenderFragment(content =>
                {
                    content.AddContent(285, StringTable.bhg(-874741163));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(286, StringTable.bhg(-874728412));
                builder.OpenElement(287, StringTable.bhg(-874726724));
                // outputLogFooter is inserted as raw markup, which is why ApplyChanges builds it
                // with tags.
                builder.AddContent(288, new MarkupString(outputLogFooter));
                builder.CloseElement();
            }

            // Shown below the proposal while ApplyChanges runs.
            if (isExpanded)
            {
                builder.AddMarkupContent(289, StringTable.bhg(-874760207));
                builder.OpenElement(290, StringTable.bhg(-874726724));
                builder.AddAttribute(291, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
                builder.AddContent(292, ApplyChangesResources.Text_ApplyingChanges);
                builder.AddContent(293, StringTable.bhg(-874735182));
                builder.CloseElement();
            }
        }
        else
        {
            // Shown while proposedChanges is null, both during Show's loading and during a
            // selection rebuild.
            builder.AddMarkupContent(294, StringTable.bhg(-874760297));
            builder.OpenElement(295, StringTable.bhg(-874726724));
            builder.AddAttribute(296, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
            builder.AddContent(297, ApplyChangesResources.Test_GatheringChanges);
            builder.AddContent(298, StringTable.bhg(-874735182));
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Header template: the flag label, a help link and the flag description.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(15, StringTable.bhg(-874726976));
        builder.AddContent(16, ApplyChangesResources.Label_ApplyFlagRecommendation + ": " + this.Flag.Label);
        builder.AddMarkupContent(17, StringTable.bhg(-874729153));
        builder.OpenElement(18, StringTable.bhg(-874726724));
        builder.AddAttribute(19, StringTable.bhg(-874726982), StringTable.bhg(-874760391));
        builder.AddAttribute(20, StringTable.bhg(-874733306), StringTable.bhg(-874760405));
        builder.OpenComponent<HelpLink>(21);
        builder.AddComponentParameter(22, StringTable.bhg(-874734770), StringTable.bhg(-874760429));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(23, StringTable.bhg(-874728412));
        builder.OpenElement(24, StringTable.bhg(-874726976));
        builder.AddAttribute(25, StringTable.bhg(-874726982), StringTable.bhg(-874760459));
        builder.AddContent(26, this.Flag.Description);
        builder.CloseElement();
    }

    /// <summary>
    /// Body of the progress dialog: a heading, a progress bar driven by ProgressPercent, and the
    /// HTML log.
    /// </summary>
    private void RenderProgressContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(309, StringTable.bhg(-874726976));
        builder.AddAttribute(310, StringTable.bhg(-874726982), StringTable.bhg(-874735909));
        builder.OpenElement(311, StringTable.bhg(-874726976));
        builder.AddAttribute(312, StringTable.bhg(-874726982), StringTable.bhg(-874738967));
        builder.AddContent(313, ApplyChangesResources.Text_ApplyingChanges);
        builder.AddContent(314, StringTable.bhg(-874760494));
        builder.CloseElement();
        builder.AddMarkupContent(315, StringTable.bhg(-874728412));
        builder.OpenComponent<SfProgressBar>(316);
        builder.AddComponentParameter(317, StringTable.bhg(-874726888), ProgressType.Linear);
        // ProgressPercent is recomputed at each render from progress and the current count of
        // enabled changes, on the same 0 to 100 scale as the two numbers passed after it.
        builder.AddComponentParameter(318, StringTable.bhg(-874726893), (double)ProgressPercent);
        builder.AddComponentParameter(319, StringTable.bhg(-874727609), StringTable.bhg(-874734567));
        builder.AddComponentParameter(320, StringTable.bhg(-874713957), 0d);
        builder.AddComponentParameter(321, StringTable.bhg(-874713975), 100d);
        builder.AddComponentParameter(322, StringTable.bhg(-874760507), true);
        builder.AddComponentParameter(323, StringTable.bhg(-874760531), true);
        builder.AddComponentParameter(324, StringTable.bhg(-874727585), StringTable.bhg(-874760548));
        builder.CloseComponent();
        builder.AddMarkupContent(325, StringTable.bhg(-874760554));
        builder.OpenElement(326, StringTable.bhg(-874726976));
        builder.AddAttribute(327, StringTable.bhg(-874726982), StringTable.bhg(-874760585));
        // outputLog is rendered as markup, matching the HTML written by GetResultsText.
        builder.AddContent(328, new MarkupString(outputLog));
        builder.CloseElement();
        builder.CloseElement();
    }
}
