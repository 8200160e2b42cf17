/*
 * Code-behind holding the aggregate summary a parent passes in, which may be null.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Components;

public partial class AggregateSummaryView : ComponentBase
{
    [Parameter]
    public AggregateSummaryViewModel? Summary { get; set; }
}
