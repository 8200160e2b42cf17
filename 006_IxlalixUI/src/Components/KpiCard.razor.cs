/*
 * Receives a card's title, subtitle, KPI rows and optional footer fragment from its parent; all
 * but the footer default to empty.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Components;

public partial class KpiCard : ComponentBase
{
    [Parameter]
    public string Title { get; set; } = string.Empty;

    [Parameter]
    public string Subtitle { get; set; } = string.Empty;

    [Parameter]
    public KpiDataViewModel[] Data { get; set; } = [];

    [Parameter]
    public RenderFragment? Footer { get; set; }
}
