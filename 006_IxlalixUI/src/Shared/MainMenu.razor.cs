/*
 * Backs the main menu component. On initialization it reads the dark-mode preference from the
 * profile service, marks data as loaded and re-renders, then subscribes to configuration changes
 * so the menu re-renders when they occur; Dispose removes that subscription. Menu selections are
 * dispatched by item id, either to a browser tab opened through JS interop or to one of three
 * dialogs. A helper maps the current user's roles to a route.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Components.Dialogs;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Resources;
using Microsoft.JSInterop;
using Ixlalix.Shared.Service;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using System.Runtime.CompilerServices;

namespace Ixlalix.UI.Shared;

public partial class MainMenu : ComponentBase, IDisposable
{
    private bool HasLoadedData { get; set; } = false;

    /// <summary>
    /// The dialog references are expected to be bound by the component markup, so they are null
    /// until the first render and the menu handler dereferences them with the null-forgiving
    /// operator.
    /// </summary>
    private AboutDialog? _aboutDialog;
    private HelpFlagListDialog? _helpFlagListDialog;
    private CheckUpdatesDialog? _checkUpdatesDialog;

    private static Dictionary<string, object> ManualBoxHtmlAttributes { get; } = new()
    {
        { "rel", Hyperlink.Extensions.ExternalLinkRelAttributeValue }
    };

    private static Dictionary<string, object> ManualBoxParameters { get; } = new()
    {
    };

    private bool _darkMode = false;

    [Inject] private IUIUserService UIUserService { get; set; } = null!;

    [Inject] private IIxlalixConfigurationService Configuration { get; set; } = null!;

    [Inject] private IProfileService ProfileService { get; set; } = null!;

    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Inject] private IApplicationStateService ApplicationStateService { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        // The preference is loaded before subscribing, so a configuration change cannot trigger a
        // re-render while initialization is still running.
        await LoadDataAsync();

        Configuration.ConfigurationChanged += OnConfigurationChanged;
    }

    private async Task LoadDataAsync()
    {
        _darkMode = await SetDarkModeAsync();
        HasLoadedData = true;
        StateHasChanged();
    }

    private async Task<string?> SetUserRoleAnd()
    {
        var name = ApplicationStateService?.ApplicationState?.User?.Name;

        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // An empty or null user name returns null above without querying the user service.
        var result = await UIUserService.GetUserBase(name);

        if (result is null)
        {
            return null;
        }

        // Administrator is checked first, so a user who is both administrator and project manager
        // is sent to the administration route.
        if (result.IsAdministrator)
        {
            return Routes.ADMINISTRATION;
        }

        if (result.IsProjectManager)
        {
            return Routes.CONFIGURATION;
        }

        return null;
    }

    private async Task<bool> SetDarkModeAsync()
    {
        Preferences preferences = await ProfileService.GetPreferences();
        return preferences.DarkMode;
    }

    public async void OnConfigurationChanged(object? sender, EventArgs args)
    {
        // InvokeAsync moves the re-render onto the renderer's context, because the event may be
        // raised from another thread.
        await InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        // Unsubscribing stops the configuration service from holding this component and
        // re-rendering it after disposal.
        Configuration.ConfigurationChanged -= OnConfigurationChanged;
    }

    private async void OnMenuItemSelected(MenuEventArgs<MenuItem> args)
    {
        switch (args.Item.Id)
        {
            case MenuMessages.MANUAL:
                // A null help site becomes an empty string, so the JS call still receives a
                // string.
                OpenInNewTab(ProductInfo.HelpSite ?? string.Empty);
                break;
            case MenuMessages.GITHUB:
                OpenInNewTab("https://github.com/qlik-oss/qlik_sense_copilot");
                break;
            case MenuMessages.DISCUSS:
                OpenInNewTab("https://community.qlik.com/t5/Qlik-Sense-Copilot/ct-p/qlik-sense-copilot");
                break;
            case MenuMessages.ABOUT:
                await _aboutDialog!.Open();
                break;
            case MenuMessages.FLAGS:
                await _helpFlagListDialog!.Open();
                break;
            case MenuMessages.CHECK_FOR_UPDATES:
                await _checkUpdatesDialog!.Open();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Calls window.open with the "_blank" target to open a new tab; the returned task is not
    /// awaited, so this method returns at once.
    /// </summary>
    public void OpenInNewTab(string url) => JS.InvokeVoidAsync("open", url, "_blank");
}
