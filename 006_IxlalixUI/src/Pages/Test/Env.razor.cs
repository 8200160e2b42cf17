using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Pages.Test;

[Route("/env")]
public partial class TestEnv
{
}
