using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Pages
{
    [Route("/error")]
    public partial class Error
    {
    }
}
