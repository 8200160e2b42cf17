using Microsoft.AspNetCore.Components;
using Ixlalix.UI.Resources.Pages.Analyze;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// Displays a loading message
    /// </summary>
    public partial class LoadingMessage : ComponentBase
    {
    }
}
