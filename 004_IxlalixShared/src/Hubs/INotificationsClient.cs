/*
 * Callbacks a notifications client receives: plain messages, error text, and per-collector
 * progress with a decimal value, a CollectorStatus and optional error text.
 */
using System.Threading.Tasks;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Hubs;

public interface INotificationsClient
{
    Task ReceiveMessage(string message);
    Task ReceiveError(string errorMessage);
    Task ReceiveProgress(string collectorId, decimal progress, CollectorStatus status, string? errorMessage);
}
