/*
 * Static helpers for Windows identity data. They turn a signed-in user's group-SID claims into
 * account names, collect the user's role claim values, find the local machine's SID through WMI,
 * and compute an HMAC-SHA256 hash. The methods do not depend on each other and keep no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;

namespace Ixlalix.Shared.Helpers;

public static class AuthorizationHelper
{
    public static IEnumerable<string> GetUserADGroups(ClaimsPrincipal user)
    {
        List<string> names = [];
        // An anonymous or null user gives an empty list instead of an exception.
        if (user == null || !user.Identity.IsAuthenticated)
        {
            return names;
        }
        else
        {
            // Group SID claims carry raw SIDs in the S-1-5-… form. Translate to NTAccount turns
            // each one into a DOMAIN\Group style name.
            IEnumerable<string> sids = user.Claims.Where(q => q.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/groupsid").Select(q => q.Value);
            // A group whose SID can't be translated is skipped; the later groups are still
            // resolved.
            foreach (string sid in sids)
            {
                try
                {
                    names.Add(new SecurityIdentifier(sid).Translate(typeof(NTAccount)).ToString());
                }
                catch (System.Exception)
                {
                }
            }
            return names;
        }
    }

    public static IEnumerable<string> GetRoles(ClaimsPrincipal user)
    {
        if (user == null || !user.Identity.IsAuthenticated)
        {
            return [];
        }

        // The query is lazy, so the claims are filtered only when the caller enumerates the
        // result.
        return user.Claims.Where(q => q.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role").Select(q => q.Value);
    }

    public static string GetComputerSid()
    {
        try
        {
            System.Management.ManagementObjectSearcher usersSearch = new("SELECT SID FROM Win32_UserAccount WHERE LocalAccount = 'True'");
            // Any local account will do, because AccountDomainSid drops the account's final
            // relative ID and leaves the machine's own SID. No accounts, a WMI failure or a bad
            // SID all end in the catch and return an empty string.
            System.Management.ManagementObject userAccount = usersSearch.Get().Cast<System.Management.ManagementObject>().First();
            string sid = (string)userAccount.Properties["SID"].Value;
            SecurityIdentifier id = new(sid);
            return id.AccountDomainSid.Value;
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Returns the HMAC-SHA256 of the UTF-8 message as 64 uppercase hex characters. The same
    /// message and secret always give the same hash; the caller supplies the secret.
    /// </summary>
    public static string GetHash(string message, string secret)
    {
        using System.Security.Cryptography.HMACSHA256 hmac = new(Encoding.UTF8.GetBytes(secret));
        return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
    }
}
