/*
 * Claim type names; nameof makes each constant's value equal its own name.
 */
namespace Ixlalix.Shared.Protection;

public static class ApiClaim
{
    public const string QlikUserId = nameof(QlikUserId);
    public const string QlikUserIdId = nameof(QlikUserIdId);
    public const string ApiKeyId = nameof(ApiKeyId);
}
