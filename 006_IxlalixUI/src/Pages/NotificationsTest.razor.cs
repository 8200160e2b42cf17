/*
 * Opens its own SignalR client connection to a notifications hub and shows what arrives. Handlers
 * for text messages add them to Messages, and progress updates are stored per collector in
 * Collectors; each then schedules a re-render. A click can send through the client connection and
 * also broadcast through the injected server hub context.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Ixlalix.Shared.Hubs;

namespace Ixlalix.UI.Pages;

[Route("/NotificationsTest")]
public partial class NotificationsTest : IDisposable
{
    [Inject]
    private IHubContext<NotificationsHub, INotificationsClient> Context { get; set; }
    private HubConnection? _hubConnection;

    private List<string>? Messages;
    /// <summary>
    /// Holds the latest progress for each collector id, stored as a percentage.
    /// </summary>
    private Dictionary<int, decimal>? Collectors;
    protected override async Task OnInitializedAsync()
    {
        // Both collections are created before the try so the catch block and the handlers can add
        // to them.
        Messages = new List<string>();
        Collectors = new Dictionary<int, decimal>();


        try
        {

            _hubConnection = new HubConnectionBuilder()
                .WithUrl("http://localhost:5005/notificationsHub")
                .Build();

            _hubConnection.On<string>("ReceiveMessage", (message) =>
            {
                Update(message);
            });

            _hubConnection.On<string>("ReceiveErrorMessage", (errorMessage) =>
            {
                UpdateError(errorMessage);
            });

            _hubConnection.On<int, decimal, string>("UpdateSaveProgress", (collectorId, progress, message) =>
            {
                Update(collectorId, progress, message);
            });

            // The handlers are registered before the connection starts, so messages that arrive
            // right after it starts are handled.
            await _hubConnection.StartAsync();

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Messages.Add(ex.Message);
        }

    }

    private async void UpdateError(string errorMessage)
    {
        Messages.Add(errorMessage);
        // Hub callbacks run outside the component's renderer context, so the re-render goes
        // through InvokeAsync.
        await InvokeAsync(() => StateHasChanged());
    }

    private async void Update(string message)
    {
        Messages.Add(message);
        await InvokeAsync(() => StateHasChanged());
    }


    private async void Update(int collectorId, decimal progress, string msg)
    {
        if (Collectors.ContainsKey(collectorId))
        {
            // Progress arrives as a fraction, so 0.25 is stored as 25, replacing any earlier value
            // for that id.
            Collectors[collectorId] = progress * 100;
        }
        else
        {
            Collectors.Add(collectorId, progress * 100);
        }

        await InvokeAsync(() => StateHasChanged());

    }

    private async void HandleClick()
    {

        if (_hubConnection?.State == HubConnectionState.Connected)
            await _hubConnection.SendAsync("Show", "Message from server");
        // This broadcast goes through the server-side hub context, so it runs whether or not the
        // client connection is up.
        await Context.Clients.All.ReceiveMessage($"Messassge from server {DateTime.Now}");
    }

    public bool IsConnected =>
        _hubConnection.State == HubConnectionState.Connected;

    public void Dispose()
    {
        // Dispose is synchronous, so DisposeAsync is started but not awaited.
        _ = _hubConnection?.DisposeAsync();
    }
}
