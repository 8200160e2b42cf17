/*
 * Answers /swagger and /swagger/index.html. On initialization it builds url from the configured
 * API base address followed by the Swagger index path.
 */
using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Pages;

[Route("/swagger")]
[Route("/swagger/index.html")]
public partial class PageApiRedirect
{
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    private string url;

    protected override void OnInitialized()
    {
        url = Ixlalix.Shared.Persistence.ConfigurationRepository.GetConfiguration().ApiBaseAddress + "/swagger/index.html";
    }
}
