/*
 * Applies the light or dark theme through the themeSwitcher.setTheme JavaScript function each time
 * parameters are set after initialization. When the toggle changes, it reapplies the theme and
 * writes the checked state into the user's saved preferences.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.Product;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Components;

public partial class DarkModeToggle : ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    private IProfileService ProfileService { get; set; } = default!;

    [Parameter]
    public bool Dark { get; set; } = false;

    /// <summary>
    /// Set in OnInitializedAsync, which runs before the first OnParametersSetAsync, so every
    /// parameter update reaches SetTheme.
    /// </summary>
    private bool render;

    protected override Task OnInitializedAsync()
    {
        render = true;

        return Task.CompletedTask;
    }

    protected override async Task OnParametersSetAsync()
    {
        if (render)
            await SetTheme();
    }

    private async Task DarkModeChange(ChangeEventArgs<bool> args)
    {
        await SetTheme();

        // Preferences are read, changed and saved back whole, so only DarkMode is altered.
        var userPreference = await ProfileService.GetPreferences();
        userPreference.DarkMode = args.Checked;
        await ProfileService.SavePreferences(userPreference);
    }

    private async Task SetTheme()
    {
        // Dark true sends "dark", false sends "light", along with the raw flag and the product
        // version.
        await JSRuntime.InvokeVoidAsync("themeSwitcher.setTheme", Dark == true ? "dark" : "light", Dark, ProductInfo.Version);
    }
}
