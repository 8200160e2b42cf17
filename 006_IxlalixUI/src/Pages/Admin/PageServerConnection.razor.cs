/*
 * Lists, edits, tests, saves, deletes and reorders server connection configurations on an admin
 * page. The list comes from IAdminService. Picking an entry, or pressing Add, puts a model in M
 * behind a fresh EditContext. That context's field-change handler keeps areUpdatesPending,
 * isValid, isTestRequired, testResult and statusMessage in step. Save is gated on those flags, so
 * after most edits a successful Test must come before Save; a Name edit, or turning UseForLogin
 * off, does not need a new test. Anything that would drop pending edits (page navigation, another
 * list selection, Add) goes through CanLocationChange and its discard dialog. BuildPageContent
 * renders the list and form, picks fields from M's connection-kind properties and the advanced
 * toggle, and wires the inputs back to these handlers.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Blazored.FluentValidation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using InputType = Syncfusion.Blazor.Inputs.InputType;
using SfButton = Syncfusion.Blazor.Buttons.SfButton;
using SfDialogService = Syncfusion.Blazor.Popups.SfDialogService;
using SfTextBox = Syncfusion.Blazor.Inputs.SfTextBox;
using Texts = Ixlalix.UI.Resources.Pages.Admin.PageServerConnection;

namespace Ixlalix.UI.Pages.Admin;

/// <summary>
/// Both routes render the same page. The only code here that looks at the URI is
/// ShouldSaveBeEnabled, which enables Save when the URI ends with a string-table suffix. Access
/// needs the admin-policy authorization policy, and the page sits inside AdminLayout.
/// </summary>
[Authorize(Policy = "admin-policy")]
[Layout(typeof(AdminLayout))]
[Route("/serverconnection")]
[Route("/serverconnection/showsave")]
public class PageServerConnection : ComponentBase, IDisposable
{
    /// <summary>
    /// Connections shown in the list box, in the order the service returns them. It is replaced
    /// after save, delete and a confirmed discard. The entry being edited is the same object as M,
    /// so unsaved edits show in this list until it is reloaded.
    /// </summary>
    private List<ServerConnectionConfiguration> serverConnectionList = [];

    /// <summary>
    /// Lists, tests, updates and deletes connections and fetches streams or spaces for the filter
    /// pickers. Its IxlalixAuthenticationActive property also decides whether the auth group field
    /// is rendered.
    /// </summary>
    [Inject]
    private IAdminService AdminService { get; set; } = default!;

    [Inject]
    private IAnalysisService AnalysisService { get; set; } = default!;

    /// <summary>
    /// Receives M through SetQlikHeaderUsername just before each connection test request is sent.
    /// </summary>
    [Inject]
    private IApplicationStateService AppStateService { get; set; } = default!;

    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;

    /// <summary>
    /// Validates the login extension after a successful test and installs it from the install
    /// button.
    /// </summary>
    [Inject]
    private IQlikAuthService QlikAuthService { get; set; } = default!;

    /// <summary>
    /// Shows the confirm dialog that CanLocationChange uses to ask before pending edits are
    /// dropped.
    /// </summary>
    [Inject]
    private SfDialogService SfDialogService { get; set; } = default!;

    /// <summary>
    /// Cleans blurred field values in SanitizeMember and server messages before they reach the
    /// status banner, which renders its text as raw markup.
    /// </summary>
    [Inject]
    private IDataSanitationService SanitizationService { get; set; } = default!;

    /// <summary>
    /// Runs the browser-side acceptance check for text fields in OnFieldChange.
    /// </summary>
    [Inject]
    private IJSRuntime JsInterop { get; set; } = default!;

    /// <summary>
    /// False until OnInitializedAsync has loaded the first connection list. Until then
    /// BuildPageContent renders only the loading message, so neither the list box nor the form
    /// exists before data does.
    /// </summary>
    private bool userInteractive;

    /// <summary>
    /// Connection being edited, or null when nothing is selected; in that case the form and its
    /// buttons are not rendered. Most render code dereferences M without null checks because it
    /// sits inside the M != null branch.
    /// </summary>
    private ServerConnectionConfiguration? M;

    /// <summary>
    /// Starts on a throwaway model so the field is never null before the first selection.
    /// OnSelectConnection and ResetForNewConnection replace it together with M and move the
    /// OnFieldChanged subscription to the new instance.
    /// </summary>
    private EditContext editContext = new(new ServerConnectionConfiguration());

    /// <summary>
    /// Result of the last editContext.Validate(). It is refreshed only by a field change or a
    /// filter change. OnSelectConnection sets it to false, so a freshly chosen connection keeps
    /// Test and Save disabled until the user edits something.
    /// </summary>
    private bool isValid = false;

    /// <summary>
    /// Captured list-box reference, used to set or clear the highlighted row from code. It is
    /// assigned only while the list box is rendered, which needs at least one connection.
    /// </summary>
    private SfListBox<string[], ServerConnectionConfiguration>? lstConnections;

    /// <summary>
    /// Captured Test button; TestConnection ends its progress animation when the test and any
    /// extension check are done.
    /// </summary>
    private SfProgressButton? bnProgressTest;

    /// <summary>
    /// Captured Save button; SaveConnection ends its progress right after the update call returns.
    /// </summary>
    private SfProgressButton? bnProgressSave;

    /// <summary>
    /// Captured from the install-login-extension button; InstallQlikLoginExtension ends its
    /// progress once the install call returns.
    /// </summary>
    private SfProgressButton? bnProgressSaveNew;

    /// <summary>
    /// True while the current values have not passed a test. While true, Save is disabled and Test
    /// is enabled (if isValid). A successful test clears it; edits other than Name, and filter
    /// changes, set it again.
    /// </summary>
    private bool isTestRequired = false;

    /// <summary>
    /// Last test response, reset to null whenever values change so an old success is not shown for
    /// new values. The render code reads it to show the interactive-login success markup.
    /// </summary>
    private TestConnectionResponseDto? testResult = null;

    /// <summary>
    /// Banner under the buttons. It is cleared on any field edit, filter change, selection or Add,
    /// so it does not outlive the values it described.
    /// </summary>
    private StatusMessage? statusMessage = null;

    /// <summary>
    /// True from Add until the first save. It picks the header text, hides the Delete button, stops
    /// OnBeforeOpen from fetching streams for the unsaved model, and is passed to the UseForLogin
    /// input.
    /// </summary>
    private bool isNewConnection = false;

    /// <summary>
    /// Set by any field or filter change and cleared by a save or by confirming the discard dialog.
    /// It drives the browser leave prompt, the in-app navigation check, the selection-change prompt
    /// and the Save button.
    /// </summary>
    private bool areUpdatesPending = false;

    /// <summary>
    /// Shows or hides the advanced fields. It is view state only and is not reset when another
    /// connection is selected, so advanced mode carries over between connections.
    /// </summary>
    private bool showAdvanced = false;

    /// <summary>
    /// Streams or spaces offered by the filter multiselects, fetched on first open of a picker
    /// rather than on selection. ClearBeforeAsyncDataLoad empties it on selection and on Add.
    /// </summary>
    private List<SpaceOrStream> streamsSpaces = [];

    /// <summary>
    /// Records that OnBeforeOpen has already tried a fetch for the current connection, even if it
    /// skipped the request. It limits fetching to at most one per selection.
    /// </summary>
    private bool refreshedStreams;

    /// <summary>
    /// Per-field warning text, keyed by the same field key passed to OnFieldChange, SanitizeMember
    /// and GetFieldWarning; a field shows its warning only when all three use one key. Entries are
    /// removed only by OnFieldChange for that key, and the dictionary is not cleared when another
    /// connection is selected.
    /// </summary>
    private Dictionary<string, string> fieldWarnings = new();

    /// <summary>
    /// Every value of the enum, rebuilt on each access and used as a drop-down data source, so the
    /// list follows the enum definition. The two properties below work the same way for their
    /// enums.
    /// </summary>
    private IEnumerable<ServerConnectionType> ServerTypes => Enum.GetValues(typeof(ServerConnectionType))
        .Cast<ServerConnectionType>();

    private IEnumerable<ApplistRule> ApplistRules => Enum.GetValues(typeof(ApplistRule)).Cast<ApplistRule>();

    private IEnumerable<SecurityRuleContext> SecurityRuleContexts => Enum.GetValues(typeof(SecurityRuleContext))
        .Cast<SecurityRuleContext>();

    /// <summary>
    /// Precedence makes this (pending &amp;&amp; valid &amp;&amp; !testRequired) || URI suffix. For
    /// example, after a Host edit the test flag is set and Save stays off until a test succeeds. A
    /// URI ending with the string-table suffix enables Save whatever the form state is.
    /// </summary>
    private bool ShouldSaveBeEnabled()
    {
        return this.areUpdatesPending && this.isValid && !this.isTestRequired ||
               this.NavigationManager.Uri.EndsWith(StringTable.bhg(-874669034));
    }

    /// <summary>
    /// Bridges the comma-separated Streams text on M.FilterOptionsSetting and the string[] that
    /// both filter multiselects bind to.
    /// </summary>
    private string[] StreamsArrayValue
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(this.M?.FilterOptionsSetting?.Streams))
            {
                // Empty pieces are removed twice: RemoveEmptyEntries drops pieces with nothing
                // between commas, and the Where drops pieces that were only spaces. For example,
                // "a, ,b" splits to a, space, b, trims to a, empty, b and is returned as [a, b].
                return this.M!.FilterOptionsSetting!.Streams!.Split(',', StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Trim())
                    .Where(s => s.Length > 0)
                    .ToArray();
            }

            // A null M, a null FilterOptionsSetting, or a blank Streams text all read as no
            // selection.
            return [];
        }
        set
        {
            // Joins without spaces, so a value read from "a, b" as [a, b] is written back as
            // "a,b"; null becomes an empty string. The setter dereferences M and
            // FilterOptionsSetting without checks.
            this.M!.FilterOptionsSetting.Streams = value == null ? string.Empty : string.Join(",", value);
            // The multiselects bind through this property rather than through the EditContext, so
            // no OnFieldChanged event fires. HandleFilterChanges applies the same flag updates by
            // hand.
            HandleFilterChanges();
        }
    }

    /// <summary>
    /// When the product has expired, this redirects to the expiry page but does not return, so the
    /// connection list is still requested.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (ProductInfo.IsProductExpired)
        {
            NavigationManager.NavigateTo("/productexpired", false, false);
        }

        this.serverConnectionList = await this.AdminService.GetServerConnectionList(null);
        // Set only after the list is assigned, so the first real render already has the list and
        // the loading message covers the wait.
        this.userInteractive = true;
    }

    /// <summary>
    /// Registered as OnBeforeInternalNavigation on a NavigationLock. It blocks in-app navigation
    /// when the user declines to discard pending edits; with nothing pending, CanLocationChange
    /// lets it through without a dialog.
    /// </summary>
    private async Task LocationChangingHandler(LocationChangingContext context)
    {
        var isConfirmed = await CanLocationChange();
        if (!isConfirmed)
        {
            context.PreventNavigation();
        }
    }

    /// <summary>
    /// Only the current editContext is subscribed at any time, because each replacement
    /// unsubscribes the old one first, so a single removal is enough.
    /// </summary>
    public void Dispose()
    {
        editContext.OnFieldChanged -= OnEditContextFieldChanged;
    }

    /// <summary>
    /// Runs for each field edit reported by the current EditContext.
    /// </summary>
    private void OnEditContextFieldChanged(object? sender, FieldChangedEventArgs e)
    {
        // Every edit, including Name, marks the page as having unsaved changes.
        this.areUpdatesPending = true;

        var modelConfig = e.FieldIdentifier.Model as ServerConnectionConfiguration;
        var fieldName = e.FieldIdentifier.FieldName;

        // Retest rule: a Name change never needs a new test. A UseForLogin change needs one only
        // when the value is now true; when the model is not a ServerConnectionConfiguration the
        // null comparison is also true. Any other field clears the last result and requires a
        // test. For example, turning UseForLogin off leaves isTestRequired as it was.
        if (fieldName != nameof(ServerConnectionConfiguration.Name))
        {
            if (fieldName != nameof(ServerConnectionConfiguration.UseForLogin) || modelConfig?.UseForLogin != false)
            {
                this.isTestRequired = true;
                this.testResult = null;
            }
        }

        this.statusMessage = null;

        // Validate runs over the whole model, so isValid reflects all fields and not just the one
        // edited. That value gates Test, Save and the install button.
        this.isValid = this.editContext.Validate();
    }

    /// <summary>
    /// Started from the Test button, which is enabled only when the form is valid and a test is
    /// required.
    /// </summary>
    private async Task TestConnection()
    {
        // The old result is cleared first so a success banner from an earlier run cannot stay
        // visible during the request.
        this.testResult = null;
        // Passes M to SetQlikHeaderUsername on the application state before the test request is
        // made.
        this.AppStateService.ApplicationState.SetQlikHeaderUsername(this.M);
        this.testResult = await this.AdminService.TestServerConnectionConfigAsync(this.M);
        // The level is one of two string-table values chosen by success. The server message is
        // passed through XSSSanitizeData and then a string-table replacement, because the banner
        // renders Message as raw markup. A null message becomes empty.
        this.statusMessage = new StatusMessage(
            this.testResult.IsSuccessful ? StringTable.bhg(-874668750) : StringTable.bhg(-874668739),
            this.SanitizationService.XSSSanitizeData(this.testResult.Message ?? string.Empty)
                .Replace(StringTable.bhg(-874725541), StringTable.bhg(-874759344)));
        // A failed test keeps Save off and Test on; a success allows Save, provided updates are
        // pending and the form is valid.
        this.isTestRequired = !this.testResult.IsSuccessful;

        // When the connection uses the login extension, a passing connection test is not enough.
        // The extension is validated too, and a failure replaces the banner and restores the test
        // requirement, so Save stays disabled.
        if (this.testResult.IsSuccessful && this.M!.UsesLoginExtension)
        {
            var validation = await this.QlikAuthService.ValidateLoginExtension(this.M);
            if (!validation.IsSuccessful)
            {
                this.statusMessage = new StatusMessage(StringTable.bhg(-874668913), StringTable.bhg(-874668931));
                this.isTestRequired = true;
            }
        }

        // The button is ended only after all awaits. If a service call throws, its progress is not
        // ended and the flags keep the values they had at that point.
        await this.bnProgressTest!.EndProgressAsync();
        this.StateHasChanged();
    }

    /// <summary>
    /// Started from Save. Whatever the update call returns, the success banner is shown and the
    /// page goes back to a state with no pending edits and no test needed.
    /// </summary>
    private async Task SaveConnection()
    {
        await this.AdminService.UpdateServerConnectionConfigAsync(this.M);
        // The progress is ended before the list reload, so the button stops animating as soon as
        // the update has returned.
        await this.bnProgressSave!.EndProgressAsync();
        this.areUpdatesPending = false;
        this.statusMessage = new StatusMessage(StringTable.bhg(-874668750), StringTable.bhg(-874668889));
        this.serverConnectionList = await this.AdminService.GetServerConnectionList(null);
        this.isTestRequired = false;
        this.testResult = null;
        // Clearing isNewConnection switches the header text and shows the Delete button for the
        // saved connection.
        this.isNewConnection = false;
        this.StateHasChanged();
    }

    /// <summary>
    /// Check for anything that would drop the current edits. It returns true at once when nothing
    /// is pending; otherwise it asks through a confirm dialog whose title and text come from the
    /// string table, and returns the user's answer.
    /// </summary>
    private async Task<bool> CanLocationChange()
    {
        if (!this.areUpdatesPending)
        {
            return true;
        }

        var confirmed = await this.SfDialogService.ConfirmAsync(StringTable.bhg(-874664548),
            StringTable.bhg(-874756274));
        if (confirmed)
        {
            // Confirming discards the pending state, so the navigation or selection that follows
            // is not blocked again. The list is reloaded so the discarded values do not stay in it.
            this.areUpdatesPending = false;
            this.serverConnectionList = await this.AdminService.GetServerConnectionList(null);
        }

        return confirmed;
    }

    /// <summary>
    /// Deletes the given connection, then reloads the list and moves the selection. It runs
    /// straight from the Delete button, with no confirmation dialog and no pending-changes check.
    /// </summary>
    private async Task UpdateServerConnections(string connectionId)
    {
        await this.AdminService.DeleteConnection(connectionId);
        this.serverConnectionList = await this.AdminService.GetServerConnectionList(null);
        // After a delete the first remaining connection is selected. When none remain, the form is
        // closed.
        if (this.serverConnectionList.Count == 0)
        {
            this.M = null;
        }
        else
        {
            // Passing true selects the first remaining Id in the list box. lstConnections must
            // already be captured, which happens only while the list had items to render.
            await this.lstConnections!.SelectItemsAsync([this.serverConnectionList.FirstOrDefault()?.Id], true);
        }
    }

    /// <summary>
    /// Starts an unsaved connection when Add is pressed. It returns without any change if the user
    /// chooses to keep pending edits.
    /// </summary>
    private async Task ResetForNewConnection()
    {
        if (!await this.CanLocationChange())
        {
            return;
        }

        this.isNewConnection = true;
        this.testResult = null;
        this.statusMessage = null;
        // A new connection always needs a successful test before Save can be enabled.
        this.isTestRequired = true;
        // Clears the streams list and fetch flag so the pickers do not offer entries from the
        // previously shown connection.
        this.ClearBeforeAsyncDataLoad();
        // The old context is unsubscribed before it is replaced, so edits that still reach it
        // cannot change flags for the new model.
        this.editContext.OnFieldChanged -= this.OnEditContextFieldChanged;
        if (this.M != null)
        {
            // Passing false clears the highlight on the connection that was shown, so no list row
            // looks selected while the new one is edited.
            await this.lstConnections!.SelectItemsAsync([this.M?.Id], false);
        }

        // The default name is a literal, not a resource string. isValid is not recomputed here and
        // keeps its last value until the first edit.
        this.M = new ServerConnectionConfiguration { Name = "New connection" };
        this.editContext = new EditContext(this.M);
        this.editContext.OnFieldChanged += this.OnEditContextFieldChanged;
    }

    private void ClearBeforeAsyncDataLoad()
    {
        this.refreshedStreams = false;
        this.streamsSpaces = [];
    }

    /// <summary>
    /// Loads a chosen connection into the form. Callers reach it only after CanLocationChange has
    /// agreed or nothing was pending, so the flags can be reset without losing edits.
    /// </summary>
    private async Task OnSelectConnection(ServerConnectionConfiguration selectedConfig)
    {
        this.isNewConnection = false;
        this.testResult = null;
        this.statusMessage = null;
        // A stored connection counts as tested, so a valid Name-only edit enables Save at once,
        // while any other edit sets the test requirement again.
        this.isTestRequired = false;
        // isValid starts false, so Test and Save stay disabled until the first edit runs
        // validation.
        this.isValid = false;
        this.ClearBeforeAsyncDataLoad();
        this.editContext.OnFieldChanged -= this.OnEditContextFieldChanged;
        // M refers to the same object held in serverConnectionList, not a copy.
        this.M = selectedConfig;
        this.editContext = new EditContext(this.M);
        this.editContext.OnFieldChanged += this.OnEditContextFieldChanged;
        // The render is requested here because the method does all its work synchronously; the
        // awaited completed task only gives it an async signature.
        this.StateHasChanged();
        await Task.CompletedTask;
    }

    /// <summary>
    /// Handles list-box selection changes. It is async void, so the list box does not wait for the
    /// discard dialog. A declined change is undone afterwards by selecting the current item again.
    /// </summary>
    private async void OnConnectionSelectionChange(ListBoxChangeEventArgs<string[], ServerConnectionConfiguration> args)
    {
        // When edits are pending and the reported selection equals the connection being edited,
        // nothing happens, so choosing the current item again raises no discard prompt.
        if (this.areUpdatesPending && args.Value?.SequenceEqual(this.GetCurrentSelection()) == true)
        {
            return;
        }

        var confirmed = await this.CanLocationChange();
        if (confirmed)
        {
            if (args.Value != null)
            {
                // Selection mode is single, so the first value is the chosen Id. If no list entry
                // has that Id, null is passed on as the model.
                await this.OnSelectConnection(this.serverConnectionList.FirstOrDefault(x => x.Id == args.Value[0])!);
            }
        }
        else
        {
            // Declined: the list box is set back to the connection being edited, so the
            // highlighted row matches the form.
            await this.lstConnections!.SelectItemsAsync(this.GetCurrentSelection(), true);
        }
    }

    /// <summary>
    /// Saves a drag-and-drop reorder for the first dragged item only. Other items keep their stored
    /// Order values, and the list is not reloaded here.
    /// </summary>
    private async void OnConnectionDrop(DropEventArgs<ServerConnectionConfiguration> args)
    {
        var config = args.Items.First();
        // The new Order lies in the middle of a 100-wide slot for the drop position: drop index 0
        // gives 50, and drop index 2 gives 250.
        config.Order = args.DropIndex * 100 + 50;
        await this.AdminService.UpdateServerConnectionConfigAsync(config);
    }

    /// <summary>
    /// Id array used to compare with or restore the list-box selection. With no model, the first
    /// list entry's Id is used, and for an empty list that gives an array holding null. The last
    /// branch is reached only if serverConnectionList is null.
    /// </summary>
    private string[] GetCurrentSelection()
    {
        if (this.M != null)
        {
            return [this.M?.Id!];
        }

        if (this.serverConnectionList != null)
        {
            return [this.serverConnectionList.FirstOrDefault()?.Id!];
        }

        return [string.Empty];
    }

    /// <summary>
    /// Same bookkeeping as a field change, for the stream and space filters that bypass the
    /// EditContext. Unlike a field change, it always requires a new test and clears the last
    /// result.
    /// </summary>
    private void HandleFilterChanges()
    {
        this.areUpdatesPending = true;
        this.isTestRequired = true;
        this.testResult = null;
        this.statusMessage = null;
        this.isValid = this.editContext.Validate();
    }

    /// <summary>
    /// Runs each time a stream or space multiselect opens, but fetches at most once per selection,
    /// because refreshedStreams is set before any other check.
    /// </summary>
    private async Task OnBeforeOpen(BeforeOpenEventArgs args)
    {
        if (this.refreshedStreams)
        {
            return;
        }

        this.refreshedStreams = true;
        // No fetch for a missing, new or Id-less model, or for one that uses interactive login.
        // The flag is already set, so the picker stays empty until another connection is selected
        // or Add is pressed.
        if (this.M == null || this.isNewConnection || string.IsNullOrEmpty(this.M.Id) ||
            this.M.IsUserInteractiveLogin)
        {
            return;
        }

        var result = await this.AdminService.GetStreamsOrSpaces(this.M.Id);
        // A null result becomes an empty list. The render request goes through InvokeAsync because
        // this handler continues after an await.
        this.streamsSpaces = result?.ToList() ?? [];
        await this.InvokeAsync(this.StateHasChanged);
    }

    /// <summary>
    /// Runs from the install button, which needs only a valid form and no test. On success the
    /// banner text is a fixed string-table message; on failure the server message is sanitized
    /// first, because the banner renders raw markup. The re-render comes from the button's event
    /// callback, as this method does not request one.
    /// </summary>
    private async Task InstallQlikLoginExtension(ServerConnectionConfiguration config)
    {
        var result = await this.QlikAuthService.InstallLoginExtension(config);
        await this.bnProgressSaveNew!.EndProgressAsync();
        this.statusMessage = new StatusMessage(
            result.IsSuccessful ? StringTable.bhg(-874668750) : StringTable.bhg(-874668739),
            result.IsSuccessful
                ? StringTable.bhg(-874668768)
                : this.SanitizationService.XSSSanitizeData(result.Message ?? string.Empty));
    }

    /// <summary>
    /// Change callback shared by the text fields; fieldName is the warning key for that field.
    /// </summary>
    private async Task OnFieldChange(ChangeEventArgs e, string fieldName)
    {
        var value = e.Value?.ToString() ?? string.Empty;
        // The old warning is removed before the check, so a field's warning disappears as soon as
        // a value passes.
        this.fieldWarnings.Remove(fieldName);
        // Acceptance is decided in the browser by a JavaScript function whose name comes from the
        // string table. It receives the raw text, and a false result sets the field's warning from
        // the string table.
        var isAccepted = await this.JsInterop.InvokeAsync<bool>(StringTable.bhg(-874730400), value);
        if (!isAccepted)
        {
            this.fieldWarnings[fieldName] = StringTable.bhg(-874730418);
        }

        this.StateHasChanged();
    }

    /// <summary>
    /// Blur handler for Host: it normalizes first and then sanitizes the normalized text, each step
    /// writing its own warning under the Host key. If both steps change the value, the sanitize
    /// warning replaces the normalize one.
    /// </summary>
    private async Task OnHostBlur(Microsoft.AspNetCore.Components.Web.FocusEventArgs e)
    {
        if (!string.IsNullOrEmpty(M!.Host))
        {
            // For example, a host typed as "abc//" becomes "abc", and the Host warning is set to
            // tell the user the value was changed.
            var normalized = NormalizeHost(M.Host);
            if (normalized != M.Host)
            {
                M.Host = normalized;
                this.fieldWarnings[StringTable.bhg(-874709537)] = StringTable.bhg(-874668790);
                await this.InvokeAsync(this.StateHasChanged);
            }
        }

        // Sanitizing reads M.Host after normalization, so it checks the value that will actually
        // be stored.
        await SanitizeMember(e, M.Host, SetHost, StringTable.bhg(-874709537));
    }

    /// <summary>
    /// Removes at most one leading prefix, tested in order and without regard to case, then every
    /// trailing slash. The cut lengths, 8 and 7, are fixed, so they must match the lengths of the
    /// two string-table prefixes. A host made only of slashes becomes empty.
    /// </summary>
    private static string NormalizeHost(string host)
    {
        if (host.StartsWith(StringTable.bhg(-874668048), StringComparison.OrdinalIgnoreCase))
        {
            host = host.Substring(8);
        }
        else if (host.StartsWith(StringTable.bhg(-874668057), StringComparison.OrdinalIgnoreCase))
        {
            host = host.Substring(7);
        }

        return host.TrimEnd('/');
    }

    /// <summary>
    /// Blur handler shared by the text fields. Null or empty values are left alone. If
    /// XSSSanitizeData changes the text, the model is updated through setValue and the field's
    /// warning is set, so the user sees that the stored value differs from what was typed.
    /// Unchanged text leaves any existing warning as it is.
    /// </summary>
    private async Task SanitizeMember(Microsoft.AspNetCore.Components.Web.FocusEventArgs e, string currentValue,
        Action<string> setValue, string fieldName)
    {
        if (string.IsNullOrEmpty(currentValue))
        {
            return;
        }

        // Sanitizing writes through setValue, which changes the model directly rather than through
        // an input, so the edit-context change handler is not involved.
        var sanitized = this.SanitizationService.XSSSanitizeData(currentValue);
        if (sanitized != currentValue)
        {
            setValue(sanitized);
            this.fieldWarnings[fieldName] = StringTable.bhg(-874730340);
            await this.InvokeAsync(this.StateHasChanged);
        }
    }

    /// <summary>
    /// An empty string means no warning; the render code tests it with IsNullOrEmpty before drawing
    /// the warning element.
    /// </summary>
    private string GetFieldWarning(string fieldName)
    {
        if (!this.fieldWarnings.TryGetValue(fieldName, out var warning))
        {
            return string.Empty;
        }

        return warning;
    }

    private void SetHost(string host)
    {
        M!.Host = host;
    }

    /// <summary>
    /// Switches advanced mode on or off. Only rendering depends on it; validation and the test
    /// flags do not.
    /// </summary>
    private void ShowAdvancedFields()
    {
        this.showAdvanced = !this.showAdvanced;
    }

    /// <summary>
    /// Wraps the whole page in AdminPasswordCheck, passing BuildPageContent as its ChildContent.
    /// Sequence numbers here and in BuildPageContent must stay unique and fixed for each source
    /// position, because Blazor's diffing pairs render frames by them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Ixlalix.UI.Components.Admin.AdminPasswordCheck>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildPageContent);
        __builder.CloseComponent();
    }

    /// <summary>
    /// Builds the page body: the connection list and Add button, then, when M is set, the edit
    /// form, the action buttons and the status banner.
    /// </summary>
    private void BuildPageContent(RenderTreeBuilder __builder)
    {
        // Until OnInitializedAsync has loaded the list, only the loading message is rendered.
        if (!userInteractive)
        {
            __builder.OpenComponent<Ixlalix.UI.Components.LoadingMessage>(2);
            __builder.CloseComponent();
            return;
        }

        // Two NavigationLock components split the work. This one asks the browser to confirm
        // leaving the app while updates are pending; the next one sends in-app navigation through
        // LocationChangingHandler, which shows the discard dialog.
        __builder.OpenComponent<NavigationLock>(3);
        __builder.AddComponentParameter(4, "ConfirmExternalNavigation", areUpdatesPending);
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, StringTable.bhg(-874668075));
        __builder.OpenComponent<NavigationLock>(6);
        __builder.AddComponentParameter(7, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, LocationChangingHandler));
        __builder.CloseComponent();
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", StringTable.bhg(-874756704));
        __builder.OpenComponent<HelpLink>(10);
        __builder.AddComponentParameter(11, "Key", "admin-serverconnections");
        __builder.CloseComponent();
        __builder.OpenElement(12, StringTable.bhg(-874736067));
        __builder.AddAttribute(13, "class", StringTable.bhg(-874661897));
        __builder.AddContent(14, Texts.ManageConnections);
        __builder.CloseElement();
        __builder.AddMarkupContent(15, StringTable.bhg(-874736825));
        __builder.OpenElement(16, "div");
        __builder.AddAttribute(17, "class", StringTable.bhg(-874735923));
        __builder.OpenElement(18, "div");
        __builder.AddAttribute(19, "class", StringTable.bhg(-874722955));
        __builder.OpenElement(20, StringTable.bhg(-874729926));
        __builder.AddContent(21, Texts.DefinedConnections);
        __builder.CloseElement();
        // The list box is rendered only when connections exist, so lstConnections stays null, or
        // keeps an earlier reference, while the list is empty. Code that calls SelectItemsAsync
        // relies on it being set.
        if (serverConnectionList?.Count() > 0)
        {
            __builder.OpenComponent<SfListBox<string[], ServerConnectionConfiguration>>(22);
            __builder.AddComponentParameter(23, "DataSource", serverConnectionList);
            __builder.AddComponentParameter(24, "CssClass", "e-list-template draggable");
            __builder.AddComponentParameter(25, "AllowDragAndDrop", true);
            // Items display Name and use Id as the value, so the selection arrays handled in
            // OnConnectionSelectionChange and GetCurrentSelection hold Ids.
            __builder.AddAttribute(26, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<ListBoxFieldSettings>(27);
                __builder2.AddComponentParameter(28, "Text", "Name");
                __builder2.AddComponentParameter(29, "Value", "Id");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(30, StringTable.bhg(-874727537));
                // Single selection is what lets OnConnectionSelectionChange read only the first
                // value of the change arguments.
                __builder2.OpenComponent<ListBoxSelectionSettings>(31);
                __builder2.AddComponentParameter(32, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(33, StringTable.bhg(-874727537));
                // OnChange feeds the discard check and the form loading; OnDrop saves the new
                // Order of a dragged connection.
                __builder2.OpenComponent<ListBoxEvents<string[], ServerConnectionConfiguration>>(34);
                __builder2.AddComponentParameter(35, "OnChange", EventCallback.Factory.Create<ListBoxChangeEventArgs<string[], ServerConnectionConfiguration>>(this, OnConnectionSelectionChange));
                __builder2.AddComponentParameter(36, "OnDrop", EventCallback.Factory.Create<DropEventArgs<ServerConnectionConfiguration>>(this, OnConnectionDrop));
                __builder2.CloseComponent();
            }));
            __builder.AddComponentReferenceCapture(37, __value => lstConnections = (SfListBox<string[], ServerConnectionConfiguration>)__value);
            __builder.CloseComponent();
        }

        __builder.OpenElement(38, "div");
        __builder.AddAttribute(39, "class", StringTable.bhg(-874733277));
        __builder.OpenComponent<SfButton>(40);
        __builder.AddComponentParameter(41, "Content", Texts.AddConnection);
        __builder.AddComponentParameter(42, "CssClass", StringTable.bhg(-874661260));
        // Add goes through ResetForNewConnection, which asks before discarding pending edits and
        // does nothing if the user declines.
        __builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetForNewConnection));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();

        // The edit area and every button below appear only while a connection is selected or being
        // created.
        if (M != null)
        {
            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", StringTable.bhg(-874668147));
            __builder.AddAttribute(46, "role", StringTable.bhg(-874668162));
            __builder.OpenElement(47, "div");
            __builder.AddAttribute(48, "class", StringTable.bhg(-874735923));
            __builder.OpenElement(49, "div");
            __builder.AddAttribute(50, "class", StringTable.bhg(-874760698));
            __builder.OpenElement(51, StringTable.bhg(-874733183));
            // The header is a resource string looked up by one of two string-table keys, chosen by
            // isNewConnection.
            __builder.AddContent(52, Texts.ResourceManager.GetString(isNewConnection ? StringTable.bhg(-874668225) : StringTable.bhg(-874668206)));
            __builder.CloseElement();
            // Desktop connections get no advanced toggle, but showAdvanced keeps whatever value it
            // had for the previous connection.
            if (M?.IsDesktop != true)
            {
                __builder.OpenComponent<SfButton>(53);
                __builder.AddComponentParameter(54, "Content", showAdvanced ? Texts.HideAdvanced : Texts.ShowAdvanced);
                __builder.AddComponentParameter(55, "CssClass", StringTable.bhg(-874668245));
                __builder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAdvancedFields));
                __builder.CloseComponent();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(57, StringTable.bhg(-874729069));
            __builder.OpenElement(58, "div");
            __builder.AddAttribute(59, "class", StringTable.bhg(-874735923));
            __builder.OpenElement(60, "div");
            __builder.AddAttribute(61, "class", StringTable.bhg(-874668300));
            // The EditForm takes the page's editContext rather than a model, so replacing
            // editContext together with M is what switches the form to another connection.
            __builder.OpenComponent<EditForm>(62);
            __builder.AddComponentParameter(63, "Enhance", "Enhance");
            __builder.AddComponentParameter(64, "EditContext", editContext);
            __builder.AddAttribute(65, "ChildContent", (RenderFragment<EditContext>)(context => __builder2 =>
            {
                // Supplies FluentValidation rules to the form's EditContext;
                // editContext.Validate() in the change handlers runs those rules.
                __builder2.OpenComponent<FluentValidationValidator>(66);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(67, StringTable.bhg(-874737782));
                __builder2.OpenElement(68, "div");
                __builder2.AddAttribute(69, "class", StringTable.bhg(-874735923));
                __builder2.OpenElement(70, "div");
                __builder2.AddAttribute(71, "class", StringTable.bhg(-874669866));
                __builder2.OpenElement(72, "label");
                __builder2.AddAttribute(73, "for", StringTable.bhg(-874771233));
                __builder2.AddContent(74, Texts.Name);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(75, StringTable.bhg(-874741618));
                __builder2.OpenComponent<InfoTooltip>(76);
                __builder2.AddAttribute(77, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(78, StringTable.bhg(-874664372))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(79, StringTable.bhg(-874669891));
                // Pattern repeated for most text fields below: a change callback for the
                // browser-side check, a blur callback for sanitizing, and two-way binding with a
                // ValueExpression that tells the form which model property the input edits.
                __builder2.OpenComponent<SfTextBox>(80);
                __builder2.AddComponentParameter(81, StringTable.bhg(-874726873), StringTable.bhg(-874771233));
                // The Name warning key is the literal "Name", matching the GetFieldWarning calls
                // just below.
                __builder2.AddComponentParameter(82, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, "Name")));
                __builder2.AddComponentParameter(83, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.Name, value => M.Name = value, "Name")));
                __builder2.AddComponentParameter(84, "Value", M.Name);
                __builder2.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.Name = __value, M.Name)));
                __builder2.AddComponentParameter(86, "ValueExpression", (Expression<Func<string>>)(() => M.Name));
                __builder2.CloseComponent();
                if (!string.IsNullOrEmpty(GetFieldWarning("Name")))
                {
                    __builder2.OpenElement(87, "div");
                    __builder2.AddAttribute(88, "class", StringTable.bhg(-874730273));
                    __builder2.AddContent(89, GetFieldWarning("Name"));
                    __builder2.CloseElement();
                }

                ac.aqa<string>(__builder2, 90, 91, (Expression<Func<string>>)(() => M.Name));
                __builder2.CloseElement();
                __builder2.AddMarkupContent(92, StringTable.bhg(-874741329));
                __builder2.OpenElement(93, "div");
                __builder2.AddAttribute(94, "class", StringTable.bhg(-874669962));
                __builder2.OpenElement(95, "label");
                __builder2.AddAttribute(96, "for", StringTable.bhg(-874729008));
                __builder2.AddContent(97, Texts.ConnectionType);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(98, StringTable.bhg(-874741618));
                // The connection type list comes from ServerTypes. The sections below are chosen
                // from M's IsDesktop, IsQcs, IsNtlm and similar properties, which are read again
                // on each render.
                __builder2.OpenComponent<SfDropDownList<ServerConnectionType, ServerConnectionType>>(99);
                __builder2.AddComponentParameter(100, "DataSource", ServerTypes);
                __builder2.AddComponentParameter(101, "Value", M.ConnectionType);
                __builder2.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<ServerConnectionType>(this, RuntimeHelpers.CreateInferredEventCallback<ServerConnectionType>(this, __value => M.ConnectionType = __value, M.ConnectionType)));
                __builder2.AddComponentParameter(103, "ValueExpression", (Expression<Func<ServerConnectionType>>)(() => M.ConnectionType));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();

                // Host row for non-desktop connections. The port sits in the same row only in
                // advanced mode, and only for non-QCS connections.
                if (!M.IsDesktop)
                {
                    __builder2.OpenElement(104, "div");
                    __builder2.AddAttribute(105, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(106, "div");
                    __builder2.AddAttribute(107, "class", StringTable.bhg(-874669866));
                    __builder2.OpenElement(108, "label");
                    __builder2.AddAttribute(109, "for", StringTable.bhg(-874669987));
                    __builder2.AddContent(110, Texts.Host);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(111, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(112);
                    __builder2.AddAttribute(113, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(114, StringTable.bhg(-874665508))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(115, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfTextBox>(116);
                    __builder2.AddComponentParameter(117, StringTable.bhg(-874726873), StringTable.bhg(-874669987));
                    __builder2.AddComponentParameter(118, "IsReadOnly", M.IsDesktop);
                    __builder2.AddComponentParameter(119, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874709537))));
                    // Host blur goes through OnHostBlur, which normalizes before sanitizing. Its
                    // warning key is the same string-table key used here and inside OnHostBlur.
                    __builder2.AddComponentParameter(120, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, OnHostBlur));
                    __builder2.AddComponentParameter(121, "Value", M.Host);
                    __builder2.AddComponentParameter(122, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.Host = __value, M.Host)));
                    __builder2.AddComponentParameter(123, "ValueExpression", (Expression<Func<string>>)(() => M.Host));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874709537))))
                    {
                        __builder2.OpenElement(124, "div");
                        __builder2.AddAttribute(125, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(126, GetFieldWarning(StringTable.bhg(-874709537)));
                        __builder2.CloseElement();
                    }

                    ac.aqb<string>(__builder2, 127, 128, (Expression<Func<string>>)(() => M.Host));
                    __builder2.CloseElement();
                    if (!M.IsQcs && showAdvanced)
                    {
                        __builder2.OpenElement(129, "div");
                        __builder2.AddAttribute(130, "class", StringTable.bhg(-874669962));
                        __builder2.OpenElement(131, "label");
                        __builder2.AddAttribute(132, "for", StringTable.bhg(-874670000));
                        __builder2.AddContent(133, Texts.Port);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(134, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(135);
                        __builder2.AddAttribute(136, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(137, StringTable.bhg(-874665695))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(138, StringTable.bhg(-874741198));
                        ac.aqc<int>(__builder2, 139, 140, false, 141, 0, 142, StringTable.bhg(-874670000), 143, StringTable.bhg(-874670005), 144, M.Port, 145, EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => M.Port = __value, M.Port)), 146, (Expression<Func<int>>)(() => M.Port));
                        __builder2.AddMarkupContent(147, StringTable.bhg(-874741198));
                        ac.aqd<int>(__builder2, 148, 149, (Expression<Func<int>>)(() => M.Port));
                        __builder2.CloseElement();
                    }

                    __builder2.CloseElement();
                }

                // Security and proxy row, for advanced, non-desktop, non-QCS connections. The
                // secure setting appears for NTLM, certificate, Windows, QlikLogin and header
                // connections; the proxy field appears for the same kinds except certificate.
                if (showAdvanced && !M.IsDesktop && !M.IsQcs)
                {
                    __builder2.OpenElement(150, "div");
                    __builder2.AddAttribute(151, "class", StringTable.bhg(-874735923));
                    __builder2.AddAttribute(152, "role", StringTable.bhg(-874670013));
                    if (showAdvanced)
                    {
                        if (M.IsNtlm || M.IsCertificate || M.IsWindows || M.IsQlikLogin || M.IsHeader)
                        {
                            __builder2.OpenElement(153, "div");
                            __builder2.AddAttribute(154, "class", StringTable.bhg(-874669962));
                            __builder2.OpenElement(155, "label");
                            __builder2.AddAttribute(156, "for", StringTable.bhg(-874670033));
                            __builder2.AddAttribute(157, StringTable.bhg(-874728002), StringTable.bhg(-874670050));
                            __builder2.AddContent(158, Texts.IsSecure);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(159, StringTable.bhg(-874741198));
                            __builder2.OpenComponent<InfoTooltip>(160);
                            __builder2.AddAttribute(161, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(162, StringTable.bhg(-874665858))));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(163, StringTable.bhg(-874741198));
                            __builder2.OpenElement(164, "div");
                            __builder2.AddAttribute(165, "class", StringTable.bhg(-874740418));
                            ac.aqe<bool>(__builder2, 166, 167, StringTable.bhg(-874737854), 168, StringTable.bhg(-874670070), 169, StringTable.bhg(-874669063), 170, StringTable.bhg(-874668346), 171, M.IsSecure, 172, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.IsSecure = __value, M.IsSecure)), 173, (Expression<Func<bool>>)(() => M.IsSecure));
                            __builder2.AddMarkupContent(174, StringTable.bhg(-874763651));
                            ac.aqf<bool>(__builder2, 175, 176, StringTable.bhg(-874737847), 177, StringTable.bhg(-874670070), 178, StringTable.bhg(-874740103), 179, M.IsSecure, 180, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.IsSecure = __value, M.IsSecure)), 181, (Expression<Func<bool>>)(() => M.IsSecure));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                    }

                    if (showAdvanced)
                    {
                        if (M.IsNtlm || M.IsWindows || M.IsQlikLogin || M.IsHeader)
                        {
                            __builder2.OpenElement(182, "div");
                            __builder2.AddAttribute(183, "class", StringTable.bhg(-874669962));
                            __builder2.OpenElement(184, "label");
                            __builder2.AddAttribute(185, "for", StringTable.bhg(-874669076));
                            __builder2.AddContent(186, Texts.Proxy);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(187, StringTable.bhg(-874741198));
                            __builder2.OpenComponent<InfoTooltip>(188);
                            __builder2.AddAttribute(189, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(190, StringTable.bhg(-874665957))));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(191, StringTable.bhg(-874741198));
                            __builder2.OpenComponent<SfTextBox>(192);
                            __builder2.AddComponentParameter(193, StringTable.bhg(-874726873), StringTable.bhg(-874669076));
                            __builder2.AddComponentParameter(194, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669088))));
                            __builder2.AddComponentParameter(195, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.Proxy, value => M.Proxy = value, StringTable.bhg(-874669088))));
                            __builder2.AddComponentParameter(196, "Value", M.Proxy);
                            __builder2.AddComponentParameter(197, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.Proxy = __value, M.Proxy)));
                            __builder2.AddComponentParameter(198, "ValueExpression", (Expression<Func<string>>)(() => M.Proxy));
                            __builder2.CloseComponent();
                            if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669088))))
                            {
                                __builder2.OpenElement(199, "div");
                                __builder2.AddAttribute(200, "class", StringTable.bhg(-874730273));
                                __builder2.AddContent(201, GetFieldWarning(StringTable.bhg(-874669088)));
                                __builder2.CloseElement();
                            }

                            ac.aqg<string>(__builder2, 202, 203, (Expression<Func<string>>)(() => M.Proxy));
                            __builder2.CloseElement();
                        }
                    }

                    __builder2.CloseElement();
                }

                // Engine host and port, load balancing, and QRS host and port, for certificate and
                // QlikLogin connections in advanced mode. This block is not gated on desktop or
                // QCS.
                if (showAdvanced)
                {
                    if (M.IsCertificate || M.IsQlikLogin)
                    {
                        __builder2.OpenElement(204, "div");
                        __builder2.AddAttribute(205, "class", StringTable.bhg(-874735923));
                        __builder2.OpenElement(206, "div");
                        __builder2.AddAttribute(207, "class", StringTable.bhg(-874669866));
                        __builder2.OpenElement(208, "label");
                        __builder2.AddAttribute(209, "for", StringTable.bhg(-874669100));
                        __builder2.AddContent(210, Texts.EngineHost);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(211, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<InfoTooltip>(212);
                        __builder2.AddAttribute(213, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(214, StringTable.bhg(-874665046))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(215, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<SfTextBox>(216);
                        __builder2.AddComponentParameter(217, StringTable.bhg(-874726873), StringTable.bhg(-874669100));
                        __builder2.AddComponentParameter(218, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669115))));
                        __builder2.AddComponentParameter(219, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.EngineHost, value => M.EngineHost = value, StringTable.bhg(-874669115))));
                        __builder2.AddComponentParameter(220, "Value", M.EngineHost);
                        __builder2.AddComponentParameter(221, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.EngineHost = __value, M.EngineHost)));
                        __builder2.AddComponentParameter(222, "ValueExpression", (Expression<Func<string>>)(() => M.EngineHost));
                        __builder2.CloseComponent();
                        if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669115))))
                        {
                            __builder2.OpenElement(223, "div");
                            __builder2.AddAttribute(224, "class", StringTable.bhg(-874730273));
                            __builder2.AddContent(225, GetFieldWarning(StringTable.bhg(-874669115)));
                            __builder2.CloseElement();
                        }

                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(226, StringTable.bhg(-874662058));
                        __builder2.OpenElement(227, "div");
                        __builder2.AddAttribute(228, "class", StringTable.bhg(-874669962));
                        __builder2.OpenElement(229, "label");
                        __builder2.AddAttribute(230, "for", StringTable.bhg(-874669130));
                        __builder2.AddContent(231, Texts.EnginePort);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(232, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<InfoTooltip>(233);
                        __builder2.AddAttribute(234, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(235, StringTable.bhg(-874665182))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(236, StringTable.bhg(-874763514));
                        ac.aqh<int>(__builder2, 237, 238, false, 239, 0, 240, StringTable.bhg(-874669130), 241, StringTable.bhg(-874670005), 242, M.EnginePort, 243, EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => M.EnginePort = __value, M.EnginePort)), 244, (Expression<Func<int>>)(() => M.EnginePort));
                        __builder2.AddMarkupContent(245, StringTable.bhg(-874763514));
                        ac.aqi<int>(__builder2, 246, 247, (Expression<Func<int>>)(() => M.EnginePort));
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(248, StringTable.bhg(-874662058));
                        __builder2.OpenElement(249, "div");
                        __builder2.AddAttribute(250, "class", StringTable.bhg(-874669962));
                        __builder2.OpenElement(251, "label");
                        __builder2.AddAttribute(252, "for", StringTable.bhg(-874669145));
                        __builder2.AddContent(253, Texts.UseQlikLoadBalancing);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(254, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<InfoTooltip>(255);
                        __builder2.AddComponentParameter(256, "Position", Syncfusion.Blazor.Popups.Position.TopCenter);
                        __builder2.AddAttribute(257, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(258, StringTable.bhg(-874665308))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(259, StringTable.bhg(-874763514));
                        __builder2.OpenElement(260, "div");
                        __builder2.AddAttribute(261, "class", StringTable.bhg(-874669174));
                        ac.aqj<bool>(__builder2, 262, 263, StringTable.bhg(-874669145), 264, M.UseQlikLoadBalancing, 265, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.UseQlikLoadBalancing = __value, M.UseQlikLoadBalancing)), 266, (Expression<Func<bool>>)(() => M.UseQlikLoadBalancing));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(267, StringTable.bhg(-874741329));
                        __builder2.OpenElement(268, "div");
                        __builder2.AddAttribute(269, "class", StringTable.bhg(-874735923));
                        __builder2.OpenElement(270, "div");
                        __builder2.AddAttribute(271, "class", StringTable.bhg(-874669866));
                        __builder2.OpenElement(272, "label");
                        __builder2.AddAttribute(273, "for", StringTable.bhg(-874669190));
                        __builder2.AddContent(274, Texts.QrsHost);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(275, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<InfoTooltip>(276);
                        __builder2.AddAttribute(277, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(278, StringTable.bhg(-874665412))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(279, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<SfTextBox>(280);
                        __builder2.AddComponentParameter(281, StringTable.bhg(-874726873), StringTable.bhg(-874669100));
                        __builder2.AddComponentParameter(282, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669208))));
                        __builder2.AddComponentParameter(283, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.QrsHost, value => M.QrsHost = value, StringTable.bhg(-874669208))));
                        __builder2.AddComponentParameter(284, "Value", M.QrsHost);
                        __builder2.AddComponentParameter(285, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.QrsHost = __value, M.QrsHost)));
                        __builder2.AddComponentParameter(286, "ValueExpression", (Expression<Func<string>>)(() => M.QrsHost));
                        __builder2.CloseComponent();
                        if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669208))))
                        {
                            __builder2.OpenElement(287, "div");
                            __builder2.AddAttribute(288, "class", StringTable.bhg(-874730273));
                            __builder2.AddContent(289, GetFieldWarning(StringTable.bhg(-874669208)));
                            __builder2.CloseElement();
                        }

                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(290, StringTable.bhg(-874741618));
                        __builder2.OpenElement(291, "div");
                        __builder2.AddAttribute(292, "class", StringTable.bhg(-874669962));
                        __builder2.OpenElement(293, "label");
                        __builder2.AddAttribute(294, "for", StringTable.bhg(-874670000));
                        __builder2.AddContent(295, Texts.QrsPort);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(296, StringTable.bhg(-874763514));
                        __builder2.OpenComponent<InfoTooltip>(297);
                        __builder2.AddAttribute(298, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(299, StringTable.bhg(-874666576))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(300, StringTable.bhg(-874763514));
                        ac.aqk<int>(__builder2, 301, 302, false, 303, 0, 304, StringTable.bhg(-874669218), 305, StringTable.bhg(-874670005), 306, M.QrsPort, 307, EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => M.QrsPort = __value, M.QrsPort)), 308, (Expression<Func<int>>)(() => M.QrsPort));
                        __builder2.AddMarkupContent(309, StringTable.bhg(-874763514));
                        ac.aql<int>(__builder2, 310, 311, (Expression<Func<int>>)(() => M.QrsPort));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }

                // User id and user directory appear for NTLM and certificate connections whether
                // or not advanced mode is on.
                if (M.IsNtlm || M.IsCertificate)
                {
                    __builder2.OpenElement(312, "div");
                    __builder2.AddAttribute(313, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(314, "div");
                    __builder2.AddAttribute(315, "class", StringTable.bhg(-874669962));
                    __builder2.OpenElement(316, "label");
                    __builder2.AddAttribute(317, "for", StringTable.bhg(-874669236));
                    __builder2.AddContent(318, Texts.UserId);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(319, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(320);
                    __builder2.AddAttribute(321, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(322, StringTable.bhg(-874666698))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(323, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfTextBox>(324);
                    __builder2.AddComponentParameter(325, StringTable.bhg(-874726873), StringTable.bhg(-874669236));
                    __builder2.AddComponentParameter(326, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874728893))));
                    __builder2.AddComponentParameter(327, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.UserId, value => M.UserId = value, StringTable.bhg(-874728893))));
                    __builder2.AddComponentParameter(328, "Value", M.UserId);
                    __builder2.AddComponentParameter(329, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.UserId = __value, M.UserId)));
                    __builder2.AddComponentParameter(330, "ValueExpression", (Expression<Func<string>>)(() => M.UserId));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874728893))))
                    {
                        __builder2.OpenElement(331, "div");
                        __builder2.AddAttribute(332, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(333, GetFieldWarning(StringTable.bhg(-874728893)));
                        __builder2.CloseElement();
                    }

                    ac.aqm<string>(__builder2, 334, 335, (Expression<Func<string>>)(() => M.UserId));
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(336, StringTable.bhg(-874741618));
                    __builder2.OpenElement(337, "div");
                    __builder2.AddAttribute(338, "class", StringTable.bhg(-874669962));
                    __builder2.OpenElement(339, "label");
                    __builder2.AddAttribute(340, "for", StringTable.bhg(-874669247));
                    __builder2.AddContent(341, Texts.UserDirectory);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(342, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(343);
                    __builder2.AddAttribute(344, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(345, StringTable.bhg(-874666854))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(346, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfTextBox>(347);
                    __builder2.AddComponentParameter(348, StringTable.bhg(-874726873), StringTable.bhg(-874669247));
                    __builder2.AddComponentParameter(349, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669257))));
                    __builder2.AddComponentParameter(350, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.UserDirectory, value => M.UserDirectory = value, StringTable.bhg(-874669257))));
                    __builder2.AddComponentParameter(351, "Value", M.UserDirectory);
                    __builder2.AddComponentParameter(352, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.UserDirectory = __value, M.UserDirectory)));
                    __builder2.AddComponentParameter(353, "ValueExpression", (Expression<Func<string>>)(() => M.UserDirectory));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669257))))
                    {
                        __builder2.OpenElement(354, "div");
                        __builder2.AddAttribute(355, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(356, GetFieldWarning(StringTable.bhg(-874669257)));
                        __builder2.CloseElement();
                    }

                    ac.aqn<string>(__builder2, 357, 358, (Expression<Func<string>>)(() => M.UserDirectory));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // NTLM password. This field, the certificate password and the client secret have
                // no change or blur callbacks, so they get no browser check, no sanitizing and no
                // warning.
                if (M.IsNtlm)
                {
                    __builder2.OpenElement(359, "div");
                    __builder2.AddAttribute(360, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(361, "div");
                    __builder2.AddAttribute(362, "class", StringTable.bhg(-874669866));
                    __builder2.OpenElement(363, "label");
                    __builder2.AddAttribute(364, "for", StringTable.bhg(-874728991));
                    __builder2.AddContent(365, Texts.Password);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(366, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(367);
                    __builder2.AddAttribute(368, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(369, StringTable.bhg(-874666906))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(370, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfTextBox>(371);
                    __builder2.AddComponentParameter(372, "Type", InputType.Password);
                    __builder2.AddComponentParameter(373, StringTable.bhg(-874726873), StringTable.bhg(-874728991));
                    __builder2.AddComponentParameter(374, "Value", M.Password);
                    __builder2.AddComponentParameter(375, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.Password = __value, M.Password)));
                    __builder2.AddComponentParameter(376, "ValueExpression", (Expression<Func<string>>)(() => M.Password));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(377, StringTable.bhg(-874763514));
                    ac.aqo<string>(__builder2, 378, 379, (Expression<Func<string>>)(() => M.Password));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // Certificate path for certificate and QlikLogin connections; its password field
                // is shown only in advanced mode.
                if (M.IsCertificate || M.IsQlikLogin)
                {
                    __builder2.OpenElement(380, "div");
                    __builder2.AddAttribute(381, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(382, "div");
                    __builder2.AddAttribute(383, "class", StringTable.bhg(-874669866));
                    __builder2.OpenElement(384, "label");
                    __builder2.AddAttribute(385, "for", StringTable.bhg(-874669277));
                    __builder2.AddContent(386, Texts.CertificatePath);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(387, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(388);
                    __builder2.AddAttribute(389, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(390, StringTable.bhg(-874666981))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(391, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfTextBox>(392);
                    __builder2.AddComponentParameter(393, StringTable.bhg(-874726873), StringTable.bhg(-874669277));
                    __builder2.AddComponentParameter(394, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669294))));
                    __builder2.AddComponentParameter(395, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.CertificatePath, value => M.CertificatePath = value, StringTable.bhg(-874669294))));
                    __builder2.AddComponentParameter(396, "Value", M.CertificatePath);
                    __builder2.AddComponentParameter(397, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.CertificatePath = __value, M.CertificatePath)));
                    __builder2.AddComponentParameter(398, "ValueExpression", (Expression<Func<string>>)(() => M.CertificatePath));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669294))))
                    {
                        __builder2.OpenElement(399, "div");
                        __builder2.AddAttribute(400, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(401, GetFieldWarning(StringTable.bhg(-874669294)));
                        __builder2.CloseElement();
                    }

                    ac.aqp<string>(__builder2, 402, 403, (Expression<Func<string>>)(() => M.CertificatePath));
                    __builder2.CloseElement();
                    if (showAdvanced)
                    {
                        __builder2.OpenElement(404, "div");
                        __builder2.AddAttribute(405, "class", StringTable.bhg(-874669962));
                        __builder2.OpenElement(406, "label");
                        __builder2.AddAttribute(407, "for", StringTable.bhg(-874669320));
                        __builder2.AddContent(408, Texts.CertificatePassword);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(409, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(410);
                        __builder2.AddAttribute(411, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(412, StringTable.bhg(-874666088))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(413, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<SfTextBox>(414);
                        __builder2.AddComponentParameter(415, "Type", InputType.Password);
                        __builder2.AddComponentParameter(416, StringTable.bhg(-874726873), StringTable.bhg(-874728991));
                        __builder2.AddComponentParameter(417, "Value", M.CertificatePassword);
                        __builder2.AddComponentParameter(418, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.CertificatePassword = __value, M.CertificatePassword)));
                        __builder2.AddComponentParameter(419, "ValueExpression", (Expression<Func<string>>)(() => M.CertificatePassword));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(420, StringTable.bhg(-874741198));
                        ac.aqq<string>(__builder2, 421, 422, (Expression<Func<string>>)(() => M.CertificatePassword));
                        __builder2.CloseElement();
                    }

                    __builder2.CloseElement();
                }

                // QCS connections choose between two auth methods. ClientIdSecret shows the
                // impersonation switch and the client id and secret fields; ApiKey shows the API
                // key field.
                if (M.IsQcs)
                {
                    __builder2.OpenElement(423, "div");
                    __builder2.AddAttribute(424, "class", StringTable.bhg(-874730164));
                    __builder2.OpenElement(425, "label");
                    __builder2.AddAttribute(426, "for", StringTable.bhg(-874669333));
                    __builder2.AddContent(427, Texts.QcsAuthMethod);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(428, StringTable.bhg(-874741618));
                    __builder2.OpenComponent<InfoTooltip>(429);
                    __builder2.AddAttribute(430, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(431, StringTable.bhg(-874666184))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(432, StringTable.bhg(-874741618));
                    __builder2.OpenElement(433, "div");
                    __builder2.AddAttribute(434, "class", StringTable.bhg(-874669353));
                    ac.aqr<QcsAuthMethod>(__builder2, 435, 436, StringTable.bhg(-874669369), 437, StringTable.bhg(-874669400), 438, StringTable.bhg(-874669420), 439, StringTable.bhg(-874668346), 440, M.QcsAuthMethod, 441, EventCallback.Factory.Create<QcsAuthMethod>(this, RuntimeHelpers.CreateInferredEventCallback<QcsAuthMethod>(this, __value => M.QcsAuthMethod = __value, M.QcsAuthMethod)), 442, (Expression<Func<QcsAuthMethod>>)(() => M.QcsAuthMethod));
                    __builder2.AddMarkupContent(443, StringTable.bhg(-874763514));
                    ac.aqs<QcsAuthMethod>(__builder2, 444, 445, StringTable.bhg(-874669432), 446, StringTable.bhg(-874669400), 447, StringTable.bhg(-874669449), 448, M.QcsAuthMethod, 449, EventCallback.Factory.Create<QcsAuthMethod>(this, RuntimeHelpers.CreateInferredEventCallback<QcsAuthMethod>(this, __value => M.QcsAuthMethod = __value, M.QcsAuthMethod)), 450, (Expression<Func<QcsAuthMethod>>)(() => M.QcsAuthMethod));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    if (M.QcsAuthMethod == QcsAuthMethod.ClientIdSecret)
                    {
                        __builder2.OpenElement(451, "div");
                        __builder2.AddAttribute(452, "class", StringTable.bhg(-874735923));
                        __builder2.OpenElement(453, "div");
                        __builder2.AddAttribute(454, "class", StringTable.bhg(-874669468));
                        __builder2.OpenElement(455, "label");
                        __builder2.AddAttribute(456, "for", StringTable.bhg(-874669485));
                        __builder2.AddContent(457, Texts.QcsImpersonateUser);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(458, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(459);
                        __builder2.AddAttribute(460, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(461, StringTable.bhg(-874666226))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(462, StringTable.bhg(-874741198));
                        __builder2.OpenElement(463, "div");
                        __builder2.AddAttribute(464, "class", StringTable.bhg(-874669174));
                        ac.aqt<bool>(__builder2, 465, 466, StringTable.bhg(-874669485), 467, M.QcsImpersonateUser, 468, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.QcsImpersonateUser = __value, M.QcsImpersonateUser)), 469, (Expression<Func<bool>>)(() => M.QcsImpersonateUser));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }

                    if (M.QcsAuthMethod == QcsAuthMethod.ClientIdSecret)
                    {
                        __builder2.OpenElement(470, "div");
                        __builder2.AddAttribute(471, "class", StringTable.bhg(-874735923));
                        __builder2.OpenElement(472, "div");
                        __builder2.AddAttribute(473, "class", StringTable.bhg(-874669866));
                        __builder2.OpenElement(474, "label");
                        __builder2.AddAttribute(475, "for", StringTable.bhg(-874669516));
                        __builder2.AddContent(476, Texts.QcsClientId);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(477, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(478);
                        __builder2.AddAttribute(479, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(480, StringTable.bhg(-874666324))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(481, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<SfTextBox>(482);
                        __builder2.AddComponentParameter(483, "Type", InputType.Password);
                        __builder2.AddComponentParameter(484, StringTable.bhg(-874726873), StringTable.bhg(-874669516));
                        __builder2.AddComponentParameter(485, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874669530))));
                        __builder2.AddComponentParameter(486, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.QcsClientId, value => M.QcsClientId = value, StringTable.bhg(-874669530))));
                        __builder2.AddComponentParameter(487, "Value", M.QcsClientId);
                        __builder2.AddComponentParameter(488, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.QcsClientId = __value, M.QcsClientId)));
                        __builder2.AddComponentParameter(489, "ValueExpression", (Expression<Func<string>>)(() => M.QcsClientId));
                        __builder2.CloseComponent();
                        if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874669530))))
                        {
                            __builder2.OpenElement(490, "div");
                            __builder2.AddAttribute(491, "class", StringTable.bhg(-874730273));
                            __builder2.AddContent(492, GetFieldWarning(StringTable.bhg(-874669530)));
                            __builder2.CloseElement();
                        }

                        ac.aqu<string>(__builder2, 493, 494, (Expression<Func<string>>)(() => M.QcsClientId));
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(495, StringTable.bhg(-874763514));
                        __builder2.OpenElement(496, "div");
                        __builder2.AddAttribute(497, "class", StringTable.bhg(-874669866));
                        __builder2.OpenElement(498, "label");
                        __builder2.AddAttribute(499, "for", StringTable.bhg(-874669552));
                        __builder2.AddContent(500, Texts.QcsClientSecret);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(501, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(502);
                        __builder2.AddAttribute(503, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(504, StringTable.bhg(-874666351))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(505, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<SfTextBox>(506);
                        __builder2.AddComponentParameter(507, "Type", InputType.Password);
                        __builder2.AddComponentParameter(508, StringTable.bhg(-874726873), StringTable.bhg(-874669552));
                        __builder2.AddComponentParameter(509, "Value", M.QcsClientSecret);
                        __builder2.AddComponentParameter(510, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.QcsClientSecret = __value, M.QcsClientSecret)));
                        __builder2.AddComponentParameter(511, "ValueExpression", (Expression<Func<string>>)(() => M.QcsClientSecret));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(512, StringTable.bhg(-874741198));
                        ac.aqv<string>(__builder2, 513, 514, (Expression<Func<string>>)(() => M.QcsClientSecret));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }

                    // The API key is a password-type input but, unlike the client secret, goes
                    // through the change and blur checks with its own warning key.
                    if (M.QcsAuthMethod == QcsAuthMethod.ApiKey)
                    {
                        __builder2.OpenElement(515, "div");
                        __builder2.AddAttribute(516, "class", StringTable.bhg(-874735923));
                        __builder2.OpenElement(517, "div");
                        __builder2.AddAttribute(518, "class", StringTable.bhg(-874670594));
                        __builder2.OpenElement(519, "label");
                        __builder2.AddAttribute(520, "for", StringTable.bhg(-874669449));
                        __builder2.AddContent(521, Texts.ApiKey);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(522, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<InfoTooltip>(523);
                        __builder2.AddAttribute(524, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(525, StringTable.bhg(-874666382))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(526, StringTable.bhg(-874741198));
                        __builder2.OpenComponent<SfTextBox>(527);
                        __builder2.AddComponentParameter(528, "Type", InputType.Password);
                        __builder2.AddComponentParameter(529, StringTable.bhg(-874726873), StringTable.bhg(-874669449));
                        __builder2.AddComponentParameter(530, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874670619))));
                        __builder2.AddComponentParameter(531, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.ApiKey, value => M.ApiKey = value, StringTable.bhg(-874670619))));
                        __builder2.AddComponentParameter(532, "Value", M.ApiKey);
                        __builder2.AddComponentParameter(533, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.ApiKey = __value, M.ApiKey)));
                        __builder2.AddComponentParameter(534, "ValueExpression", (Expression<Func<string>>)(() => M.ApiKey));
                        __builder2.CloseComponent();
                        if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874670619))))
                        {
                            __builder2.OpenElement(535, "div");
                            __builder2.AddAttribute(536, "class", StringTable.bhg(-874730273));
                            __builder2.AddContent(537, GetFieldWarning(StringTable.bhg(-874670619)));
                            __builder2.CloseElement();
                        }

                        ac.aqw<string>(__builder2, 538, 539, (Expression<Func<string>>)(() => M.ApiKey));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }

                // Header connections get the header-name field, with the usual change, blur and
                // warning handling.
                if (M.IsHeader)
                {
                    __builder2.OpenElement(540, "div");
                    __builder2.AddAttribute(541, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(542, "div");
                    __builder2.AddAttribute(543, "class", StringTable.bhg(-874669866));
                    __builder2.OpenElement(544, "label");
                    __builder2.AddAttribute(545, "for", StringTable.bhg(-874670630));
                    __builder2.AddContent(546, Texts.QlikHeaderName);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(547, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(548);
                    __builder2.AddAttribute(549, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(550, StringTable.bhg(-874666437))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(551, StringTable.bhg(-874670649));
                    __builder2.OpenComponent<SfTextBox>(552);
                    __builder2.AddComponentParameter(553, StringTable.bhg(-874726873), StringTable.bhg(-874670630));
                    __builder2.AddComponentParameter(554, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874670710))));
                    __builder2.AddComponentParameter(555, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.QlikHeaderName, value => M.QlikHeaderName = value, StringTable.bhg(-874670710))));
                    __builder2.AddComponentParameter(556, "Value", M.QlikHeaderName);
                    __builder2.AddComponentParameter(557, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.QlikHeaderName = __value, M.QlikHeaderName)));
                    __builder2.AddComponentParameter(558, "ValueExpression", (Expression<Func<string>>)(() => M.QlikHeaderName));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874670710))))
                    {
                        __builder2.OpenElement(559, "div");
                        __builder2.AddAttribute(560, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(561, GetFieldWarning(StringTable.bhg(-874670710)));
                        __builder2.CloseElement();
                    }

                    ac.aqx<string>(__builder2, 562, 563, (Expression<Func<string>>)(() => M.QlikHeaderName));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // App list settings, for advanced, non-desktop, non-QCS connections; each
                // drop-down lists every value of its enum.
                if (showAdvanced && !M.IsDesktop && !M.IsQcs)
                {
                    __builder2.OpenElement(564, "div");
                    __builder2.AddAttribute(565, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(566, "div");
                    __builder2.AddAttribute(567, "class", StringTable.bhg(-874669962));
                    __builder2.OpenElement(568, "label");
                    __builder2.AddAttribute(569, "for", StringTable.bhg(-874670729));
                    __builder2.AddContent(570, Texts.ApplistRule);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(571, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(572);
                    __builder2.AddAttribute(573, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(574, StringTable.bhg(-874666495))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(575, StringTable.bhg(-874670649));
                    __builder2.OpenComponent<SfDropDownList<ApplistRule, ApplistRule>>(576);
                    __builder2.AddComponentParameter(577, "DataSource", ApplistRules);
                    __builder2.AddComponentParameter(578, "Value", M.ApplistRule);
                    __builder2.AddComponentParameter(579, "ValueChanged", EventCallback.Factory.Create<ApplistRule>(this, RuntimeHelpers.CreateInferredEventCallback<ApplistRule>(this, __value => M.ApplistRule = __value, M.ApplistRule)));
                    __builder2.AddComponentParameter(580, "ValueExpression", (Expression<Func<ApplistRule>>)(() => M.ApplistRule));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(581, StringTable.bhg(-874741618));
                    __builder2.OpenElement(582, "div");
                    __builder2.AddAttribute(583, "class", StringTable.bhg(-874669962));
                    __builder2.OpenElement(584, "label");
                    __builder2.AddAttribute(585, "for", StringTable.bhg(-874670751));
                    __builder2.AddContent(586, Texts.SecurityRuleContext);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(587, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(588);
                    __builder2.AddAttribute(589, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(590, StringTable.bhg(-874667620))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(591, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<SfDropDownList<SecurityRuleContext, SecurityRuleContext>>(592);
                    __builder2.AddComponentParameter(593, "DataSource", SecurityRuleContexts);
                    __builder2.AddComponentParameter(594, "Value", M.SecurityRuleContext);
                    __builder2.AddComponentParameter(595, "ValueChanged", EventCallback.Factory.Create<SecurityRuleContext>(this, RuntimeHelpers.CreateInferredEventCallback<SecurityRuleContext>(this, __value => M.SecurityRuleContext = __value, M.SecurityRuleContext)));
                    __builder2.AddComponentParameter(596, "ValueExpression", (Expression<Func<SecurityRuleContext>>)(() => M.SecurityRuleContext));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(597, StringTable.bhg(-874741618));
                    __builder2.OpenElement(598, "div");
                    __builder2.AddAttribute(599, "class", StringTable.bhg(-874669962));
                    __builder2.OpenElement(600, "label");
                    __builder2.AddAttribute(601, "for", StringTable.bhg(-874670773));
                    __builder2.AddContent(602, Texts.ApplistBatchSize);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(603, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(604);
                    __builder2.AddAttribute(605, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(606, StringTable.bhg(-874667704))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(607, StringTable.bhg(-874763514));
                    ac.aqy<int>(__builder2, 608, 609, false, 610, 100, 611, StringTable.bhg(-874670798), 612, StringTable.bhg(-874670005), 613, false, 614, StringTable.bhg(-874670823), 615, M.ApplistBatchSize, 616, EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => M.ApplistBatchSize = __value, M.ApplistBatchSize)), 617, (Expression<Func<int>>)(() => M.ApplistBatchSize));
                    __builder2.AddMarkupContent(618, StringTable.bhg(-874741198));
                    ac.aqz<int>(__builder2, 619, 620, (Expression<Func<int>>)(() => M.ApplistBatchSize));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // The auth group field is shown only when IXLALIX authentication is active, advanced
                // mode is on and the connection is not a desktop one.
                if (showAdvanced && AdminService.IxlalixAuthenticationActive && !M.IsDesktop)
                {
                    __builder2.OpenElement(621, "div");
                    __builder2.AddAttribute(622, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(623, "div");
                    __builder2.AddAttribute(624, "class", StringTable.bhg(-874670594));
                    __builder2.OpenElement(625, "label");
                    __builder2.AddAttribute(626, "for", StringTable.bhg(-874670837));
                    __builder2.AddContent(627, Texts.AuthGroup);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(628, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(629);
                    __builder2.AddAttribute(630, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(631, StringTable.bhg(-874667833))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(632, StringTable.bhg(-874670853));
                    __builder2.OpenComponent<SfTextBox>(633);
                    __builder2.AddComponentParameter(634, StringTable.bhg(-874726873), StringTable.bhg(-874670936));
                    __builder2.AddComponentParameter(635, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874670951))));
                    __builder2.AddComponentParameter(636, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.AuthGroups, value => M.AuthGroups = value, StringTable.bhg(-874670951))));
                    __builder2.AddComponentParameter(637, "Value", M.AuthGroups);
                    __builder2.AddComponentParameter(638, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.AuthGroups = __value, M.AuthGroups)));
                    __builder2.AddComponentParameter(639, "ValueExpression", (Expression<Func<string>>)(() => M.AuthGroups));
                    __builder2.CloseComponent();
                    if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874670951))))
                    {
                        __builder2.OpenElement(640, "div");
                        __builder2.AddAttribute(641, "class", StringTable.bhg(-874730273));
                        __builder2.AddContent(642, GetFieldWarning(StringTable.bhg(-874670951)));
                        __builder2.CloseElement();
                    }

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // Filter heading for advanced mode. The stream and space pickers below share
                // StreamsArrayValue, streamsSpaces and OnBeforeOpen, and are picked by IsQsw or
                // IsQcs.
                if (showAdvanced)
                {
                    __builder2.OpenElement(643, "div");
                    __builder2.AddAttribute(644, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(645, StringTable.bhg(-874729926));
                    __builder2.AddAttribute(646, "class", StringTable.bhg(-874733252));
                    __builder2.AddContent(647, Texts.ConnectionFilters);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                if (showAdvanced && M.IsQsw)
                {
                    __builder2.OpenElement(648, "div");
                    __builder2.AddAttribute(649, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(650, "div");
                    __builder2.AddAttribute(651, "class", StringTable.bhg(-874670594));
                    __builder2.OpenElement(652, "label");
                    __builder2.AddAttribute(653, "for", StringTable.bhg(-874670966));
                    __builder2.AddContent(654, Texts.StreamNames);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(655, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(656);
                    __builder2.AddAttribute(657, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(658, StringTable.bhg(-874667959))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(659, StringTable.bhg(-874670988));
                    // Items use Name for both text and value, so the stored filter is the
                    // comma-joined stream names.
                    __builder2.OpenComponent<SfMultiSelect<string[], SpaceOrStream>>(660);
                    __builder2.AddComponentParameter(661, "Value", StreamsArrayValue);
                    __builder2.AddComponentParameter(662, "ValueChanged", EventCallback.Factory.Create<string[]>(this, __value => StreamsArrayValue = __value));
                    __builder2.AddComponentParameter(663, "DataSource", streamsSpaces);
                    __builder2.AddComponentParameter(664, "Mode", VisualMode.Box);
                    __builder2.AddComponentParameter(665, "ShowSelectAll", true);
                    __builder2.AddComponentParameter(666, "ShowDropDownIcon", true);
                    __builder2.AddComponentParameter(667, "Placeholder", Texts.StreamNames);
                    __builder2.AddAttribute(668, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<MultiSelectFieldSettings>(669);
                        __builder3.AddComponentParameter(670, "Text", "Name");
                        __builder3.AddComponentParameter(671, "Value", "Name");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(672, StringTable.bhg(-874741198));
                        __builder3.OpenComponent<MultiSelectEvents<string[], SpaceOrStream>>(673);
                        // Opening the popup triggers the one-time fetch in OnBeforeOpen; later
                        // opens for the same connection reuse streamsSpaces.
                        __builder3.AddComponentParameter(674, "OnOpen", EventCallback.Factory.Create<BeforeOpenEventArgs>(this, OnBeforeOpen));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // Same picker for QCS spaces; the chosen space names are stored in the same
                // Streams setting.
                if (showAdvanced && M.IsQcs)
                {
                    __builder2.OpenElement(675, "div");
                    __builder2.AddAttribute(676, "class", StringTable.bhg(-874735923));
                    __builder2.OpenElement(677, "div");
                    __builder2.AddAttribute(678, "class", StringTable.bhg(-874670594));
                    __builder2.OpenElement(679, "label");
                    __builder2.AddAttribute(680, "for", StringTable.bhg(-874671067));
                    __builder2.AddContent(681, Texts.SpaceNames);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(682, StringTable.bhg(-874763514));
                    __builder2.OpenComponent<InfoTooltip>(683);
                    __builder2.AddAttribute(684, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(685, StringTable.bhg(-874667091))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(686, StringTable.bhg(-874764076));
                    __builder2.OpenComponent<SfMultiSelect<string[], SpaceOrStream>>(687);
                    __builder2.AddComponentParameter(688, "Value", StreamsArrayValue);
                    __builder2.AddComponentParameter(689, "ValueChanged", EventCallback.Factory.Create<string[]>(this, __value => StreamsArrayValue = __value));
                    __builder2.AddComponentParameter(690, "DataSource", streamsSpaces);
                    __builder2.AddComponentParameter(691, "Mode", VisualMode.Box);
                    __builder2.AddComponentParameter(692, "ShowSelectAll", true);
                    __builder2.AddComponentParameter(693, "ShowDropDownIcon", true);
                    __builder2.AddComponentParameter(694, "Placeholder", Texts.SpaceNames);
                    __builder2.AddAttribute(695, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<MultiSelectFieldSettings>(696);
                        __builder3.AddComponentParameter(697, "Text", "Name");
                        __builder3.AddComponentParameter(698, "Value", "Name");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(699, StringTable.bhg(-874741198));
                        __builder3.OpenComponent<MultiSelectEvents<string[], SpaceOrStream>>(700);
                        __builder3.AddComponentParameter(701, "OnOpen", EventCallback.Factory.Create<BeforeOpenEventArgs>(this, OnBeforeOpen));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // The connection-use section is rendered for every kind of connection, whether or
                // not advanced mode is on.
                __builder2.OpenElement(702, "div");
                __builder2.AddAttribute(703, "class", StringTable.bhg(-874735923));
                __builder2.OpenElement(704, StringTable.bhg(-874729926));
                __builder2.AddAttribute(705, "class", StringTable.bhg(-874733252));
                __builder2.AddContent(706, Texts.ConnectionUse);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(707, StringTable.bhg(-874737782));
                __builder2.OpenElement(708, "div");
                __builder2.AddAttribute(709, "class", StringTable.bhg(-874735923));
                __builder2.OpenElement(710, "div");
                __builder2.AddAttribute(711, "class", StringTable.bhg(-874669468));
                __builder2.OpenElement(712, "label");
                __builder2.AddAttribute(713, "for", StringTable.bhg(-874671082));
                __builder2.AddContent(714, Texts.UseForAnalysis);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(715, StringTable.bhg(-874741618));
                __builder2.OpenComponent<InfoTooltip>(716);
                __builder2.AddAttribute(717, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(718, StringTable.bhg(-874667265))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(719, StringTable.bhg(-874741618));
                __builder2.OpenElement(720, "div");
                __builder2.AddAttribute(721, "class", StringTable.bhg(-874669174));
                ac.ara<bool>(__builder2, 722, 723, StringTable.bhg(-874671082), 724, M.UseForAnalysis, 725, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.UseForAnalysis = __value, M.UseForAnalysis)), 726, (Expression<Func<bool>>)(() => M.UseForAnalysis));
                __builder2.CloseElement();
                __builder2.CloseElement();
                // UseForLogin is shown only when M.CanUseForLogin is true. Turning it on requires
                // a new test; turning it off does not (see OnEditContextFieldChanged).
                if (M.CanUseForLogin)
                {
                    __builder2.OpenElement(727, "div");
                    __builder2.AddAttribute(728, "class", StringTable.bhg(-874669468));
                    __builder2.OpenElement(729, "label");
                    __builder2.AddAttribute(730, "for", nameof(ServerConnectionConfiguration.UseForLogin));
                    __builder2.AddContent(731, Texts.UseForLogin);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(732, StringTable.bhg(-874741198));
                    __builder2.OpenComponent<InfoTooltip>(733);
                    __builder2.AddAttribute(734, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.AddMarkupContent(735, StringTable.bhg(-874667379));
                        __builder3.AddMarkupContent(736, StringTable.bhg(-874668559));
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(737, StringTable.bhg(-874741198));
                    __builder2.OpenElement(738, "div");
                    __builder2.AddAttribute(739, "class", StringTable.bhg(-874669174));
                    ac.arb<bool>(__builder2, 740, 741, nameof(ServerConnectionConfiguration.UseForLogin), 742, isNewConnection, 743, M.UseForLogin, 744, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => M.UseForLogin = __value, M.UseForLogin)), 745, (Expression<Func<bool>>)(() => M.UseForLogin));
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    // For QCS, the web integration id field is shown when the connection is used
                    // for login or impersonates users.
                    if (M.IsQcs)
                    {
                        if (M.UseForLogin || M.QcsImpersonateUser)
                        {
                            __builder2.OpenElement(746, "div");
                            __builder2.AddAttribute(747, "class", StringTable.bhg(-874669866));
                            __builder2.OpenElement(748, "label");
                            __builder2.AddAttribute(749, "for", StringTable.bhg(-874671101));
                            __builder2.AddContent(750, Texts.WebIntegrationId);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(751, StringTable.bhg(-874763651));
                            __builder2.OpenComponent<InfoTooltip>(752);
                            __builder2.AddAttribute(753, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(754, StringTable.bhg(-874668625))));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(755, StringTable.bhg(-874763651));
                            __builder2.OpenComponent<SfTextBox>(756);
                            __builder2.AddComponentParameter(757, "Type", InputType.Password);
                            __builder2.AddComponentParameter(758, StringTable.bhg(-874726873), StringTable.bhg(-874671101));
                            __builder2.AddComponentParameter(759, StringTable.bhg(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, __e => OnFieldChange(__e, StringTable.bhg(-874670102))));
                            __builder2.AddComponentParameter(760, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, __e => SanitizeMember(__e, M.WebIntegrationId, value => M.WebIntegrationId = value, StringTable.bhg(-874670102))));
                            __builder2.AddComponentParameter(761, "Value", M.WebIntegrationId);
                            __builder2.AddComponentParameter(762, "ValueChanged", EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => M.WebIntegrationId = __value, M.WebIntegrationId)));
                            __builder2.AddComponentParameter(763, "ValueExpression", (Expression<Func<string>>)(() => M.WebIntegrationId));
                            __builder2.CloseComponent();
                            if (!string.IsNullOrEmpty(GetFieldWarning(StringTable.bhg(-874670102))))
                            {
                                __builder2.OpenElement(764, "div");
                                __builder2.AddAttribute(765, "class", StringTable.bhg(-874730273));
                                __builder2.AddContent(766, GetFieldWarning(StringTable.bhg(-874670102)));
                                __builder2.CloseElement();
                            }

                            ac.arc<string>(__builder2, 767, 768, (Expression<Func<string>>)(() => M.WebIntegrationId));
                            __builder2.CloseElement();
                        }
                    }
                }

                __builder2.CloseElement();
                __builder2.AddMarkupContent(769, StringTable.bhg(-874670127));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(770, StringTable.bhg(-874739940));
            __builder.OpenElement(771, "div");
            __builder.AddAttribute(772, "class", StringTable.bhg(-874668332));
            __builder.OpenElement(773, "div");
            __builder.AddAttribute(774, "class", StringTable.bhg(-874668346));
            // Test button with a Duration of 60000 ms, ended by TestConnection. It is enabled only
            // when the form is valid and a test is required, so it stays off after a successful
            // test until another relevant edit.
            __builder.OpenComponent<SfProgressButton>(775);
            __builder.AddComponentParameter(776, "Content", Texts.TestConnection);
            __builder.AddComponentParameter(777, "Duration", 60000d);
            __builder.AddComponentParameter(778, "CssClass", StringTable.bhg(-874668376));
            __builder.AddComponentParameter(779, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, TestConnection));
            __builder.AddComponentParameter(780, "Disabled", !isValid || !isTestRequired);
            __builder.AddComponentReferenceCapture(781, __value => bnProgressTest = (SfProgressButton)__value);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(782, StringTable.bhg(-874668401));
            __builder.OpenElement(783, "div");
            __builder.AddAttribute(784, "class", StringTable.bhg(-874668346));
            // Save button; whether it is enabled comes from ShouldSaveBeEnabled, evaluated on each
            // render.
            __builder.OpenComponent<SfProgressButton>(785);
            __builder.AddComponentParameter(786, "Content", Texts.Save);
            __builder.AddComponentParameter(787, "Duration", 60000d);
            __builder.AddComponentParameter(788, "CssClass", StringTable.bhg(-874668376));
            __builder.AddComponentParameter(789, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveConnection));
            __builder.AddComponentParameter(790, "Disabled", !ShouldSaveBeEnabled());
            __builder.AddComponentReferenceCapture(791, __value => bnProgressSave = (SfProgressButton)__value);
            __builder.CloseComponent();
            __builder.CloseElement();
            // Delete is hidden for unsaved connections. The lambda reads M.Id at click time, so it
            // deletes whichever connection is shown then.
            if (!isNewConnection)
            {
                __builder.OpenElement(792, "div");
                __builder.AddAttribute(793, "class", StringTable.bhg(-874668346));
                __builder.OpenComponent<SfButton>(794);
                __builder.AddComponentParameter(795, "Content", Texts.DeleteConnection);
                __builder.AddComponentParameter(796, "CssClass", StringTable.bhg(-874668456));
                __builder.AddComponentParameter(797, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateServerConnections(M.Id)));
                __builder.CloseComponent();
                __builder.CloseElement();
            }

            // Install button for login-extension connections; it needs only a valid form, not a
            // test.
            if (M.UsesLoginExtension)
            {
                __builder.OpenElement(798, "div");
                __builder.AddAttribute(799, "class", StringTable.bhg(-874751725));
                __builder.OpenComponent<SfProgressButton>(800);
                __builder.AddComponentParameter(801, "Content", Texts.InstallLoginExtension);
                __builder.AddComponentParameter(802, "Duration", 60000d);
                __builder.AddComponentParameter(803, "CssClass", StringTable.bhg(-874668376));
                __builder.AddComponentParameter(804, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InstallQlikLoginExtension(M)));
                __builder.AddComponentParameter(805, "Disabled", !isValid);
                __builder.AddComponentReferenceCapture(806, __value => bnProgressSaveNew = (SfProgressButton)__value);
                __builder.CloseComponent();
                __builder.CloseElement();
            }

            __builder.CloseElement();
            // Banner: Level is appended to the CSS class after "alert-", and Message is rendered
            // as raw markup, not encoded, which is why server-supplied text is sanitized before it
            // is stored.
            if (statusMessage is not null)
            {
                __builder.OpenElement(807, "div");
                __builder.AddAttribute(808, "class", StringTable.bhg(-874735923));
                __builder.OpenElement(809, "div");
                __builder.AddAttribute(810, "class", "col-12 connection-test alert alert-" + statusMessage.Level);
                __builder.AddAttribute(811, "role", "alert");
                __builder.AddContent(812, (MarkupString)statusMessage.Message);
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // For interactive-login connections, a fixed markup block appears after a successful
            // test and goes away when testResult is reset by an edit or a selection.
            if (M.IsUserInteractiveLogin)
            {
                if (testResult?.IsSuccessful ?? false)
                {
                    __builder.AddMarkupContent(813, StringTable.bhg(-874668541));
                }
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Text and style for the banner. Level is one of the string-table level values and becomes
    /// part of the alert CSS class; Message is shown as markup.
    /// </summary>
    private class StatusMessage
    {
        public StatusMessage(string level, string message)
        {
            Level = level;
            Message = message;
        }

        public string Level { get; set; }

        public string Message { get; set; }
    }
}
