/*
 * Claim type and role values that UserClaimsTransformation adds to principals and the
 * authorization handlers check.
 */
namespace Ixlalix.UI.Authorization
{
    public class AuthorizationConstants
    {
        public const string IXLALIX_BASE_USER_CLAIM = "ixlalix-base";
        public const string IXLALIX_ROLE_USER = "ixlalix-user";
        public const string IXLALIX_ROLE_ADMINISTRATOR = "ixlalix-administrator";
        public const string IXLALIX_ROLE_PROJECT_MANAGER = "ixlalix-projectmanager";
    }
}
