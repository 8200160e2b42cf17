/*
 * Offers the server connections that are usable for analysis and reports the chosen one to the
 * parent through OnConnectionSelected. Refresh loads the user's connections from the admin
 * service, keeps only those with UseForAnalysis set, and records the id of the current connection
 * from the analysis service. The selection handlers look up the connection, invoke the callback
 * and then store its id. ClearCurrentConnection empties the dropdown and sends null to the parent.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Ixlalix.Shared.Connection;
using Ixlalix.UI.Service;
using Microsoft.Extensions.Logging;

namespace Ixlalix.UI.Components;

public partial class ConnectionList : ComponentBase
{
    [Parameter]
    public EventCallback<ServerConnectionConfiguration?> OnConnectionSelected { get; set; }

    [Parameter]
    public string Style { get; set; } = "width:200px";

    [Inject]
    private ILogger<ConnectionList> _logger { get; set; }

    [Inject]
    private IApplicationStateService State { get; set; }

    [Inject]
    private IAnalysisService AnalysisService { get; set; }
    [Inject]
    private IAdminService AdminService { get; set; }

    /// <summary>
    /// Holds the id of the selected connection. Refresh overwrites it with the current connection's
    /// id, or null when there is none.
    /// </summary>
    private string? ConnectionId { get; set; } = string.Empty;

    private bool Initialized { get; set; }

    private List<ServerConnectionConfiguration> ConnectionsList { get; set; } = new();

    private SfDropDownList<string, ServerConnectionConfiguration>? SfDropdown { get; set; }
    protected override async Task OnInitializedAsync()
    {
        await Refresh();

        if (Initialized)
        {
            // The lookup searches only the filtered list, so a current connection without
            // UseForAnalysis is never reported.
            var connection = ConnectionsList.Find(x => x.Id == ConnectionId);
            if (connection != null)
            {

                await OnConnectionSelected.InvokeAsync(connection);
            }
        }

        Initialized = true;
    }
    public async Task Refresh()
    {
        ConnectionsList = await AdminService.GetServerConnectionList(State.ApplicationState?.User);
        ConnectionsList = ConnectionsList.Where(x=>x.UseForAnalysis).ToList();
        var current = await AnalysisService.GetCurrentConnectionConfiguration();
        ConnectionId = current?.Id;
    }
    private async void ItemchangesHandler(ChangeEventArgs<string, ServerConnectionConfiguration> args)
    {
        if (args.ItemData != null)
        {
            await OnConnectionSelected.InvokeAsync(args.ItemData);
            // The id is stored only after the parent's callback has completed.
            ConnectionId = args.ItemData.Id;
        }
    }
    private async void ConnectionSelected(string? connectionId)
    {
        if (connectionId != null)
        {
            // An id that is not in the list logs an error and does not invoke the callback.
            var connection = ConnectionsList.Find(x => x.Id == connectionId);
            if (connection != null)
            {
                await OnConnectionSelected.InvokeAsync(connection);
                ConnectionId = connectionId;
                _logger.LogInformation("Connection to {@Id} established", connectionId);
            }
            else
            {
                _logger.LogError("Connection to {@Id} failed", connectionId);
            }
        }
    }

    private async Task ClearCurrentConnection()
    {
        // The dropdown is cleared before the parent is notified with null.
        await SfDropdown.ClearAsync();
        await OnConnectionSelected.InvokeAsync(null);
    }

}
