// QlikAuthService's cache key for login tickets.
namespace Ixlalix.UI.Service;

internal sealed partial class QlikAuthService
{
    private static string GetTicketKey(string ticket) => $"ticket:{ticket}";
}
