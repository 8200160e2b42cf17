// AdminService's cache keys for login nonces and per-connection Qlik users.
namespace Ixlalix.UI.Service;

internal sealed partial class AdminService
{
    private static string nonceKey(string nonce) => $"nonce:{nonce}";

    private static string connectionUserKey(string cookie, string connectionId) => $"connectionuser:{cookie}:{connectionId}";
}
