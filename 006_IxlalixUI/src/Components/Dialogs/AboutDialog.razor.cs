/*
 * Wraps an SfDialog with open and close methods. It also copies support text to the clipboard
 * through the copyToClipboard JavaScript function, using the admin support info with the license
 * description appended.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Ixlalix.Shared.Product;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Dialogs;

public partial class AboutDialog
{
    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    [Inject]
    private ILicenseAdminService licenseAdminService { get; set; }

    [Inject]
    private IAdminService adminService { get; set; }

    private SfDialog dialog;

    public async Task Open() => await dialog.ShowAsync(false);

    public async Task Close() => await dialog.HideAsync();

    public async Task CopySupportInfo()
    {
        var supportInfo = await adminService.GetSupportInfo();
        // The newline puts the license on its own line.
        supportInfo += "\nLicense: " + licenseAdminService.GetLicense(false).Description;

        await jsRuntime.InvokeVoidAsync("copyToClipboard", supportInfo);
    }
}
