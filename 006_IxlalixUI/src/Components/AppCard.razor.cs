using Blazored.FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Qlik.Engine.Communication;
using static Ixlalix.Shared.Constants;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;

namespace Ixlalix.UI.Components;

public partial class AppCard : ComponentBase
{
    /// <summary>
    /// The App
    /// </summary>
    [Parameter]
    public AppIdentifierViewModel App { get; set; }

    /// <summary>
    /// On Click
    /// </summary>
    [Parameter]
    public Func<string, CollectorOptions, Task> OnClick { get; set; }

    /// <summary>
    /// Offline
    /// </summary>
    [Parameter]
    public bool Offline { get; set; }

    /// <summary>
    /// FeatureGovernor instance
    /// </summary>
    private FeatureGovernor FeatureGovernor { get; set; } = new FeatureGovernor();

    /// <summary>
    /// Indicates if the validation is valid
    /// </summary>
    private bool _isValid = true;

    /// <summary>
    /// CollectorOptions model
    /// </summary>
    private CollectorOptions model;

    /// <summary>
    /// Edit context of the options form
    /// </summary>
    EditContext _editContext;

    /// <summary>
    /// Indicates if the initialization has run
    /// </summary>
    private bool _hasInitRun = false;

    /// <summary>
    /// Indicates if analysis is processing
    /// </summary>
    private bool _isAnalysisProcessing = false;

    /// <summary>
    /// Indicates if license issue is processing
    /// </summary>
    private bool _isLicenseProcessing = false;

    /// <summary>
    /// App bookmarks of the current app
    /// </summary>
    private AppBookmarks _appBookmarks;

    /// <summary>
    /// Warning message in description field
    /// </summary>
    private string _descriptionWarning = string.Empty;

    /// <summary>
    /// Warning message in timeout field
    /// </summary>
    private string _timeoutWarning = string.Empty;

    /// <summary>
    /// Js Runtime
    /// </summary>
    [Inject]
    private IJSRuntime _js { get; set; } = null!;

    /// <summary>
    /// Data sanitation service
    /// </summary>
    [Inject]
    private IDataSanitationService DataSanitation { get; set; }

    /// <summary>
    /// License admin service
    /// </summary>
    [Inject]
    private ILicenseAdminService LicenseAdmin { get; set; }

    /// <summary>
    /// Project configuration provider service
    /// </summary>
    [Inject]
    private IIxlalixConfigurationService ProjetConfiguration { get; set; }

    /// <summary>
    /// Navigation manager
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Admin service
    /// </summary>
    [Inject]
    private IAdminService AdminService { get; set; }

    /// <summary>
    /// Analysis service
    /// </summary>
    [Inject]
    private IAnalysisService AnalysisService { get; set; }

    /// <summary>
    /// Application state service
    /// </summary>
    [Inject]
    private IApplicationStateService ApplicationStateService { get; set; }

    /// <summary>
    /// Expand page action
    /// </summary>
    /// <returns>Task</returns>
    private async Task ExpandPage()
    {
        // The flag is raised before awaiting the callback so the card can show its busy state
        // while the analysis starts.
        _isAnalysisProcessing = true;

        await OnClick(App.AppId, model);
        _isAnalysisProcessing = false;
    }

    /// <summary>
    /// Indicates if the app is expanded
    /// </summary>
    /// <returns>bool</returns>
    private bool IsExpanded()
    {
        return App.IsOpen;
    }

    /// <summary>
    /// OnInitialized
    /// </summary>
    /// <returns>Task</returns>
    protected override async Task OnInitializedAsync()
    {
        // Guards against a second run resetting the model, edit context and bookmarks once the
        // card has been set up.
        if(!_hasInitRun)
        {
            model = GetInitOptions();

            _editContext = new EditContext(model);
            // Removing the handler before adding it keeps exactly one subscription, so validation
            // never runs twice per field change.
            _editContext.OnFieldChanged -= IsFormValid;
            _editContext.OnFieldChanged += IsFormValid;

            // The app is marked open only after its bookmarks have loaded, so an open card always
            // has its bookmark list requested.
            await GetBookmarks();

            App.IsOpen = true;
        }

        _hasInitRun = true;
    }

