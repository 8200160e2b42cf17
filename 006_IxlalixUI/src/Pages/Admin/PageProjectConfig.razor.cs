/*
 * Blazor admin page that edits a private copy of the project configuration, covering flag levels,
 * score weights and project and collector properties. LoadConfigData fetches a deep copy from the
 * admin service and builds a label-sorted list of flag rows. SaveFlagLevels copies the row levels
 * back into that copy and passes the whole object to the service. Edit events funnel into
 * StateHasChangedForNavigationLock, which sets hasChanges; the location-changing handler then asks
 * for confirmation before leaving. Text fields are checked on change by a JavaScript function and
 * sanitized on blur by the sanitation service, and alertMessage and weightSum carry the resulting
 * status text.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Components.Help;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Pages.Admin
{
    [Authorize(Policy = "projectmanager-policy")]
    [Layout(typeof(ConfigurationLayout))]
    [Route("/projectconfig")]
    public partial class PageProjectConfig : ComponentBase
    {
        #region PROPERTIES

        /// <summary>
        /// Set only after the first load in OnInitializedAsync has run.
        /// </summary>
        private bool isSetupFinish;
        /// <summary>
        /// Despite its name, this holds whichever status text was set last: the weight error, the
        /// cancelled notice or the save message.
        /// </summary>
        private string weightSum = string.Empty;
        private string alertMessage = string.Empty;
        /// <summary>
        /// A deep copy, so edits stay off the service's object until SetProjectConfiguration is
        /// called.
        /// </summary>
        private ProjectConfiguration config;
        /// <summary>
        /// Flag levels are edited on these rows and reach config only through SaveFlagLevels.
        /// </summary>
        private List<AnalysisFlagPropertiesView> ListFlagProperties;
        private bool hasChanges = false;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private IDataSanitationService DataSanitationService { get; set; }

        [Inject]
        private SfDialogService DialogService { get; set; }

        [Inject]
        private IAdminService ConfigService { get; set; }

        /// <summary>
        /// Reads through config on every access, so it follows the new object after a reload or a
        /// weight reset.
        /// </summary>
        AnalysisScoreWeights weights
        {
            get
            {
                return config.AnalysisScoreWeights;
            }
        }

        #endregion

        #region PAGE_LIFECYCLE

        /// <summary>
        /// LoadConfigData is synchronous, so the flag is set only once the data is in place.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            LoadConfigData();
            isSetupFinish = true;
        }

        /// <summary>
        /// Navigation is cancelled only when there are unsaved changes and the user declines the
        /// dialog.
        /// </summary>
        private async Task LocationChangeHandler(LocationChangingContext context)
        {
            var canNavigate = await CatchToNavigateWithConfirmDialog();
            if (!canNavigate)
                context.PreventNavigation();
        }

        /// <summary>
        /// These overloads discard their Syncfusion event data and forward to the single handler,
        /// so every input type marks the page dirty the same way.
        /// </summary>
        private void StateHasChangedForNavigationLock(ChangedEventArgs a) { StateHasChangedForNavigationLock(new Microsoft.AspNetCore.Components.ChangeEventArgs()); }
        private void StateHasChangedForNavigationLock(SliderChangeEventArgs<int> a) { StateHasChangedForNavigationLock(new Microsoft.AspNetCore.Components.ChangeEventArgs()); }
        private void StateHasChangedForNavigationLock(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> a) { StateHasChangedForNavigationLock(new Microsoft.AspNetCore.Components.ChangeEventArgs()); }

        /// <summary>
        /// Every edit path funnels here, so any changed field marks the page dirty and the next
        /// navigation asks for confirmation. The weight-sum text shows the weight error only while
        /// all weights are zero, and is cleared otherwise.
        /// </summary>
        private void StateHasChangedForNavigationLock(Microsoft.AspNetCore.Components.ChangeEventArgs a)
        {
            hasChanges = true;
            weightSum = weights.TotalWeight == 0 ? Resources.Pages.Admin.PageProjectConfig.Text_WeightError : string.Empty;
        }
        #endregion

        /// <summary>
        /// With no changes, this returns true at once without a dialog. On confirm it clears
        /// hasChanges, so later navigations do not ask again. On decline the page stays dirty.
        /// </summary>
        private async Task<bool> CatchToNavigateWithConfirmDialog()
        {
            if (hasChanges)
            {
                bool confirm = await DialogService.ConfirmAsync(Resources.Pages.Admin.PageProjectConfig.ConfirmDiscardChanges, Resources.Pages.Admin.PageProjectConfig.Text_ConfirmDiscardChanges);
                if (confirm)
                {
                    hasChanges = false;
                    return true;
                }

                return false;
            }

            return true;
        }

        #region PAGE_BUTTON_FUNCTIONS

        /// <summary>
        /// Reloading replaces config and the rows and clears hasChanges, discarding all unsaved
        /// edits, not only the weights.
        /// </summary>
        private void CancelUpdateConfig()
        {
            LoadConfigData();
            weightSum = Resources.Pages.Admin.PageProjectConfig.Text_Cancelled;
        }

        /// <summary>
        /// Replaces the weights with a new default object and marks the page dirty, which also
        /// re-evaluates the weight error.
        /// </summary>
        private void ResetAnalysisScoreWeights()
        {
            config.AnalysisScoreWeights = new AnalysisScoreWeights();
            StateHasChangedForNavigationLock(new Microsoft.AspNetCore.Components.ChangeEventArgs());
            StateHasChanged();
        }

        #endregion

        #region BUILD RENDER

        private void LoadConfigData()
        {
            config = this.ConfigService.GetProjectConfiguration().DeepCopy();

            // When no tooltip resource exists for a key, the key's own name is used as the label.
            // Rows are sorted by that label.
            ListFlagProperties = config.FlagProperties.Select(x => new AnalysisFlagPropertiesView
            {
                Key = x.Key,
                Label = Flagdoc.ResourceManager.GetString($"{x.Key}_TooltipLabel") ?? x.Key.ToString(),
                Category = AnalysisFlag.GetCategory(x.Key).ToString(),
                Level = x.Level
            }).OrderBy(x => x.Label).ToList();

            hasChanges = false;
        }

        private void SaveFlagLevels()
        {
            // Rebuilds the stored list from the rows, dropping Label and Category. The list is
            // stored in label order.
            config.FlagProperties = ListFlagProperties.Select(x => new ProjectConfiguration.AnalysisFlagProperties
            {
                Key = x.Key,
                Level = x.Level
            }).ToList();
            // The whole config is saved, so pending weight and property edits are persisted along
            // with the flag levels.
            this.ConfigService.SetProjectConfiguration(config);
            weightSum = Resources.Pages.Admin.PageProjectConfig.FlagLevels_SaveSuccess;
            hasChanges = false;
        }
        #endregion

        #region CONFIRM_DIALOG

        /// <summary>
        /// On blur, the value is replaced only when sanitizing changes it. An unchanged value
        /// leaves alertMessage as it was.
        /// </summary>
        private async Task ValidateSubDomain(FocusEventArgs a)
        {
            if (!string.IsNullOrEmpty(config.ProjectProperties.AllowApplyRecommendationUserList))
            {
                var sanitized = this.DataSanitationService.XSSSanitizeData(config.ProjectProperties.AllowApplyRecommendationUserList);

                if (sanitized != config.ProjectProperties.AllowApplyRecommendationUserList)
                {
                    config.ProjectProperties.AllowApplyRecommendationUserList = sanitized;
                    alertMessage = Resources.Pages.Admin.PageProjectConfig.Text_BadInput;
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

        /// <summary>
        /// The alert is cleared first, so a value that passes the JavaScript check removes an
        /// earlier warning. The input itself is never altered here.
        /// </summary>
        private async Task ValidateCollectorOptionKeepFields(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var sanitized = e.Value?.ToString() ?? string.Empty;
            alertMessage = string.Empty;

            var isSanitized = await JsRuntime.InvokeAsync<bool>("valditateStringInput", sanitized);
            if (!isSanitized)
                alertMessage = Resources.Pages.Admin.PageProjectConfig.Text_BadInput;

            StateHasChanged();
        }

        /// <summary>
        /// Same blur-time handling as the sub-domain user list: the value is overwritten with its
        /// sanitized form, and a warning is shown only when they differ.
        /// </summary>
        private async Task ValidateCollectorOptionKeepFields(FocusEventArgs a)
        {
            if (!string.IsNullOrEmpty(config.CollectorOptionsProperties.KeepFields))
            {
                var sanitized = this.DataSanitationService.XSSSanitizeData(config.CollectorOptionsProperties.KeepFields);

                if (sanitized != config.CollectorOptionsProperties.KeepFields)
                {
                    config.CollectorOptionsProperties.KeepFields = sanitized;
                    alertMessage = Resources.Pages.Admin.PageProjectConfig.Text_BadInput;
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

        /// <summary>
        /// Same change-time check as the keep-fields handler, applied to the sub-domain input.
        /// </summary>
        private async Task ValidateStringInputForSubDomain(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var sanitized = e.Value?.ToString() ?? string.Empty;
            alertMessage = string.Empty;

            var isSanitized = await JsRuntime.InvokeAsync<bool>("valditateStringInput", sanitized);
            if (!isSanitized)
                alertMessage = Resources.Pages.Admin.PageProjectConfig.Text_BadInput;

            StateHasChanged();
        }
        #endregion

        #region AnalysisFlagPropertiesView

        /// <summary>
        /// A view wrapper to handle the translation of Enums for UI display
        /// </summary>
        private class AnalysisFlagPropertiesView : ProjectConfiguration.AnalysisFlagProperties
        {
            /// <summary>
            /// Localized string label for UI display purposes
            /// </summary>
            public string Label { get; init; }

            /// <summary>
            /// The flag's category name, taken from AnalysisFlag.GetCategory for the key.
            /// </summary>
            public string Category { get; init; }
        }

        #endregion
    }
}
