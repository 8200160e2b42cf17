/*
 * Holds the constant name of the user cookie.
 */
namespace Ixlalix.Shared.Model.User;

public class CookieNames
{
    public const string IxlalixUserUserCookieName = "ixlalix-user";
}
