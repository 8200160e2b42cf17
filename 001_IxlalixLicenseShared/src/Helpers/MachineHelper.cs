/*
 * Identifies the machine: a WMI lookup fetches the account-domain SID, and an HMAC-SHA256 digest
 * turns that SID into a stable hex identifier.
 */
using System.Management;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace Ixlalix.License.Shared.Helpers;

public static class MachineHelper
{
    public static string GetComputerSid()
    {
        try
        {
            // Takes the first local account's SID and keeps only its domain part. Any failure,
            // including no accounts or no WMI, returns an empty string.
            var list = from ManagementObject mo in new ManagementObjectSearcher( new ObjectQuery( "SELECT SID FROM Win32_UserAccount WHERE LocalAccount = 'True'" ) ).Get()
                       select mo;
            var x = list.First().Properties["SID"].Value.ToString() ?? "";
            return new SecurityIdentifier( x ).AccountDomainSid?.Value ?? "";
        }
        catch
        {
            return "";
        }
    }

    public static string GetHash( string message, string secret = "qsdahash" )
    {
        using var hmac = new HMACSHA256( Encoding.UTF8.GetBytes( secret ) );
        // The result is 64 uppercase hex characters, since SHA-256 gives 32 bytes.
        return Convert.ToHexString( hmac.ComputeHash( Encoding.UTF8.GetBytes( message ) ) );
    }
}
