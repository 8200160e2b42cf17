/*
 * A Blazor admin page that shows the current license in a card and lets an administrator enter a
 * new key, refresh the stored license or remove it. The page is built by hand with
 * RenderTreeBuilder inside an AdminPasswordCheck wrapper. The license is read once at
 * initialization and kept in a field. The action handlers change the license through the license
 * admin service, read it back, and set view flags that the builder methods test on the next
 * render. Moving between a paid and a non-paid tier, or removing a paid license, sets a restart
 * flag in the saved configuration.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.License.Shared.Model.License;
using static Ixlalix.Shared.Constants;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Components;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Inputs;
using System.Linq.Expressions;

namespace Ixlalix.UI.Pages.Admin
{
    /// <summary>
    /// Three routes serve the same component. The URI it was reached by decides extra content: the
    /// manage route adds the analyzed-app list, and the full route adds the button that opens the
    /// machine list.
    /// </summary>
    [Authorize(Policy = "admin-policy")]
    [Authorize(Policy = "admin-policy")]
    [Layout(typeof(AdminLayout))]
    [Route("/license")]
    [Route("/license/manage")]
    [Route("/license/full")]
    public class PageLicense : ComponentBase
    {
        /// <summary>
        /// Blazor sets these injected services before OnInitializedAsync runs; the null!
        /// initializers only silence nullable warnings.
        /// </summary>
        [Inject] private ILicenseAdminService licenseAdminService { get; set; } = null!;
        [Inject] NavigationManager navigationManager { get; set; } = null!;
        [Inject] private IIxlalixConfigurationService configurationService { get; set; } = null!;
        [Inject] private IDataSanitationService sanitationService { get; set; } = null!;
        [Inject] private IJSRuntime js { get; set; } = null!;

        /// <summary>
        /// Gates the page body: while false, only the heading and a loading message are rendered.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// The license snapshot that every builder method reads. It is null until
        /// OnInitializedAsync assigns it. UpdateLicense replaces it only when a result is not
        /// Invalid, and RemoveLicense always replaces it.
        /// </summary>
        private IxlalixLicense license = null!;
        private bool ShowLicenseCard = true;
        /// <summary>
        /// True while UpdateLicense is running; it drives the progress markup and is passed to the
        /// set-license button.
        /// </summary>
        private bool PerformingTasks = false;
        private bool EditMode = false;
        private bool ShowMachineList = false;
        private bool RemovingLicense = false;
        /// <summary>
        /// Filled only when a validation or refresh returns Invalid; a non-empty value is what
        /// makes the status panel render.
        /// </summary>
        private string StatusString = string.Empty;
        private bool IsLicenseValid() { return license.Status == LicenseStatus.Valid; }
        /// <summary>
        /// Compares the end of the full URI, so a query string or trailing slash after the route
        /// makes these checks false.
        /// </summary>
        private bool IsAdministrationPage() => navigationManager.Uri.EndsWith(PageRoute.LicenseFull);
        private bool IsSoftwareManagerAdminPage() => navigationManager.Uri.EndsWith(PageRoute.LicenseManage);
        /// <summary>
        /// Two-way bound to the key text box. It stays null until the user types and is set to an
        /// empty string by RemoveLicense.
        /// </summary>
        private string? LicenseKey { get; set; }
        private bool isInvalidLicenseKey = false;
        /// <summary>
        /// Assigned only in the refresh branch of UpdateLicense, so a failure message stays visible
        /// until a later refresh succeeds.
        /// </summary>
        private bool RefreshFailed;
        private string LicenseKeyMessageOutput = string.Empty;
        private MachineIdentity selectedMachine = new MachineIdentity();

        protected override async Task OnInitializedAsync()
        {
            // The read is synchronous and the method awaits only a completed task, so it finishes
            // without yielding and the first render already sees loaded as true.
            license = licenseAdminService.GetLicense(true);
            loaded = true;

            await Task.CompletedTask;
        }


        protected override async Task OnParametersSetAsync()
        {
            await Task.CompletedTask;
        }

        private void OpenEdit()
        {
            // Clears the outcome of any earlier attempt so the status panel disappears when the
            // edit box opens.
            StatusString = string.Empty;
            isInvalidLicenseKey = false;
            EditMode = true;
        }

        /// <summary>
        /// The set button is only rendered while LicenseKey has a length above zero, so the key is
        /// not null when this runs.
        /// </summary>
        private async Task SetLicense() => await UpdateLicense(LicenseKey!, true);

        /// <summary>
        /// Shared by the set-key and refresh paths. newLicense picks whether the service validates
        /// the given key or refreshes the stored license. Either way the result is checked, and
        /// then the field, status text and flags are updated.
        /// </summary>
        private async Task UpdateLicense(string licenseKey, bool newLicense)
        {
            // Set before the first await: Blazor re-renders when an event handler first yields, so
            // the progress markup appears during the service calls and is removed by the render
            // after the handler completes.
            PerformingTasks = true;

            StatusString = string.Empty;
            isInvalidLicenseKey = false;
            ShowMachineList = false;

            // This local shadows the field; inside this method this.license still holds the
            // license from before the update, which the tier comparison below relies on.
            IxlalixLicense? license = null;
            if (newLicense)
            {
                // The stored license is removed before the new key is validated. The field is only
                // replaced further down when the result is not Invalid.
                await licenseAdminService.RemoveLicense();
                license = await licenseAdminService.ValidateLicense(licenseKey);
            }
            else
            {
                // The boolean result only feeds RefreshFailed; the license shown next is whatever
                // the service holds after the refresh.
                var res = await licenseAdminService.RefreshLicense();
                RefreshFailed = !res;
                license = licenseAdminService.GetLicense(false);
            }

            // Example: the current field is Trial and the new result is Paid, so the first clause
            // is true and the restart flag is saved. Paid to Paid, or Trial to Unlicensed, matches
            // neither clause and leaves the configuration alone.
            if (license.Status != LicenseStatus.Invalid)
            {
                // Switching to or from a paid license requires a service restart
                if ((license.LicenseTier == LicenseTier.Paid && this.license.LicenseTier != LicenseTier.Paid) ||
                    (license.LicenseTier != LicenseTier.Paid && this.license.LicenseTier == LicenseTier.Paid))
                {
                    configurationService.GetConfiguration().ServiceRestartRequired = true;
                    configurationService.SaveConfiguration();
                }
                // Stores the result, then re-reads it from the service so the field holds the
                // service's copy rather than the validation result.
                licenseAdminService.SetLicense(license);
                this.license = licenseAdminService.GetLicense(false);
            }
            else if (license.Status == LicenseStatus.Invalid)
            {
                // Prefixes a table message to the status modifier. The field is not replaced here,
                // so the status panel's sub-messages test the previous license's status.
                StatusString = string.Concat(StringTable.Get(-874659869), license.StatusModifier);

                isInvalidLicenseKey = true;
            }

            // Runs on every outcome, so the edit box closes even after an invalid key. The user
            // then sees the status panel and must reopen the editor to retry.
            PerformingTasks = false;
            EditMode = false;
        }

        /// <summary>
        /// Bound as the text box's focus-event callback. When sanitizing changes the typed key, the
        /// cleaned key replaces it and a notice is shown. An empty or null key is skipped.
        /// </summary>
        private async Task SanitizeInput(FocusEventArgs args)
        {
            if (!string.IsNullOrEmpty(LicenseKey))
            {
                var key = sanitationService.XSSSanitizeData(LicenseKey);
                if (key != LicenseKey)
                {
                    LicenseKey = key;
                    LicenseKeyMessageOutput = StringTable.Get(-874730340);
                    // Requests a re-render through InvokeAsync so the replaced key and the notice
                    // appear immediately.
                    await InvokeAsync(() => StateHasChanged());
                }
            }
        }

        /// <summary>
        /// Runs on each change event from the text box. It only sets or clears the warning message;
        /// the key itself is updated by the separate value-changed binding.
        /// </summary>
        private async Task OnLicenseKeyValueChanged(ChangeEventArgs e)
        {
            // A null event value becomes an empty string, so the script check always receives a
            // string.
            var val = e.Value?.ToString() ?? string.Empty;
            LicenseKeyMessageOutput = string.Empty;
            // Calls a page-level script function that must exist in the host page; if it reports
            // the text as not safe, the warning below is shown.
            var isXssSafe = await js.InvokeAsync<bool>("IsStringXssSafe", val);
            if (!isXssSafe)
            {
                LicenseKeyMessageOutput = StringTable.Get(-874730418);
            }

            StateHasChanged();
        }

        /// <summary>
        /// Clears the typed key so the machine list falls back to the stored key, removes the
        /// license, flags a restart if a paid license was removed, and reloads the field.
        /// </summary>
        private async Task RemoveLicense()
        {
            RemovingLicense = true;
            StatusString = string.Empty;
            LicenseKey = string.Empty;

            await licenseAdminService.RemoveLicense();
            // Checked before the field is reloaded, because after removal the re-read license no
            // longer carries the paid tier.
            if (license.LicenseTier == LicenseTier.Paid)
            {
                configurationService.GetConfiguration().ServiceRestartRequired = true;
                configurationService.SaveConfiguration();
            }
            license = licenseAdminService.GetLicense(false);

            RemovingLicense = false;
        }

        /// <summary>
        /// Passes the stored key, but newLicense false sends UpdateLicense down the refresh branch.
        /// </summary>
        private Task RefreshLicense() => UpdateLicense(license.Key!, false);

        /// <summary>
        /// Both entry points only set the flag; the machine list then renders at the bottom of the
        /// page body.
        /// </summary>
        private void OpenMachineList()
        {
            ShowMachineList = true;
        }

        private void OpenMachineListFromOnboard()
        {
            ShowMachineList = true;
        }

        /// <summary>
        /// Wraps the whole page in AdminPasswordCheck, passing BuildPageContent as its child
        /// fragment. The page content renders only as the wrapper decides. Sequence numbers are
        /// fixed literals at each call site so Blazor's diff can match frames between renders, so
        /// they must not be computed at run time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdminPasswordCheck>(0);
            builder.AddAttribute(1, StringTable.Get(-874725807), (RenderFragment)BuildPageContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the heading, then the license card, the edit box when EditMode is set, a
        /// progress marker for refreshes, the status panel when StatusString is non-empty, and the
        /// machine list when requested.
        /// </summary>
        private void BuildPageContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(2, StringTable.Get(-874736067));
            builder.AddContent(3, Resources.Pages.Admin.PageLicense.PageHeading);
            builder.CloseElement();
            // Returns before opening the container element, so the early exit leaves no element
            // unclosed.
            if (!loaded)
            {
                builder.OpenComponent<LoadingMessage>(4);
                builder.CloseComponent();
                return;
            }
            builder.OpenElement(5, StringTable.Get(-874726976));
            builder.AddAttribute(6, StringTable.Get(-874728002), StringTable.Get(-874659989));
            builder.AddAttribute(7, StringTable.Get(-874726982), StringTable.Get(-874738934));
            if (ShowLicenseCard)
            {
                builder.OpenComponent<SfCard>(8);
                builder.AddAttribute(9, StringTable.Get(-874725807), (RenderFragment)BuildLicenseCard);
                builder.CloseComponent();
            }
            // The text box below is two-way bound through three parameters: the current value, a
            // callback that writes LicenseKey, and an expression naming it for validation.
            if (EditMode)
            {
                builder.OpenElement(117, StringTable.Get(-874726976));
                builder.AddAttribute(118, StringTable.Get(-874726982), StringTable.Get(-874660015));
                builder.OpenComponent<SfTextBox>(119);
                builder.AddComponentParameter(120, StringTable.Get(-874726845), StringTable.Get(-874660028));
                builder.AddComponentParameter(121, StringTable.Get(-874660055), RuntimeHelpers.TypeCheck<FloatLabelType>(FloatLabelType.Auto));
                builder.AddComponentParameter(122, StringTable.Get(-874728474), StringTable.Get(-874660074));
                builder.AddComponentParameter(123, StringTable.Get(-874730205), EventCallback.Factory.Create<FocusEventArgs>(this, SanitizeInput));
                builder.AddComponentParameter(124, StringTable.Get(-874730224), EventCallback.Factory.Create<ChangeEventArgs>(this, OnLicenseKeyValueChanged));
                builder.AddComponentParameter(125, StringTable.Get(-874726893), RuntimeHelpers.TypeCheck<string>(LicenseKey));
                builder.AddComponentParameter(126, StringTable.Get(-874730234), RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, value => LicenseKey = value, LicenseKey))));
                builder.AddComponentParameter(127, StringTable.Get(-874730255), RuntimeHelpers.TypeCheck<Expression<Func<string>>>(() => LicenseKey));
                builder.CloseComponent();
                if (!string.IsNullOrEmpty(LicenseKeyMessageOutput))
                {
                    builder.OpenElement(128, StringTable.Get(-874726976));
                    builder.AddAttribute(129, StringTable.Get(-874726982), StringTable.Get(-874730273));
                    builder.AddContent(130, LicenseKeyMessageOutput);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.AddMarkupContent(131, StringTable.Get(-874728412));
                builder.OpenElement(132, StringTable.Get(-874726976));
                builder.AddAttribute(133, StringTable.Get(-874726982), StringTable.Get(-874660087));
                // A null key makes the lifted comparison false, so the set button is hidden both
                // before typing and after clearing the box.
                if (LicenseKey?.Length > 0)
                {
                    builder.OpenComponent<SfButton>(134);
                    builder.AddComponentParameter(135, StringTable.Get(-874728474), StringTable.Get(-874660843));
                    builder.AddComponentParameter(136, StringTable.Get(-874727719), StringTable.Get(-874660100));
                    builder.AddComponentParameter(137, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, SetLicense));
                    builder.AddComponentParameter(138, StringTable.Get(-874735635), RuntimeHelpers.TypeCheck<bool>(PerformingTasks));
                    builder.CloseComponent();
                    if (PerformingTasks)
                    {
                        builder.AddMarkupContent(139, StringTable.Get(-874660117));
                    }
                }
                builder.CloseElement();
            }
            else if (!EditMode && PerformingTasks && StatusString.Length == 0)
            {
                builder.AddMarkupContent(140, StringTable.Get(-874660117));
            }
            if (StatusString.Length > 0)
            {
                builder.OpenElement(141, StringTable.Get(-874726976));
                // Picks the panel's class suffix from two table strings. Example: a valid stored
                // license followed by an invalid new key has isInvalidLicenseKey true, so the
                // second suffix is chosen.
                builder.AddAttribute(142, StringTable.Get(-874726982), StringTable.Get(-874660199) + (license.Status == LicenseStatus.Valid && !isInvalidLicenseKey ? StringTable.Get(-874660225) : StringTable.Get(-874720010)));
                builder.AddMarkupContent(143, StringTable.Get(-874660255));
                builder.OpenElement(144, StringTable.Get(-874726724));
                builder.AddContent(145, StatusString);
                builder.CloseElement();
                // These branches test the field's status, not the Invalid result that filled
                // StatusString.
                if (license.Status == LicenseStatus.Revoked)
                {
                    builder.OpenElement(146, StringTable.Get(-874726976));
                    builder.AddContent(147, StringTable.Get(-874661403));
                    builder.OpenComponent<SupportButton>(148);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else if (license.Status == LicenseStatus.MachineLimitExceeded)
                {
                    // Only Trial and Paid tiers get extra content here; any other tier shows just
                    // the status text.
                    if (license.LicenseTier == LicenseTier.Trial)
                    {
                        builder.OpenElement(149, StringTable.Get(-874726976));
                        builder.AddMarkupContent(150, StringTable.Get(-874661509));
                        builder.OpenComponent<SfButton>(151);
                        builder.AddComponentParameter(152, StringTable.Get(-874728474), StringTable.Get(-874765869));
                        builder.AddComponentParameter(153, StringTable.Get(-874727719), StringTable.Get(-874661671));
                        builder.AddComponentParameter(154, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OpenMachineListFromOnboard));
                        builder.CloseComponent();
                        builder.AddMarkupContent(155, StringTable.Get(-874661688));
                        builder.CloseElement();
                    }
                    else if (license.LicenseTier == LicenseTier.Paid)
                    {
                        builder.OpenElement(156, StringTable.Get(-874726976));
                        builder.AddMarkupContent(157, StringTable.Get(-874661777));
                        builder.OpenComponent<SupportButton>(158);
                        builder.CloseComponent();
                        builder.AddMarkupContent(159, StringTable.Get(-874661872));
                        builder.CloseElement();
                    }
                }
                else if (license.Status == LicenseStatus.Expired)
                {
                    builder.OpenElement(160, StringTable.Get(-874726976));
                    builder.AddContent(161, StringTable.Get(-874660899));
                    builder.AddContent(162, license.Expiration);
                    builder.CloseElement();
                }
                else if (license.Status == LicenseStatus.Suspended)
                {
                    builder.OpenElement(163, StringTable.Get(-874726976));
                    builder.AddContent(164, StringTable.Get(-874660936));
                    builder.OpenComponent<SupportButton>(165);
                    builder.CloseComponent();
                    builder.AddContent(166, StringTable.Get(-874660978));
                    builder.CloseElement();
                }
                else if (license.Status == LicenseStatus.Blocked)
                {
                    builder.OpenElement(167, StringTable.Get(-874726976));
                    builder.AddContent(168, StringTable.Get(-874661002));
                    builder.OpenComponent<SupportButton>(169);
                    builder.CloseComponent();
                    builder.AddContent(170, StringTable.Get(-874661073));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            // Uses the typed key when it has visible characters, otherwise the stored license's
            // key. Example: after RemoveLicense sets the key to an empty string, the stored key is
            // passed.
            if (ShowMachineList)
            {
                builder.OpenComponent<MachineList>(179);
                builder.AddComponentParameter(180, StringTable.Get(-874661172), RuntimeHelpers.TypeCheck<string>(string.IsNullOrWhiteSpace(LicenseKey) ? license.Key : LicenseKey));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the card header, the content fragment and the footer fragment; the footer
        /// depends on ShowLicenseCard, the same flag that decided whether the card exists.
        /// </summary>
        private void BuildLicenseCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(10);
            builder.AddComponentParameter(11, StringTable.Get(-874739044), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Label_LicenseStatus));
            builder.CloseComponent();
            builder.AddMarkupContent(12, StringTable.Get(-874729153));
            builder.OpenComponent<CardContent>(13);
            builder.AddAttribute(14, StringTable.Get(-874725807), (RenderFragment)BuildLicenseCardContent);
            builder.CloseComponent();
            if (ShowLicenseCard)
            {
                builder.OpenComponent<CardFooter>(89);
                builder.AddAttribute(90, StringTable.Get(-874725807), (RenderFragment)BuildLicenseCardFooter);
                builder.CloseComponent();
            }
        }

        private void BuildLicenseCardContent(RenderTreeBuilder builder)
        {
            // An unlicensed tier shows only the unlicensed notice and the purchase text and
            // returns early, so no detail rows or footer actions based on the details appear. The
            // purchase text is emitted as raw markup without encoding.
            if (license.LicenseTier == LicenseTier.Unlicensed)
            {
                builder.OpenElement(15, StringTable.Get(-874726724));
                builder.AddAttribute(16, StringTable.Get(-874726982), StringTable.Get(-874729188));
                builder.AddContent(17, Resources.Pages.Admin.PageLicense.Text_IxlalixIsUnlicensed);
                builder.CloseElement();
                builder.AddMarkupContent(18, StringTable.Get(-874727537));
                builder.OpenElement(19, StringTable.Get(-874726724));
                builder.AddContent(20, (MarkupString)Resources.Pages.Admin.PageLicense.Text_BuyLicense);
                builder.CloseElement();
                return;
            }
            // Opens the container for all detail rows; it is closed at the end of this method,
            // after the optional app rows.
            builder.OpenElement(21, StringTable.Get(-874715958));
            builder.AddAttribute(22, StringTable.Get(-874726982), StringTable.Get(-874661187));

            builder.OpenElement(23, StringTable.Get(-874741291));
            builder.AddAttribute(24, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(25, StringTable.Get(-874730179));
            builder.AddContent(26, Resources.Pages.Admin.PageLicense.Label_LicenseType);
            builder.AddContent(27, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(28, StringTable.Get(-874731138));
            builder.AddContent(29, license?.LicenseTier);
            builder.AddContent(30, StringTable.Get(-874731138));
            // The POC and offline flags add a table label only when true and otherwise contribute
            // an empty string.
            builder.AddContent(31, license?.IsPOCLicense ?? false ? StringTable.Get(-874661232) : string.Empty);
            builder.AddContent(32, StringTable.Get(-874731138));
            builder.AddContent(33, license!.Offline ? StringTable.Get(-874709527) : string.Empty);
            builder.CloseElement();
            builder.AddMarkupContent(34, StringTable.Get(-874734879));

            builder.OpenElement(35, StringTable.Get(-874741291));
            builder.AddAttribute(36, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(37, StringTable.Get(-874730179));
            builder.AddContent(38, Resources.Pages.Admin.PageLicense.Label_Status);
            builder.AddContent(39, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(40, StringTable.Get(-874731138));
            builder.AddContent(41, license?.Status.ToString() + StringTable.Get(-874731138) + license?.StatusModifier?.ToString());
            builder.CloseElement();
            builder.AddMarkupContent(42, StringTable.Get(-874734879));

            builder.OpenElement(43, StringTable.Get(-874741291));
            builder.AddAttribute(44, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(45, StringTable.Get(-874730179));
            builder.AddContent(46, Resources.Pages.Admin.PageLicense.Label_LicensedTo);
            builder.AddContent(47, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(48, StringTable.Get(-874731138));
            builder.AddContent(49, license?.DisplayName);
            builder.CloseElement();
            builder.AddMarkupContent(50, StringTable.Get(-874734879));

            builder.OpenElement(51, StringTable.Get(-874741291));
            builder.AddAttribute(52, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(53, StringTable.Get(-874730179));
            builder.AddContent(54, Resources.Pages.Admin.PageLicense.Label_DevJeannieIncluded);
            builder.AddContent(55, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(56, StringTable.Get(-874731138));
            builder.AddContent(57, license?.HasDevJeannieLicense);
            builder.CloseElement();
            builder.AddMarkupContent(58, StringTable.Get(-874734879));

            builder.OpenElement(59, StringTable.Get(-874741291));
            builder.AddAttribute(60, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(61, StringTable.Get(-874730179));
            builder.AddContent(62, Resources.Pages.Admin.PageLicense.Label_Expires);
            builder.AddContent(63, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(64, StringTable.Get(-874731138));
            builder.AddContent(65, license?.Expiration);
            builder.CloseElement();
            builder.AddMarkupContent(66, StringTable.Get(-874734879));

            builder.OpenElement(67, StringTable.Get(-874741291));
            builder.AddAttribute(68, StringTable.Get(-874726982), StringTable.Get(-874661208));
            builder.OpenElement(69, StringTable.Get(-874730179));
            builder.AddContent(70, Resources.Pages.Admin.PageLicense.Label_LastValidated);
            builder.AddContent(71, StringTable.Get(-874730479));
            builder.CloseElement();
            builder.AddContent(72, StringTable.Get(-874767393));
            builder.AddContent(73, license?.LastValidation);
            builder.CloseElement();

            // The usage row is hidden only when AppLimit is -1. Example: a limit of 10 with 3
            // analyzed apps passes 3 and 10 to the formatter.
            if (license?.AppLimit != -1)
            {
                builder.OpenElement(74, StringTable.Get(-874741291));
                builder.AddAttribute(75, StringTable.Get(-874726982), StringTable.Get(-874661208));
                builder.OpenElement(76, StringTable.Get(-874730179));
                builder.AddContent(77, Resources.Pages.Admin.PageLicense.Label_AppLimit);
                builder.AddContent(78, StringTable.Get(-874730479));
                builder.CloseElement();
                builder.AddContent(79, StringTable.Get(-874731138));
                builder.AddContent(80, Formatter.FormatString(Resources.Pages.Admin.PageLicense.Text_AppLimitUsed, license?.AnalyzedApps.Count, license?.AppLimit));
                builder.CloseElement();
            }
            // The app list needs both the manage route and a positive limit. A limit of 0 still
            // shows the usage row above but no list.
            if (IsSoftwareManagerAdminPage())
            {
                if (license?.AppLimit > 0)
                {
                    builder.OpenElement(81, StringTable.Get(-874741291));
                    builder.AddAttribute(82, StringTable.Get(-874726982), StringTable.Get(-874661208));
                    builder.OpenElement(83, StringTable.Get(-874730179));
                    builder.AddContent(84, Resources.Pages.Admin.PageLicense.Label_AnalyzedApps);
                    builder.AddContent(85, StringTable.Get(-874730479));
                    // Closes the label element and then its row, so the app names render as
                    // separate rows after the heading row.
                    builder.CloseElement();
                    builder.CloseElement();
                    // Every iteration reuses sequence numbers 86 to 88, and no keys are set, so
                    // Blazor matches the rows by position in the list.
                    foreach (string app in license.AnalyzedApps)
                    {
                        builder.OpenElement(86, StringTable.Get(-874741291));
                        builder.AddAttribute(87, StringTable.Get(-874726982), StringTable.Get(-874661208));
                        builder.AddContent(88, app);
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// With no license status, the footer offers only the add button. Otherwise it shows
        /// refresh for online licenses, add-new, remove only when Valid, and the machine-list
        /// button only on the full route.
        /// </summary>
        private void BuildLicenseCardFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(91, StringTable.Get(-874726976));
            builder.AddAttribute(92, StringTable.Get(-874726982), StringTable.Get(-874661238));
            if (license.Status == LicenseStatus.None)
            {
                builder.OpenComponent<SfButton>(93);
                builder.AddComponentParameter(94, StringTable.Get(-874728474), StringTable.Get(-874661260));
                builder.AddComponentParameter(95, StringTable.Get(-874727719), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Button_AddLicense));
                builder.AddComponentParameter(96, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OpenEdit));
                builder.CloseComponent();
                builder.AddMarkupContent(97, StringTable.Get(-874737782));
                builder.AddMarkupContent(98, StringTable.Get(-874661283));
            }
            else
            {
                if (!license.Offline)
                {
                    builder.OpenComponent<SfButton>(99);
                    builder.AddComponentParameter(100, StringTable.Get(-874728474), StringTable.Get(-874661334));
                    builder.AddComponentParameter(101, StringTable.Get(-874727719), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Button_RefreshLicense));
                    builder.AddComponentParameter(102, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, RefreshLicense));
                    builder.CloseComponent();
                }
                builder.OpenComponent<SfButton>(103);
                builder.AddComponentParameter(104, StringTable.Get(-874728474), StringTable.Get(-874661334));
                builder.AddComponentParameter(105, StringTable.Get(-874727719), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Button_AddNewLicense));
                builder.AddComponentParameter(106, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OpenEdit));
                builder.CloseComponent();
                if (license.Status == LicenseStatus.Valid)
                {
                    builder.OpenComponent<SfButton>(107);
                    builder.AddComponentParameter(108, StringTable.Get(-874728474), StringTable.Get(-874661371));
                    builder.AddComponentParameter(109, StringTable.Get(-874727719), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Button_RemoveLicense));
                    builder.AddComponentParameter(110, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, RemoveLicense));
                    builder.CloseComponent();
                }
                // Shown while RemoveLicense awaits the service; RemoveLicense clears the flag once
                // the license is reloaded.
                if (RemovingLicense)
                {
                    builder.AddMarkupContent(111, StringTable.Get(-874662425));
                }
                if (IsAdministrationPage())
                {
                    builder.OpenComponent<SfButton>(112);
                    builder.AddComponentParameter(113, StringTable.Get(-874728474), StringTable.Get(-874661334));
                    builder.AddComponentParameter(114, StringTable.Get(-874727719), RuntimeHelpers.TypeCheck<string>(Resources.Pages.Admin.PageLicense.Button_Manage));
                    builder.AddComponentParameter(115, StringTable.Get(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OpenMachineList));
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
            // Rendered outside the button row, after it, and kept until a later refresh clears
            // RefreshFailed.
            if (RefreshFailed)
            {
                builder.AddMarkupContent(116, StringTable.Get(-874662508));
            }
        }
    }
}
