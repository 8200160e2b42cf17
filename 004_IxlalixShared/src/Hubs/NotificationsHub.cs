/*
 * SignalR hub that passes a text message from any caller to every connected client through the
 * typed INotificationsClient interface. The connect and disconnect overrides only call the base
 * class.
 */
using Microsoft.AspNetCore.SignalR;
using System;
using System.Threading.Tasks;

namespace Ixlalix.Shared.Hubs
{
    public class NotificationsHub : Hub<INotificationsClient>
    {
        public override Task OnConnectedAsync()
        {
            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            return base.OnDisconnectedAsync(exception);
        }

        public async Task SendMessage(string message)
        {
            await Clients.All.ReceiveMessage(message);
        }
    }
}
