/*
 * Holds the core license fields, serialized by Newtonsoft.Json with snake_case names. Key is fixed
 * after initialization, while every other field stays settable.
 */
#nullable enable

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Ixlalix.License.Shared.Model.License;

[JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
public class IxlalixLicenseBase
{
    /// <summary>
    /// Being static, it is not written by Json.NET along with the instance fields.
    /// </summary>
    public static string LicenseVersion { get => "v1"; }
    public required string Key
    {
        get; init;
    }

    public required string FingerPrint
    {
        get; set;
    }

    public LicenseTier LicenseTier
    {
        get; set;
    }

    public LicenseStatus Status
    {
        get; set;
    }

    public string StatusModifier
    {
        get; set;
    }

    public DateTime Expiration
    {
        get; set;
    }

    public int UserLimit
    {
        get; set;
    } = -1;

    public int AppLimit
    {
        get; set;
    } = -1;

    /// <summary>
    /// Any AppLimit from 0 upward marks a POC license; the default -1 does not.
    /// </summary>
    public bool IsPOCLicense
    {
        get => AppLimit > -1;
    }

    public string Email
    {
        get; set;
    }

    public string DisplayName
    {
        get; set;
    }

    public bool Offline
    {
        get; set;
    }

    public bool HasDevJeannieLicense
    {
        get; set;
    }

    public override string ToString()
    {
        // Shows at most the first six characters of Key, so a key shorter than six prints whole.
        return $"LicenseTier: {LicenseTier}, Status: {Status}, Expiration: {Expiration}, DisplayName: {DisplayName}, Offline: {Offline}, UserLimit: {UserLimit}, AppLimit: {AppLimit}, HasDevJeannieLicense: {HasDevJeannieLicense} KeyFirst6: {Key?[..Math.Min( 6, Key.Length )]}";
    }
}
