/*
 * Takes a lineage collection from its parent and, during initialization, marks itself ready and
 * flags an error when the collection carries error text.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Components;

public partial class LineageDetailCard : ComponentBase
{
    [Parameter]
    public string? CollectorId { get; set; }

    [Parameter]
    public LineageCollectionViewModel? LineageCollection { get; set; }

    protected bool IsInitialized;
    protected bool HasError;

    protected override async Task OnInitializedAsync()
    {
        IsInitialized = true;
        // A null collection, or a null, empty or whitespace-only error, leaves HasError false.
        HasError = !string.IsNullOrWhiteSpace(LineageCollection?.Error);
        await Task.CompletedTask;
    }
}
