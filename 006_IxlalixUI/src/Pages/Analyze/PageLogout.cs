using Microsoft.AspNetCore.Components;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Shared;

namespace Ixlalix.UI.Pages.Analyze
{
    [Layout(typeof(AnalysisLayout))]
    [Route(@"/loggedout")]
    public partial class PageLogout
    {
    }
}
