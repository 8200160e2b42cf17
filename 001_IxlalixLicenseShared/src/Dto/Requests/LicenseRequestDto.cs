/*
 * Request payload describing a license: its identifiers, subscription, usage limits, customer
 * contact and tier, with the expiration carried as text.
 */
using Ixlalix.License.Shared.Model.License;

namespace Ixlalix.License.Shared.Dto.Requests;

public class LicenseRequestDto
{
    public string LicenseId
    {
        get; set;
    } = string.Empty;

    public string LicenseKey
    {
        get; set;
    } = string.Empty;

    public string SubscriptionSystem
    {
        get; set;
    } = string.Empty;

    public string? SubscriptionId
    {
        get; set;
    }

    /// <summary>
    /// All three limits start at -1 when the sender omits them. On the license model, an AppLimit
    /// above -1 marks a POC license.
    /// </summary>
    public int UserLimit
    {
        get; set;
    } = -1;

    public int MachineLimit
    {
        get; set;
    } = -1;

    public int AppLimit
    {
        get; set;
    } = -1;

    public string? CustomerName
    {
        get; set;
    }

    public string? CustomerEmail
    {
        get; set;
    }

    public LicenseTier LicenseTier
    {
        get; set;
    }

    public string? ExpirationDate
    {
        get; set;
    }

    public bool HasDevJeannieLicense
    {
        get; set;
    }
}
