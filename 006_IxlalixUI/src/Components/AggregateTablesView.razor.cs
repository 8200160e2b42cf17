/*
 * Loads aggregate tables for the GroupId parameter through the injected service, remembering the
 * last loaded id so it reloads only when the id changes.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

public partial class AggregateTablesView : ComponentBase
{
    [Parameter]
    public string? GroupId { get; set; }

    [Inject]
    private IAggregateService AggregateService { get; set; } = default!;

    private List<AggregateTableViewModel> _tables = new();
    private string? _fetched;
    private bool _loading = true;

    protected override async Task OnParametersSetAsync()
    {
        // A parameter update with an unchanged id keeps the tables already loaded.
        if (GroupId == _fetched) return;

        _loading = true;
        _tables = await AggregateService.GetTables(GroupId);
        _fetched = GroupId;
        _loading = false;
    }
}
