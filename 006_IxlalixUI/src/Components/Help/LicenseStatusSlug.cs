/*
 * Shows a short license status line. For the Standard and Pro tiers it shows the license name,
 * followed by an expiry notice or, when unlicensed, trial text. The license is read once from the
 * injected ILicenseAdminService, and nothing is rendered while it is null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components.Help;

public class LicenseStatusSlug : ComponentBase
{
    private global::Ixlalix.License.Shared.Model.License.IxlalixLicense _license;

    [Inject]
    private ILicenseAdminService LicenseAdminService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (_license != null)
        {
            // The Basic tier renders only whitespace. Standard and Pro produce identical text and
            // differ only in sequence numbers.
            if (_license.LicenseTier == global::Ixlalix.License.Shared.Model.License.LicenseTier.Basic)
            {
                __builder.AddMarkupContent(0, "\r\n    ");
            }
            else if (_license.LicenseTier == global::Ixlalix.License.Shared.Model.License.LicenseTier.Standard)
            {
                __builder.OpenElement(1, "span");
                __builder.AddContent(2, "Current license: " + _license.DisplayName);
                __builder.CloseElement();
            }
            else if (_license.LicenseTier == global::Ixlalix.License.Shared.Model.License.LicenseTier.Pro)
            {
                __builder.OpenElement(3, "span");
                __builder.AddContent(4, "Current license: " + _license.DisplayName);
                __builder.CloseElement();
            }
            // The expiry check comes before the trial check, so an expired license shows only the
            // expiry message. For example, an expired Pro license shows its name and then "Licence
            // has expired".
            if (_license.LicenseTier != global::Ixlalix.License.Shared.Model.License.LicenseTier.Basic)
            {
                if (_license.IsExpired)
                {
                    __builder.AddMarkupContent(5, "<span>Licence has expired</span>");
                }
                else if (!_license.IsLicensed)
                {
                    __builder.AddMarkupContent(6, "\r\n            ");
                    __builder.OpenElement(7, "span");
                    __builder.AddAttribute(8, "class", "time-left");
                    // Uses StatusModifier when it has text, and otherwise the fixed Trial Version
                    // label.
                    __builder.AddContent(9, string.IsNullOrEmpty(_license.StatusModifier) ? "Trial Version" : _license.StatusModifier);
                    __builder.CloseElement();
                }
            }
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // Nothing is awaited, so the task completes synchronously and Blazor's first render
        // already sees the loaded license.
        _license = LicenseAdminService.GetLicense(false);
    }
}
