/*
 * Builds licence text in the quoted comma-separated form and checks what IxlalixLicense.FromString
 * reads from it when the fingerprint belongs to another machine.
 */
using Ixlalix.License.Shared.Model.License;

namespace Ixlalix.Tests.License;

public class IxlalixLicenseTests
{
    // The licence's text form: quoted fields joined by commas (version, key, fingerprint, tier, status,
    // modifier, last validation, email, expiration, display name, offline).
    private static string Text(string fingerPrint, string tier, DateTime expiration) =>
        string.Join(",", new[] { "v1", "KEY-123", fingerPrint, tier, "VALID", "", "2026-01-02", "a@b.test",
            expiration.ToString("yyyy-MM-dd"), "Tester", "false", "" }.Select(f => $"\"{f}\""));

    [Fact]
    public void FromString_OtherMachinesEnterpriseLicence_IsReadButInvalid()
    {
        // Tier and email are still read, but the fingerprint makes the status INVALID and the
        // licence unlicensed; expiry a year ahead keeps IsExpired false.
        var license = IxlalixLicense.FromString(Text("other-host.example", "ENTERPRISE", DateTime.UtcNow.AddYears(1)));

        Assert.Equal(LicenseTier.ENTERPRISE, license.LicenseTier);
        Assert.Equal("a@b.test", license.Email);
        Assert.Equal(LicenseStatus.INVALID, license.Status);
        Assert.False(license.IsLicensed);
        Assert.False(license.IsExpired);
    }

    [Fact]
    public void FromString_OtherMachinesExpiredLicence_IsInvalidAndExpired()
    {
        // A "v1:" prefix on the fingerprint does not make it match; expiry two days back sets
        // IsExpired independently of the status.
        var license = IxlalixLicense.FromString(Text("v1:other-host.example", "DESKTOP", DateTime.UtcNow.AddDays(-2)));

        Assert.Equal(LicenseStatus.INVALID, license.Status);
        Assert.False(license.IsLicensed);
        Assert.True(license.IsExpired);
    }
}
