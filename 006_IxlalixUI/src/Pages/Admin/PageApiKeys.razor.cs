/*
 * Lets an administrator list, create, enable, disable and delete API keys through IApiKeyService,
 * with the whole page rendered inside AdminPasswordCheck. OnInitializedAsync reads the ApiAuth
 * flag from configuration and loads the key list. Selecting a grid row sets SelectedGridApiKey,
 * which decides which action buttons render. Enable, disable and delete each ask for confirmation
 * through SfDialogService, call the service, reload ApiKeys and refresh the grid. Creating a key
 * is a two-dialog flow: OpenCreateDialog resets the form, OnCreateDialogClose validates it,
 * computes an end-of-day UTC expiry and calls the service, and then the second dialog shows the
 * returned token with a copy button. All of this shares state only through the private fields
 * below, and each handler changes them before Blazor re-renders.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Components;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using PageApiKeysResources = Ixlalix.UI.Resources.Pages.Admin.PageApiKeys;

namespace Ixlalix.UI.Pages.Admin
{
    /// <summary>
    /// Page for generating, listing, enabling, disabling and deleting API access keys.
    /// </summary>
    [Route("/apikeys")]
    [Authorize(Policy = "admin-policy")]
    [Layout(typeof(AdminLayout))]
    public class PageApiKeys : ComponentBase
    {
        /// <summary>
        /// Injected by the Blazor container before OnInitializedAsync runs. The `default!`
        /// initializers only quiet nullable warnings and are never read as real values.
        /// </summary>
        [Inject] private IApiKeyService ApiKeyService { get; set; } = default!;
        [Inject] private IIxlalixConfigurationService Configuration { get; set; } = default!;
        [Inject] private SfDialogService DialogService { get; set; } = default!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;

        // Loading & data state.
        private bool pageLoaded = false;
        /// <summary>
        /// Read once during initialization and not re-read afterwards. When it is false, RenderPage
        /// adds a warning block above the grid.
        /// </summary>
        private bool ApiAuthIsOn = false;

        /// <summary>
        /// The grid's data source. LoadApiKeys replaces the whole list, and because a null service
        /// result becomes an empty list, the grid never receives null.
        /// </summary>
        private List<ApiKeyResponseDto> ApiKeys = new();
        /// <summary>
        /// The row the user last selected, or null. Null hides the enable, disable and delete
        /// buttons and makes their handlers return at once. LoadApiKeys clears it on every reload,
        /// so no handler acts on an object from a list that has been replaced.
        /// </summary>
        private ApiKeyResponseDto? SelectedGridApiKey;

        // Grid handle, captured so the post-create / post-disable / post-delete
        // handlers can refresh the grid.
        private SfGrid<ApiKeyResponseDto>? ApiKeysGrid;

        // Create dialog state.
        private bool CreateDialogVisible = false;
        /// <summary>
        /// Form fields edited by the create dialog. The initial values match the ones
        /// OpenCreateDialog writes back, so the first and later openings start from the same
        /// defaults.
        /// </summary>
        private string CreatedName = string.Empty;
        private ExpirationChoice CreatedExpirationChoice = ExpirationChoice.Days90;
        /// <summary>
        /// Only used when Custom is chosen. It defaults to one year after the current UTC date, and
        /// OnCustomDateChanged keeps it updated from the date input.
        /// </summary>
        private DateTime CreatedCustomExpirationDate = DateTime.UtcNow.Date.AddYears(1);
        /// <summary>
        /// Must be true before BuildCreateValidationErrors accepts a Never choice.
        /// OnExpirationChanged sets it back to false whenever another tier is picked.
        /// </summary>
        private bool CreatedAcknowledgeNever = false;
        /// <summary>
        /// Value for the date input's minimum: the day after the UTC date, in yyyy-MM-dd form. It
        /// is evaluated once, when the component instance is constructed, and OpenCreateDialog does
        /// not recompute it.
        /// </summary>
        private string CreatedMin = DateTime.UtcNow.Date.AddDays(1).ToString("yyyy-MM-dd");
        /// <summary>
        /// Errors shown inside the create dialog. BuildCreateValidationErrors replaces the list,
        /// and OnCreateDialogClose appends a creation-failure message to it.
        /// </summary>
        private List<string> CreateValidationErrors = new();

        // Created-token display dialog state.
        private bool CreatedDialogVisible = false;
        /// <summary>
        /// Text shown next to the copy button. It is set by CopyTokenToClipboardAsync and cleared
        /// when the created dialog opens and when its Close button is pressed.
        /// </summary>
        private string CopyFeedback = string.Empty;
        /// <summary>
        /// The token string returned by CreateApiKey. It is rendered in the created dialog, used as
        /// the clipboard payload, and emptied by OnCreatedDialogClose.
        /// </summary>
        private string CreatedToken = string.Empty;
        private string CreatedNameReadOnly = string.Empty;
        /// <summary>
        /// Both values come from the service response, not from the locally computed expiry.
        /// OnCreatedDialogClose does not reset them; they are overwritten on the next successful
        /// create.
        /// </summary>
        private DateTime CreatedExpiresAt;
        private bool CreatedNeverExpiresReadOnly;

        // Expiration tiers offered in the create dialog, wrapped as objects
        // with Value/Label props for the Syncfusion DropDownList.
        private List<ExpirationOption> ExpirationOptions => new()
        {
            new ExpirationOption { Value = ExpirationChoice.Days30, Label = PageApiKeysResources.Expiration_30Days },
            new ExpirationOption { Value = ExpirationChoice.Days90, Label = PageApiKeysResources.Expiration_90Days },
            new ExpirationOption { Value = ExpirationChoice.Year1, Label = PageApiKeysResources.Expiration_1Year },
            new ExpirationOption { Value = ExpirationChoice.Custom, Label = PageApiKeysResources.Expiration_Custom },
            new ExpirationOption { Value = ExpirationChoice.Never, Label = PageApiKeysResources.Expiration_Never }
        };

        /// <summary>
        /// The order matters: pageLoaded is set only after the awaited load finishes, so RenderPage
        /// shows LoadingMessage until the list has arrived. If the load throws, pageLoaded stays
        /// false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            ApiAuthIsOn = Configuration.GetConfiguration().ApiAuth;
            await LoadApiKeys();
            pageLoaded = true;
        }

        /// <summary>
        /// Normalizes a null result to an empty list and drops the selection. It does not refresh
        /// the grid itself, so callers that run after the first render also call
        /// ApiKeysGrid.Refresh.
        /// </summary>
        private async Task LoadApiKeys()
        {
            var keys = await ApiKeyService.GetApiKeys();
            ApiKeys = keys ?? new List<ApiKeyResponseDto>();
            SelectedGridApiKey = null;
        }

        /// <summary>
        /// Wired to the grid's row-selected event in RenderGridContent. It stores the row object,
        /// so button visibility follows that object's Enabled flag as it was when loaded.
        /// </summary>
        private void OnGridRowSelected(RowSelectEventArgs<ApiKeyResponseDto> args)
        {
            SelectedGridApiKey = args.Data;
        }

        /// <summary>
        /// Wired to the grid's row-deselected event. Clearing the selection removes the per-key
        /// buttons on the next render.
        /// </summary>
        private void OnGridRowDeselected(RowDeselectEventArgs<ApiKeyResponseDto> args)
        {
            SelectedGridApiKey = null;
        }

        /// <summary>
        /// Wired to the dropdown's ValueChange event in RenderExpirationSettings, alongside the
        /// two-way Value binding that writes the same field. Leaving Never resets the
        /// acknowledgement. For example, tick the box under Never, switch to 30 days, then return
        /// to Never: the box is unticked and validation fails until it is ticked again.
        /// </summary>
        private void OnExpirationChanged(Syncfusion.Blazor.DropDowns.ChangeEventArgs<ExpirationChoice, ExpirationOption> args)
        {
            CreatedExpirationChoice = args.Value;
            if (CreatedExpirationChoice != ExpirationChoice.Never)
            {
                CreatedAcknowledgeNever = false;
            }
        }

        /// <summary>
        /// Handles the native date input's change event, whose value is a yyyy-MM-dd string. An
        /// empty or unparseable value is ignored, so the previous date stays in place. Parsed
        /// values have Unspecified kind, and only their date part is used later.
        /// </summary>
        private void OnCustomDateChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (DateTime.TryParse(args.Value?.ToString(), out var parsed))
            {
                CreatedCustomExpirationDate = parsed;
            }
        }

        /// <summary>
        /// Returns a midnight date. The fixed tiers count from the current UTC date; for example,
        /// Days90 on UTC day D gives D+90 at 00:00. Custom returns the chosen date's date part. Any
        /// other choice, which means Never, falls to today, but Never never reaches this method
        /// through OnCreateDialogClose, and the summary shows a separate text for it.
        /// </summary>
        private DateTime ComputeChosenExpirationDate()
        {
            var today = DateTime.UtcNow.Date;
            return CreatedExpirationChoice switch
            {
                ExpirationChoice.Days30 => today.AddDays(30),
                ExpirationChoice.Days90 => today.AddDays(90),
                ExpirationChoice.Year1 => today.AddYears(1),
                ExpirationChoice.Custom => CreatedCustomExpirationDate.Date,
                _ => today
            };
        }

        /// <summary>
        /// Puts every form field back to its initial default and clears old errors before showing
        /// the dialog, so values from an earlier attempt do not carry over. CreatedMin is left
        /// unchanged.
        /// </summary>
        private void OpenCreateDialog()
        {
            CreatedName = string.Empty;
            CreatedExpirationChoice = ExpirationChoice.Days90;
            CreatedCustomExpirationDate = DateTime.UtcNow.Date.AddYears(1);
            CreatedAcknowledgeNever = false;
            CreateValidationErrors = new List<string>();
            CreateDialogVisible = true;
        }

        /// <summary>
        /// Hides the dialog but keeps the typed values; the next OpenCreateDialog call discards
        /// them.
        /// </summary>
        private void CloseCreateDialog()
        {
            CreateDialogVisible = false;
        }

        /// <summary>
        /// Handler for the dialog's Create button. It only adapts the mouse-event signature to
        /// OnCreateDialogClose.
        /// </summary>
        private async Task OnCreateClicked(MouseEventArgs args)
        {
            await OnCreateDialogClose();
        }

        /// <summary>
        /// Runs the whole create sequence. The dialog closes only when the service returns a token;
        /// both validation failure and service failure keep it open with errors listed.
        /// </summary>
        private async Task OnCreateDialogClose()
        {
            CreateValidationErrors = BuildCreateValidationErrors();
            // Nothing is sent to the service while any validation error exists. The errors are
            // already stored in CreateValidationErrors for rendering.
            if (CreateValidationErrors.Count > 0)
            {
                return;
            }

            // For Never, the request carries the current UTC time as ExpiresAt along with
            // NeverExpires set to true; the date is not computed.
            var neverExpires = CreatedExpirationChoice == ExpirationChoice.Never;
            var chosenDate = neverExpires ? DateTime.UtcNow : ComputeChosenExpirationDate();
            // For a dated key, one day minus one tick moves midnight to 23:59:59.9999999 of the
            // chosen date, marked as UTC, so the key stays valid through that whole UTC day. For
            // example, Days30 on UTC day D becomes D+30 at 23:59:59.9999999 UTC.
            var expiresAt = neverExpires
                ? chosenDate
                : DateTime.SpecifyKind(chosenDate.AddDays(1).AddTicks(-1), DateTimeKind.Utc);

            // The name is trimmed before sending. Validation rejected empty and whitespace-only
            // names, so the trimmed value is never empty.
            var request = new CreateApiKeyRequestDto
            {
                Name = CreatedName.Trim(),
                ExpiresAt = expiresAt,
                NeverExpires = neverExpires
            };

            var created = await ApiKeyService.CreateApiKey(request);
            // A missing response and an empty token are both treated as failure. The error list is
            // empty here because validation passed, so this message is shown on its own.
            if (created is null || string.IsNullOrEmpty(created.Token))
            {
                CreateValidationErrors.Add(PageApiKeysResources.Error_CreateKeyFailed);
                return;
            }

            // The displayed name and expiry come from the service response, so they show what was
            // actually stored.
            CreatedToken = created.Token;
            CreatedNameReadOnly = created.Name;
            CreatedExpiresAt = created.ExpiresAt;
            CreatedNeverExpiresReadOnly = created.NeverExpires;

            // Swaps the dialogs in one step and clears any copy message left from an earlier key.
            CreateDialogVisible = false;
            CreatedDialogVisible = true;
            CopyFeedback = string.Empty;

            // Reloading clears the selection, and then the grid is refreshed to show the new row.
            // ApiKeysGrid is null until the grid has rendered once, which is why it is checked.
            await LoadApiKeys();
            if (ApiKeysGrid is not null)
            {
                await ApiKeysGrid.Refresh();
            }
        }

        /// <summary>
        /// Collects every applicable error instead of stopping at the first, and returns a new list
        /// on each call. The name check, the custom-date check and the Never acknowledgement are
        /// independent, so up to two errors can appear together, for example a blank name under
        /// Never without the box ticked.
        /// </summary>
        private List<string> BuildCreateValidationErrors()
        {
            var errors = new List<string>();

            if (string.IsNullOrWhiteSpace(CreatedName))
            {
                errors.Add(PageApiKeysResources.Validation_NameRequired);
            }

            if (CreatedExpirationChoice == ExpirationChoice.Custom)
            {
                // The custom date must fall strictly after the current UTC date: today is rejected
                // and tomorrow is accepted. Only date parts are compared, so the time of day plays
                // no part.
                if (CreatedCustomExpirationDate.Date <= DateTime.UtcNow.Date)
                {
                    errors.Add(PageApiKeysResources.Validation_CustomExpirationFuture);
                }
            }

            // The Never tier needs the explicit checkbox acknowledgement rendered under it.
            if (CreatedExpirationChoice == ExpirationChoice.Never && !CreatedAcknowledgeNever)
            {
                errors.Add(PageApiKeysResources.Validation_NeverExpiresAcknowledge);
            }

            return errors;
        }

        /// <summary>
        /// Bound to the created dialog's Close button. It hides the dialog and empties the token,
        /// the name and the copy message.
        /// </summary>
        private void OnCreatedDialogClose()
        {
            CreatedDialogVisible = false;
            CreatedToken = string.Empty;
            CreatedNameReadOnly = string.Empty;
            CopyFeedback = string.Empty;
        }

        /// <summary>
        /// Calls the browser's navigator.clipboard.writeText through JS interop. Any exception from
        /// the interop call sets the failure text instead of propagating, so the dialog stays
        /// usable.
        /// </summary>
        private async Task CopyTokenToClipboardAsync()
        {
            try
            {
                await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", CreatedToken);
                CopyFeedback = PageApiKeysResources.Copy_Success;
            }
            catch
            {
                CopyFeedback = PageApiKeysResources.Copy_Failed;
            }
        }

        private async Task DeleteSelectedApiKey()
        {
            // The delete button only renders when a row is selected, and this guard covers calls
            // that arrive without one.
            if (SelectedGridApiKey is null) return;

            var title = PageApiKeysResources.Confirm_DeleteTitle;
            // The key's name is placed into the localized message template through string.Format.
            var message = string.Format(PageApiKeysResources.Confirm_DeleteMessage, SelectedGridApiKey.Name);

            // If the user cancels, nothing is changed and the selection is kept.
            var confirmed = await DialogService.ConfirmAsync(message, title);
            if (!confirmed) return;

            // The return value of DeleteApiKey is not inspected; the list is reloaded and the grid
            // refreshed either way, so the grid shows what the service now returns.
            await ApiKeyService.DeleteApiKey(SelectedGridApiKey.Id);
            await LoadApiKeys();
            if (ApiKeysGrid is not null)
            {
                await ApiKeysGrid.Refresh();
            }
        }

        /// <summary>
        /// Thin wrapper so the Disable button can bind a parameterless callback; all the work is in
        /// SetSelectedApiKeyEnabled.
        /// </summary>
        private async Task DisableSelectedApiKey()
        {
            await SetSelectedApiKeyEnabled(false);
        }

        /// <summary>
        /// Thin wrapper for the Enable button; all the work is in SetSelectedApiKeyEnabled.
        /// </summary>
        private async Task EnableSelectedApiKey()
        {
            await SetSelectedApiKeyEnabled(true);
        }

        /// <summary>
        /// Shared enable/disable flow: pick the matching title and message, confirm, call the
        /// service, then reload. A null result is treated as failure: an error alert is shown and
        /// no reload happens, so the grid and the selection stay as they were.
        /// </summary>
        private async Task SetSelectedApiKeyEnabled(bool enabled)
        {
            if (SelectedGridApiKey is null) return;

            var template = enabled
                ? PageApiKeysResources.Confirm_EnableMessage
                : PageApiKeysResources.Confirm_DisableMessage;
            var title = enabled
                ? PageApiKeysResources.Confirm_EnableTitle
                : PageApiKeysResources.Confirm_DisableTitle;
            // The message template receives the selected key's name as its only argument.
            var message = string.Format(template, SelectedGridApiKey.Name);

            var confirmed = await DialogService.ConfirmAsync(message, title);
            if (!confirmed) return;

            var result = await ApiKeyService.SetApiKeyEnabled(SelectedGridApiKey.Id, enabled);
            if (result is null)
            {
                await DialogService.AlertAsync(
                    PageApiKeysResources.Error_UpdateKeyFailed,
                    PageApiKeysResources.Title_Error);
                return;
            }

            // After a successful change, reloading clears the selection, so the toggle and delete
            // buttons disappear until a row is selected again.
            await LoadApiKeys();
            if (ApiKeysGrid is not null)
            {
                await ApiKeysGrid.Refresh();
            }
        }

        /// <summary>
        /// Turns a last-used timestamp into relative text. Null means the key was never used. The
        /// stored value is relabeled as UTC without conversion, so it must already hold UTC time.
        /// </summary>
        private static string HumanizeLastUsedAt(DateTime? lastUsedAt)
        {
            if (lastUsedAt is null)
            {
                return PageApiKeysResources.Text_Never;
            }

            var now = DateTime.UtcNow;
            var last = DateTime.SpecifyKind(lastUsedAt.Value, DateTimeKind.Utc);

            var delta = now - last;
            // A timestamp later than now is clamped to zero and therefore reported as just now.
            if (delta < TimeSpan.Zero) delta = TimeSpan.Zero;

            // Under one minute the text is just now; under one hour it is a whole number of
            // minutes, truncated, with its own text for exactly 1.
            if (delta.TotalMinutes < 1)
            {
                return PageApiKeysResources.RelativeTime_JustNow;
            }

            if (delta.TotalHours < 1)
            {
                var minutes = (int)delta.TotalMinutes;
                return minutes == 1
                    ? PageApiKeysResources.RelativeTime_OneMinute
                    : string.Format(PageApiKeysResources.RelativeTime_NMinutes, minutes);
            }

            // From one hour upward the comparison switches to UTC calendar dates rather than
            // elapsed time. A use three hours ago on the same UTC date gives today; a use two
            // hours ago that crosses UTC midnight gives yesterday.
            var today = now.Date;
            var lastDate = last.Date;

            if (lastDate == today)
            {
                return PageApiKeysResources.RelativeTime_Today;
            }

            var yesterday = today.AddDays(-1);
            if (lastDate == yesterday)
            {
                return PageApiKeysResources.RelativeTime_Yesterday;
            }

            // Whole days between the two UTC dates. Up to 29 days the day count is shown directly.
            var days = (today - lastDate).Days;
            if (days < 30)
            {
                return string.Format(PageApiKeysResources.RelativeTime_NDays, days);
            }

            // Months use integer division by 30: 45 days gives 1 month with its singular text, and
            // 75 days gives 2 months.
            var months = days / 30;
            if (months < 12)
            {
                return months == 1
                    ? PageApiKeysResources.RelativeTime_OneMonth
                    : string.Format(PageApiKeysResources.RelativeTime_NMonths, months);
            }

            // Years use integer division by 365: 400 days gives 1 year with its singular text, and
            // 800 days gives 2 years.
            var years = days / 365;
            return years == 1
                ? PageApiKeysResources.RelativeTime_OneYear
                : string.Format(PageApiKeysResources.RelativeTime_NYears, years);
        }

        /// <summary>
        /// Hand-built render tree: the whole page is passed as a RenderFragment attribute to
        /// AdminPasswordCheck, so RenderPage only runs when that component renders its child
        /// content. The sequence numbers across all render methods are fixed literals, which
        /// Blazor's diffing needs to match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdminPasswordCheck>(0);
            builder.AddAttribute(1, StringTable.Get(-874725807), (RenderFragment)RenderPage);
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the page according to state. Until loading finishes it shows only LoadingMessage.
        /// After that it draws the help link, heading and description, an optional warning, the
        /// grid, the action buttons, and whichever dialogs are flagged visible.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder)
        {
            if (!pageLoaded)
            {
                builder.OpenComponent<LoadingMessage>(2);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<HelpLink>(3);
            builder.AddComponentParameter(4, StringTable.Get(-874734770), StringTable.Get(-874755498));
            builder.CloseComponent();
            builder.OpenElement(5, StringTable.Get(-874736067));
            builder.AddAttribute(6, "class", StringTable.Get(-874738948));
            builder.AddContent(7, PageApiKeysResources.Page_Heading);
            builder.CloseElement();
            builder.AddMarkupContent(8, StringTable.Get(-874729517));
            builder.OpenElement(9, StringTable.Get(-874727064));
            builder.AddAttribute(10, "class", StringTable.Get(-874737767));
            builder.AddContent(11, PageApiKeysResources.Page_Description);
            builder.CloseElement();

            // The warning appears only when the configuration flag read at initialization was
            // false.
            if (!ApiAuthIsOn)
            {
                builder.OpenElement(12, StringTable.Get(-874726976));
                builder.AddAttribute(13, "class", StringTable.Get(-874720010));
                builder.OpenComponent<HelpLink>(14);
                builder.AddComponentParameter(15, StringTable.Get(-874734770), StringTable.Get(-874755517));
                builder.CloseComponent();
                builder.AddMarkupContent(16, StringTable.Get(-874729636));
                builder.OpenElement(17, StringTable.Get(-874717076));
                builder.AddContent(18, PageApiKeysResources.Warning_Prefix);
                builder.CloseElement();
                builder.AddContent(19, StringTable.Get(-874731138));
                builder.AddContent(20, PageApiKeysResources.Warning_ApiAuthDisabledBody);
                builder.CloseElement();
            }

            builder.OpenElement(21, StringTable.Get(-874726976));
            builder.AddAttribute(22, "class", StringTable.Get(-874764486));
            builder.OpenElement(23, StringTable.Get(-874726976));
            builder.AddAttribute(24, "class", StringTable.Get(-874735923));
            builder.OpenElement(25, StringTable.Get(-874726976));
            builder.AddAttribute(26, "class", StringTable.Get(-874755565));
            // Builds an SfGrid bound to ApiKeys with RenderGridContent as its child content. The
            // final callback stores the grid instance in ApiKeysGrid, much like an @ref, which is
            // what the Refresh calls use.
            TypeInference.CreateSfGrid<ApiKeyResponseDto>(builder, 27, 28, ApiKeys, 29, true, 30, true, 31,
                (RenderFragment)RenderGridContent, 75, grid => ApiKeysGrid = grid);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(76, StringTable.Get(-874736825));
            builder.OpenElement(77, StringTable.Get(-874726976));
            builder.AddAttribute(78, "class", StringTable.Get(-874755584));
            builder.OpenElement(79, StringTable.Get(-874726976));
            builder.AddAttribute(80, "class", StringTable.Get(-874755565));

            // The create button is always shown and opens the form through OpenCreateDialog.
            builder.OpenComponent<SfButton>(81);
            builder.AddComponentParameter(82, StringTable.Get(-874728474), StringTable.Get(-874765869));
            builder.AddComponentParameter(83, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
            builder.AddAttribute(84, StringTable.Get(-874725807), (RenderFragment)(content => content.AddContent(85, PageApiKeysResources.Button_CreateKey)));
            builder.CloseComponent();

            // Per-key actions appear only with a selection. Exactly one of Disable or Enable is
            // shown, chosen by the selected row's Enabled flag, followed by Delete.
            if (SelectedGridApiKey is not null)
            {
                if (SelectedGridApiKey.Enabled)
                {
                    builder.OpenComponent<SfButton>(86);
                    builder.AddComponentParameter(87, StringTable.Get(-874728474), StringTable.Get(-874756617));
                    builder.AddComponentParameter(88, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, DisableSelectedApiKey));
                    builder.AddAttribute(89, StringTable.Get(-874725807), (RenderFragment)(content => content.AddContent(90, PageApiKeysResources.Button_DisableKey)));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<SfButton>(91);
                    builder.AddComponentParameter(92, StringTable.Get(-874728474), StringTable.Get(-874756617));
                    builder.AddComponentParameter(93, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, EnableSelectedApiKey));
                    builder.AddAttribute(94, StringTable.Get(-874725807), (RenderFragment)(content => content.AddContent(95, PageApiKeysResources.Button_EnableKey)));
                    builder.CloseComponent();
                }

                builder.OpenComponent<SfButton>(96);
                builder.AddComponentParameter(97, StringTable.Get(-874728474), StringTable.Get(-874756652));
                builder.AddComponentParameter(98, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedApiKey));
                builder.AddAttribute(99, StringTable.Get(-874725807), (RenderFragment)(content => content.AddContent(100, PageApiKeysResources.Button_DeleteKey)));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The create dialog is only in the tree while its flag is true. The visibility-changed
            // callback writes the dialog's own close back into the flag.
            if (CreateDialogVisible)
            {
                builder.OpenComponent<SfDialog>(101);
                builder.AddComponentParameter(102, StringTable.Get(-874727585), StringTable.Get(-874756680));
                builder.AddComponentParameter(103, StringTable.Get(-874727660), true);
                builder.AddComponentParameter(104, StringTable.Get(-874727640), false);
                builder.AddComponentParameter(105, StringTable.Get(-874727670), false);
                builder.AddComponentParameter(106, StringTable.Get(-874729500), PageApiKeysResources.CreateDialog_Header);
                builder.AddComponentParameter(107, StringTable.Get(-874728883), CreateDialogVisible);
                builder.AddComponentParameter(108, StringTable.Get(-874735683), EventCallback.Factory.Create<bool>(this, visible => CreateDialogVisible = visible));
                builder.AddAttribute(109, StringTable.Get(-874725807), (RenderFragment)RenderCreateDialog);
                builder.CloseComponent();
            }

            // Same pattern for the token dialog. A close raised by the dialog itself only sets the
            // flag to false; the clearing in OnCreatedDialogClose runs from the Close button.
            if (CreatedDialogVisible)
            {
                builder.OpenComponent<SfDialog>(203);
                builder.AddComponentParameter(204, StringTable.Get(-874727585), StringTable.Get(-874756692));
                builder.AddComponentParameter(205, StringTable.Get(-874727660), true);
                builder.AddComponentParameter(206, StringTable.Get(-874727640), false);
                builder.AddComponentParameter(207, StringTable.Get(-874727670), false);
                builder.AddComponentParameter(208, StringTable.Get(-874729500), PageApiKeysResources.CreatedDialog_Header);
                builder.AddComponentParameter(209, StringTable.Get(-874728883), CreatedDialogVisible);
                builder.AddComponentParameter(210, StringTable.Get(-874735683), EventCallback.Factory.Create<bool>(this, visible => CreatedDialogVisible = visible));
                builder.AddAttribute(211, StringTable.Get(-874725807), (RenderFragment)RenderCreatedDialog);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Grid child content: GridEvents connects row selection and deselection to the handlers
        /// above, and GridColumns defines five columns. The first two bind fields directly; the
        /// rest use templates.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<ApiKeyResponseDto>>(32);
            builder.AddComponentParameter(33, StringTable.Get(-874734520), EventCallback.Factory.Create<RowSelectEventArgs<ApiKeyResponseDto>>(this, OnGridRowSelected));
            builder.AddComponentParameter(34, StringTable.Get(-874734534), EventCallback.Factory.Create<RowDeselectEventArgs<ApiKeyResponseDto>>(this, OnGridRowDeselected));
            builder.CloseComponent();
            builder.AddMarkupContent(35, StringTable.Get(-874729153));

            builder.OpenComponent<GridColumns>(36);
            builder.AddAttribute(37, StringTable.Get(-874725807), (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(38);
                columns.AddComponentParameter(39, "Field", "Name");
                columns.AddComponentParameter(40, "HeaderText", PageApiKeysResources.Column_Name);
                columns.AddComponentParameter(41, StringTable.Get(-874727585), StringTable.Get(-874755361));
                columns.CloseComponent();
                columns.AddMarkupContent(42, StringTable.Get(-874729069));

                columns.OpenComponent<GridColumn>(43);
                columns.AddComponentParameter(44, "Field", StringTable.Get(-874755375));
                columns.AddComponentParameter(45, "HeaderText", PageApiKeysResources.Column_Issued);
                columns.AddComponentParameter(46, StringTable.Get(-874727585), StringTable.Get(-874733655));
                columns.AddComponentParameter(47, StringTable.Get(-874734593), StringTable.Get(-874755392));
                columns.AddComponentParameter(48, "Type", ColumnType.Date);
                columns.CloseComponent();
                columns.AddMarkupContent(49, StringTable.Get(-874729069));

                columns.OpenComponent<GridColumn>(50);
                columns.AddComponentParameter(51, "HeaderText", PageApiKeysResources.Column_Expires);
                columns.AddComponentParameter(52, StringTable.Get(-874727585), StringTable.Get(-874733655));
                // Template contexts arrive as object and are cast back to ApiKeyResponseDto. Keys
                // that never expire show the Never text; others show ExpiresAt in the same format
                // string used for the Issued column.
                columns.AddAttribute(53, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var key = context as ApiKeyResponseDto;
                    cell.AddContent(54, key!.NeverExpires ? PageApiKeysResources.Text_Never : key.ExpiresAt.ToString(StringTable.Get(-874755392)));
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(55, StringTable.Get(-874729069));

                columns.OpenComponent<GridColumn>(56);
                columns.AddComponentParameter(57, "HeaderText", PageApiKeysResources.Column_LastUsed);
                columns.AddComponentParameter(58, StringTable.Get(-874727585), StringTable.Get(-874728337));
                // The relative text is computed at render time, so it only changes when the grid
                // re-renders.
                columns.AddAttribute(59, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var key = context as ApiKeyResponseDto;
                    cell.AddContent(60, HumanizeLastUsedAt(key!.LastUsedAt));
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(61, StringTable.Get(-874729069));

                columns.OpenComponent<GridColumn>(62);
                columns.AddComponentParameter(63, "HeaderText", PageApiKeysResources.Column_Status);
                columns.AddComponentParameter(64, StringTable.Get(-874727585), StringTable.Get(-874728912));
                // Expired takes precedence over disabled, so a disabled key that has also expired
                // shows Expired. Only an unexpired, enabled key gets the on pill.
                columns.AddAttribute(65, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var key = context as ApiKeyResponseDto;
                    if (key!.IsExpired)
                    {
                        cell.OpenElement(66, "span");
                        cell.AddAttribute(67, "class", "ixlalix-status-pill ixlalix-status-pill-off");
                        cell.AddContent(68, PageApiKeysResources.Status_Expired);
                        cell.CloseElement();
                    }
                    else if (!key.Enabled)
                    {
                        cell.OpenElement(69, "span");
                        cell.AddAttribute(70, "class", "ixlalix-status-pill ixlalix-status-pill-off");
                        cell.AddContent(71, PageApiKeysResources.Status_Disabled);
                        cell.CloseElement();
                    }
                    else
                    {
                        cell.OpenElement(72, "span");
                        cell.AddAttribute(73, "class", "ixlalix-status-pill ixlalix-status-pill-on");
                        cell.AddContent(74, PageApiKeysResources.Status_Active);
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Splits the create dialog into its content template and its footer buttons.
        /// </summary>
        private void RenderCreateDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(110);
            builder.AddAttribute(111, StringTable.Get(-874727719), (RenderFragment)RenderCreateDialogContent);
            builder.CloseComponent();
            builder.AddMarkupContent(192, StringTable.Get(-874729636));
            builder.OpenComponent<DialogButtons>(193);
            builder.AddAttribute(194, StringTable.Get(-874725807), (RenderFragment)RenderCreateDialogButtons);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the create form: name, expiration tier, a conditional custom date or Never
        /// warning, a live expiry summary, and the validation error list.
        /// </summary>
        private void RenderCreateDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(112, StringTable.Get(-874726976));
            builder.AddAttribute(113, "class", StringTable.Get(-874756704));

            // Name row.
            builder.OpenElement(114, StringTable.Get(-874726976));
            builder.AddAttribute(115, "class", StringTable.Get(-874756722));
            builder.OpenElement(116, StringTable.Get(-874726976));
            builder.AddAttribute(117, "class", StringTable.Get(-874717996));
            builder.OpenElement(118, StringTable.Get(-874730179));
            builder.AddContent(119, PageApiKeysResources.Label_Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(120, StringTable.Get(-874727537));
            builder.OpenElement(121, StringTable.Get(-874726976));
            builder.AddAttribute(122, "class", StringTable.Get(-874756739));
            // Two-way binding for the name: the value, a changed callback that writes CreatedName,
            // and a value expression that identifies the bound field.
            builder.OpenComponent<SfTextBox>(123);
            builder.AddComponentParameter(124, StringTable.Get(-874726845), PageApiKeysResources.Placeholder_Name);
            builder.AddComponentParameter(125, StringTable.Get(-874726893), CreatedName);
            builder.AddComponentParameter(126, StringTable.Get(-874730234), EventCallback.Factory.Create<string>(this, value => CreatedName = value));
            builder.AddComponentParameter(127, StringTable.Get(-874730255), (Expression<Func<string>>)(() => CreatedName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(128, StringTable.Get(-874729069));

            // Expiration row.
            builder.OpenElement(129, StringTable.Get(-874726976));
            builder.AddAttribute(130, "class", StringTable.Get(-874756722));
            builder.OpenElement(131, StringTable.Get(-874726976));
            builder.AddAttribute(132, "class", StringTable.Get(-874717996));
            builder.OpenElement(133, StringTable.Get(-874730179));
            builder.AddContent(134, PageApiKeysResources.Label_Expiration);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(135, StringTable.Get(-874727537));
            builder.OpenElement(136, StringTable.Get(-874726976));
            builder.AddAttribute(137, "class", StringTable.Get(-874756739));
            // The dropdown is fed from ExpirationOptions, which builds a new option list each time
            // it is read, so every render passes fresh option objects. The choice is written both
            // by this Value binding and by the ValueChange event in RenderExpirationSettings.
            builder.OpenComponent<SfDropDownList<ExpirationChoice, ExpirationOption>>(138);
            builder.AddComponentParameter(139, StringTable.Get(-874726905), (IEnumerable<ExpirationOption>)ExpirationOptions);
            builder.AddComponentParameter(140, StringTable.Get(-874726893), CreatedExpirationChoice);
            builder.AddComponentParameter(141, StringTable.Get(-874730234), EventCallback.Factory.Create<ExpirationChoice>(this, value => CreatedExpirationChoice = value));
            builder.AddComponentParameter(142, StringTable.Get(-874730255), (Expression<Func<ExpirationChoice>>)(() => CreatedExpirationChoice));
            builder.AddAttribute(143, StringTable.Get(-874725807), (RenderFragment)RenderExpirationSettings);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The date input only renders for Custom. Its value is the current custom date
            // formatted yyyy-MM-dd and its minimum is CreatedMin; changes go to
            // OnCustomDateChanged.
            if (CreatedExpirationChoice == ExpirationChoice.Custom)
            {
                builder.OpenElement(150, StringTable.Get(-874726976));
                builder.AddAttribute(151, "class", StringTable.Get(-874756722));
                builder.OpenElement(152, StringTable.Get(-874726976));
                builder.AddAttribute(153, "class", StringTable.Get(-874717996));
                builder.OpenElement(154, StringTable.Get(-874730179));
                builder.AddContent(155, PageApiKeysResources.Label_CustomExpirationDate);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(156, StringTable.Get(-874734879));
                builder.OpenElement(157, StringTable.Get(-874726976));
                builder.AddAttribute(158, "class", StringTable.Get(-874756739));
                builder.OpenElement(159, StringTable.Get(-874728979));
                builder.AddAttribute(160, StringTable.Get(-874729008), StringTable.Get(-874756751));
                builder.AddAttribute(161, "class", StringTable.Get(-874756764));
                builder.AddAttribute(162, StringTable.Get(-874729048), CreatedCustomExpirationDate.ToString("yyyy-MM-dd"));
                builder.AddAttribute(163, StringTable.Get(-874718747), CreatedMin);
                builder.AddAttribute(164, StringTable.Get(-874729060), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnCustomDateChanged));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Under Never, a warning and a checkbox bound two-way to CreatedAcknowledgeNever are
            // rendered. The checkbox supplies the acknowledgement that validation requires.
            if (CreatedExpirationChoice == ExpirationChoice.Never)
            {
                builder.OpenElement(165, StringTable.Get(-874726976));
                builder.AddAttribute(166, "class", StringTable.Get(-874756777));
                builder.OpenElement(167, StringTable.Get(-874717076));
                builder.AddContent(168, PageApiKeysResources.Warning_Prefix);
                builder.CloseElement();
                builder.AddContent(169, StringTable.Get(-874731138));
                builder.AddContent(170, PageApiKeysResources.Warning_NeverExpiresBody);
                builder.AddMarkupContent(171, StringTable.Get(-874734879));
                builder.OpenElement(172, StringTable.Get(-874726976));
                builder.AddAttribute(173, "class", StringTable.Get(-874756813));
                TypeInference.CreateCheckBox<bool>(builder, 174, 175, PageApiKeysResources.Warning_NeverExpiresAccept,
                    176, CreatedAcknowledgeNever,
                    177, EventCallback.Factory.Create<bool>(this, value => CreatedAcknowledgeNever = value),
                    178, () => CreatedAcknowledgeNever);
                builder.CloseElement();
                builder.CloseElement();
            }

            // Expiration summary.
            builder.OpenElement(179, StringTable.Get(-874726976));
            // The summary is recomputed on each render from the current choice. It shows only the
            // date, while the key actually sent to the service expires at the end of that UTC day.
            builder.AddAttribute(180, "class", StringTable.Get(-874756826));
            builder.AddMarkupContent(181, StringTable.Get(-874756843));
            builder.OpenElement(182, StringTable.Get(-874726976));
            builder.AddAttribute(183, "class", StringTable.Get(-874756901));
            if (CreatedExpirationChoice == ExpirationChoice.Never)
            {
                builder.AddContent(184, PageApiKeysResources.Text_ExpiresNever);
            }
            else
            {
                builder.AddContent(185, string.Format(PageApiKeysResources.Text_ExpiresOn, ComputeChosenExpirationDate().ToString("yyyy-MM-dd")));
            }
            builder.CloseElement();
            builder.CloseElement();

            // The error block is rendered only when errors exist, with one list entry per message
            // in the order they were added.
            if (CreateValidationErrors.Count > 0)
            {
                builder.OpenElement(186, StringTable.Get(-874726976));
                builder.AddAttribute(187, "class", StringTable.Get(-874756936));
                builder.OpenElement(188, StringTable.Get(-874715958));
                builder.AddAttribute(189, "class", StringTable.Get(-874756965));
                foreach (var error in CreateValidationErrors)
                {
                    builder.OpenElement(190, StringTable.Get(-874741291));
                    builder.AddContent(191, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Dropdown settings fragment: field mapping for ExpirationOption plus the ValueChange
        /// event that routes to OnExpirationChanged.
        /// </summary>
        private void RenderExpirationSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListFieldSettings>(144);
            builder.AddComponentParameter(145, StringTable.Get(-874727580), StringTable.Get(-874727435));
            builder.AddComponentParameter(146, StringTable.Get(-874726893), StringTable.Get(-874726893));
            builder.CloseComponent();
            builder.AddMarkupContent(147, StringTable.Get(-874737782));
            builder.OpenComponent<DropDownListEvents<ExpirationChoice, ExpirationOption>>(148);
            builder.AddComponentParameter(149, StringTable.Get(-874727523),
                EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<ExpirationChoice, ExpirationOption>>(this, OnExpirationChanged));
            builder.CloseComponent();
        }

        /// <summary>
        /// Create is flagged as the primary button and runs OnCreateClicked; Cancel only hides the
        /// dialog through CloseCreateDialog.
        /// </summary>
        private void RenderCreateDialogButtons(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogButton>(195);
            builder.AddComponentParameter(196, StringTable.Get(-874727719), PageApiKeysResources.Button_Create);
            builder.AddComponentParameter(197, StringTable.Get(-874729259), true);
            builder.AddComponentParameter(198, StringTable.Get(-874729275), EventCallback.Factory.Create<MouseEventArgs>(this, OnCreateClicked));
            builder.CloseComponent();
            builder.AddMarkupContent(199, StringTable.Get(-874728412));
            builder.OpenComponent<DialogButton>(200);
            builder.AddComponentParameter(201, StringTable.Get(-874727719), PageApiKeysResources.Button_Cancel);
            builder.AddComponentParameter(202, StringTable.Get(-874729275), EventCallback.Factory.Create<MouseEventArgs>(this, CloseCreateDialog));
            builder.CloseComponent();
        }

        /// <summary>
        /// Splits the token dialog into its content and its single-button footer.
        /// </summary>
        private void RenderCreatedDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(212);
            builder.AddAttribute(213, StringTable.Get(-874727719), (RenderFragment)RenderCreatedDialogContent);
            builder.CloseComponent();
            builder.AddMarkupContent(250, StringTable.Get(-874729636));
            builder.OpenComponent<DialogButtons>(251);
            builder.AddAttribute(252, StringTable.Get(-874725807), (RenderFragment)RenderCreatedDialogButtons);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the body text, the key name, the expiry, the token in its own element, and the
        /// copy button with its feedback text. All values come from the fields filled after
        /// creation.
        /// </summary>
        private void RenderCreatedDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(214, StringTable.Get(-874726976));
            builder.AddAttribute(215, "class", StringTable.Get(-874756704));
            builder.OpenElement(216, StringTable.Get(-874727064));
            builder.AddContent(217, PageApiKeysResources.CreatedDialog_Body);
            builder.CloseElement();
            builder.AddMarkupContent(218, StringTable.Get(-874729069));

            builder.OpenElement(219, StringTable.Get(-874726976));
            builder.AddAttribute(220, "class", StringTable.Get(-874753737));
            builder.OpenElement(221, StringTable.Get(-874717076));
            builder.AddContent(222, PageApiKeysResources.CreatedDialog_NameLabel);
            builder.CloseElement();
            builder.AddContent(223, StringTable.Get(-874731138));
            builder.AddContent(224, CreatedNameReadOnly);
            builder.CloseElement();
            builder.AddMarkupContent(225, StringTable.Get(-874729069));

            builder.OpenElement(226, StringTable.Get(-874726976));
            builder.AddAttribute(227, "class", StringTable.Get(-874753737));
            builder.OpenElement(228, StringTable.Get(-874717076));
            builder.AddContent(229, PageApiKeysResources.CreatedDialog_ExpiresLabel);
            builder.CloseElement();
            builder.AddMarkupContent(230, StringTable.Get(-874727537));
            // The expiry is shown as the Never text or as CreatedExpiresAt in a format string that
            // differs from the grid's date format.
            builder.AddContent(231, CreatedNeverExpiresReadOnly
                ? PageApiKeysResources.Text_Never
                : CreatedExpiresAt.ToString(StringTable.Get(-874756978)));
            builder.CloseElement();
            builder.AddMarkupContent(232, StringTable.Get(-874729069));

            builder.OpenElement(233, StringTable.Get(-874756986));
            builder.AddAttribute(234, "class", StringTable.Get(-874756764));
            builder.AddAttribute(235, StringTable.Get(-874765061), StringTable.Get(-874757003));
            builder.AddAttribute(236, StringTable.Get(-874757011));
            builder.AddContent(237, CreatedToken);
            builder.CloseElement();
            builder.AddMarkupContent(238, StringTable.Get(-874729069));

            builder.OpenElement(239, StringTable.Get(-874726976));
            builder.AddAttribute(240, "class", StringTable.Get(-874756813));
            builder.OpenComponent<SfButton>(241);
            builder.AddComponentParameter(242, StringTable.Get(-874728474), StringTable.Get(-874757028));
            builder.AddComponentParameter(243, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, CopyTokenToClipboardAsync));
            builder.AddAttribute(244, StringTable.Get(-874725807), (RenderFragment)(content => content.AddContent(245, PageApiKeysResources.Button_CopyToClipboard)));
            builder.CloseComponent();
            builder.AddMarkupContent(246, StringTable.Get(-874727537));
            builder.OpenElement(247, "span");
            builder.AddAttribute(248, "class", StringTable.Get(-874757052));
            builder.AddContent(249, CopyFeedback);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The only button closes the dialog through OnCreatedDialogClose, which also clears the
        /// token.
        /// </summary>
        private void RenderCreatedDialogButtons(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogButton>(253);
            builder.AddComponentParameter(254, StringTable.Get(-874727719), PageApiKeysResources.Button_Close);
            builder.AddComponentParameter(255, StringTable.Get(-874729259), true);
            builder.AddComponentParameter(256, StringTable.Get(-874729275), EventCallback.Factory.Create<MouseEventArgs>(this, OnCreatedDialogClose));
            builder.CloseComponent();
        }

        /// <summary>
        /// Item projected into the Syncfusion DropDownList, pairing an
        /// <see cref="ExpirationChoice"/> with its display string.
        /// </summary>
        public class ExpirationOption
        {
            /// <summary>
            /// Backing enum value bound to the SfDropDownList's Value setting.
            /// </summary>
            public ExpirationChoice Value { get; set; }

            /// <summary>
            /// Pre-localized display string bound to the SfDropDownList's
            /// Text setting.
            /// </summary>
            public string Label { get; set; } = string.Empty;
        }

        /// <summary>
        /// The expiration tiers offered in the create dialog. Days90 is the default in both the
        /// field initializer and OpenCreateDialog. Custom and Never control which extra form rows
        /// render and which validation rules apply.
        /// </summary>
        public enum ExpirationChoice
        {
            Days30,
            Days90,
            Year1,
            Custom,
            Never
        }
    }
}
