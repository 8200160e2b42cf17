/*
 * Flat snapshot of a license for display. It carries the stored fields plus the flags,
 * description, day count and version string that the license model derives.
 */
#nullable enable

using Ixlalix.License.Shared.Model.License;
using System.Text.Json.Serialization;

namespace Ixlalix.License.Shared.Dto.Responses;

public class LicenseDetailsResponseDto
{
    /// <summary>
    /// Starts null even though the type is non-nullable, so it must be assigned before it is read.
    /// </summary>
    public string DisplayName
    {
        get; set;
    } = null!;

    public string Description
    {
        get; set;
    } = null!;

    public LicenseTier LicenseTier
    {
        get; set;
    }

    public string? ExpirationDate
    {
        get; set;
    }

    /// <summary>
    /// UserLimit defaults to 0 here, while AppLimit and DaysSinceValidation default to -1. An unset
    /// limit and an unset day count therefore read differently.
    /// </summary>
    public int UserLimit
    {
        get; set;
    }

    public int AppLimit
    {
        get; set;
    } = -1;

    public bool HasDevJeannieLicense
    {
        get; set;
    }

    public bool Offline
    {
        get; set;
    }

    public bool IsExpired
    {
        get; set;
    }

    public bool IsLicensed
    {
        get; set;
    }

    public bool IsPOCLicense
    {
        get; set;
    }

    public int DaysSinceValidation
    {
        get; set;
    } = -1;

    public LicenseStatus Status
    {
        get; set;
    }

    public string Email
    {
        get; set;
    } = string.Empty;

    public string LicenseVersion
    {
        get; set;
    } = string.Empty;
}