    /// <summary>
    /// Checks if all fields are valid
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">FieldChangedEventArgs</param>
    private void IsFormValid(object sender, FieldChangedEventArgs e)
    {
        // Validate checks the whole model, not just the changed field, so _isValid reflects every
        // field after each change.
        _isValid = _editContext.Validate();
    }

    /// <summary>
    /// Indicates pushing the expand button is allowed
    /// </summary>
    /// <returns>bool</returns>
    private bool IsExpandEnabled()
    {
        // Both conditions must hold: the form has to be valid and the feature governor has to
        // allow analysing this app.
        return _isValid && FeatureGovernor.CanAnalyzeApp(App.AppId);
    }

    /// <summary>
    /// Gets the init options based in project preferences
    /// </summary>
    /// <returns>CollectorOptions</returns>
    private CollectorOptions GetInitOptions()
    {
        var projectPreferences = ProjetConfiguration.GetProjectConfiguration()?.CollectorOptionsProperties;

        if (projectPreferences is not null)
        {
            // A clone is returned so edits made on this card never change the shared project
            // defaults; if Clone yields something other than CollectorOptions, the cast gives
            // null.
            return projectPreferences.Clone() as CollectorOptions;
        }

        // With no project configuration, the card starts from the default collector options.
        return new CollectorOptions();
    }

    /// <summary>
    /// Sanitizes the description field against CSV and XSS injection
    /// </summary>
    /// <param name="args">FocusEventArgs</param>
    private async Task ValidateDescription(FocusEventArgs args)
    {
        if (!string.IsNullOrEmpty(model.Description))
        {
            // CSV cleaning runs first and XSS cleaning then works on its output, so both rules
            // apply to the stored text.
            var sanitized = DataSanitation.XSSSanitizeData(DataSanitation.CSVSanitizeData(model.Description));

            // The warning is set only when cleaning actually changed the text; unchanged input
            // leaves any earlier warning as it is.
            if (sanitized != model.Description)
            {
                model.Description = sanitized;
                _descriptionWarning = Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Warn_DescriptionSanitized;

                // The re-render goes through InvokeAsync because this runs from a focus event
                // after an await.
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    /// <summary>
    /// Handles the input change event for the description field
    /// </summary>
    /// <param name="args">ChangeEventArgs</param>
    private async Task HandleDescriptionInput(ChangeEventArgs args)
    {
        // A null input value is treated as an empty string before it is passed to the script
        // checks.
        var inputValue = args.Value?.ToString() ?? string.Empty;
        // The warning is cleared on every keystroke, so only the checks on the current input
        // decide what is shown.
        _descriptionWarning = string.Empty;

        bool isPossibleCSVInjection = await _js.InvokeAsync<bool>("isPotentiallyDangerousCSV", inputValue);
        if (isPossibleCSVInjection)
        {
            _descriptionWarning = Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Warn_DescriptionPotentialCSV;
        }

        bool isPossibleXSSInjection = await _js.InvokeAsync<bool>("detectXSSPatterns", inputValue);
        if (isPossibleXSSInjection)
        {
            _descriptionWarning = Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Warn_DescriptionPotentiallyXSS;
        }

        StateHasChanged();
    }

    /// <summary>
    /// Gets the app bookmarks for the current app
    /// </summary>
    /// <returns>Task</returns>
    private async Task GetBookmarks()
    {
        // The old list is cleared first so bookmarks of a previous load are not shown while the
        // new ones are fetched.
        _appBookmarks = null;
        _appBookmarks = await AnalysisService.GetAppBookmarks(App.AppId, true);
    }
}
