/*
 * Code-behind that shows an error message and offers a way back to the home page.
 */
using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Components;

public partial class AnalysisErrorBlock : ComponentBase
{
    [Parameter]
    public string? ErrorMessage { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;

    private void NavigateHome()
    {
        // Passing true for forceLoad makes the browser fully reload the root page instead of
        // routing inside the app.
        NavigationManager.NavigateTo("/", true);
    }
}
