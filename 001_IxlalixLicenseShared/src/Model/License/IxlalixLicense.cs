/*
 * Extends the base license fields with the last validation time and derived flags. FromString
 * rebuilds a license from its quoted text form. It then compares the stored fingerprint with one
 * computed for the current machine, choosing the kind by fingerprint prefix, Offline flag and
 * tier. A mismatch replaces the parsed status with INVALID, so IsLicensed can only be true when
 * the fingerprints match.
 */
#nullable enable

using Ixlalix.License.Shared.Helpers;
using System.Globalization;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Ixlalix.License.Shared.Model.License;

public class IxlalixLicense : IxlalixLicenseBase
{
    /// <summary>First part of an offline activation code: "&lt;prefix&gt;/&lt;payload&gt;.&lt;signature&gt;".</summary>
    public const string OfflineActivationCodePrefix = "OFFLINE";

    public DateTime LastValidation
    {
        get;
        set;
    }

    public bool IsLicensed
    {
        get
        {
            return Status == LicenseStatus.VALID;
        }
    }

    public bool IsExpired
    {
        get
        {
            // An Expiration of DateTime.MinValue means no expiry date; any other value is compared
            // with UtcNow.
            return Status == LicenseStatus.EXPIRED || ( Expiration > DateTime.MinValue && Expiration < DateTime.UtcNow );
        }
    }

    /// <summary>
    /// Counts whole days, truncated: a validation 45 days and 23 hours ago gives 45. A license
    /// never validated (MinValue) gives 0.
    /// </summary>
    public int DaysSinceValidation => LastValidation == DateTime.MinValue ? 0 : DateTime.UtcNow.Subtract( LastValidation ).Days;

    public string Description
    {
        get
        {
            // All tiers sharing value 0 land here. Any other tier reads as "<tier> Offline
            // licensed to <name> (<email>)".
            if ( LicenseTier == LicenseTier.NONE )
            {
                return "Unlicensed";
            }
            return $"{LicenseTier}{( Offline ? " Offline" : "" )} licensed to {DisplayName} ({Email})";
        }
    }

    public List<string> AnalyzedApps
    {
        get; set;
    } = [];

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public IxlalixLicense()
    {
        Key = string.Empty;
        FingerPrint = string.Empty;
    }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public IxlalixLicense(
        string key,
        string fingerPrint
    )
    {
        Key = key;
        FingerPrint = fingerPrint;
    }

    public static IxlalixLicense FromString( string str )
    {
        // Splits on the two-character sequence quote-comma. Each piece after the first starts with
        // a quote, which Prop strips before unescaping, so for x","K","F",… the key is K and the
        // fingerprint is F. Piece 0 is ignored, and a missing index reads as empty.
        var props = str.Split( "\",", StringSplitOptions.None );
        string Prop( int idx )
        {
            if ( props.Length <= idx )
            {
                return "";
            }
            var k = props[idx];
            var l = k?[1..] ?? "";
            return Regex.Unescape( l );
        }

        var doc = new IxlalixLicense( Prop( 1 ), Prop( 2 ) );

        // A field that fails to parse keeps its default. UserLimit, AppLimit and
        // HasDevJeannieLicense are not read from the text and stay -1, -1 and false.
        if ( Enum.TryParse( Prop( 3 ), out LicenseTier e ) )
        {
            doc.LicenseTier = e;
        }

        if ( Enum.TryParse( Prop( 4 ), out LicenseStatus e1 ) )
        {
            doc.Status = e1;
        }

        doc.StatusModifier = Prop( 5 );

        if ( DateTime.TryParse( Prop( 6 ), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d ) )
        {
            doc.LastValidation = d;
        }

        doc.Email = Prop( 7 );
        if ( DateTime.TryParse( Prop( 8 ), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d1 ) )
        {
            doc.Expiration = d1;
        }

        doc.DisplayName = Prop( 9 );
        if ( bool.TryParse( Prop( 10 ), out var c ) )
        {
            doc.Offline = c;
        }

        // A tier that is neither offline, DESKTOP nor ENTERPRISE, such as Trial, leaves this
        // empty, so any non-empty stored fingerprint fails the check below.
        var computedFingerPrint = "";
        if ( doc.FingerPrint.StartsWith( MachineIdentity.MachineIdPrefix ) )
        {
            var machineIdentity = new MachineIdentity();
            computedFingerPrint = machineIdentity.MachineId;
        }
        else
        {
            if ( doc.Offline || doc.LicenseTier == LicenseTier.DESKTOP )
            {
                var machineIdentity = new MachineIdentity();
                computedFingerPrint = machineIdentity.FingerPrint;
            }
            else if ( doc.LicenseTier == LicenseTier.ENTERPRISE )
            {
                var machineIdentity = new MachineIdentity();
                computedFingerPrint = machineIdentity.EnterpriseFingerPrint;
            }
        }

        if ( doc.FingerPrint != computedFingerPrint )
        {
            doc.Status = LicenseStatus.INVALID;
        }

        return doc;
    }

    /// <summary>
    /// True only for a VALID license whose last validation is more than the given number of whole
    /// days old; with 45, day 46 is the first stale one.
    /// </summary>
    public bool IsStale( int days = 45 )
    {
        return Status == LicenseStatus.VALID && DaysSinceValidation > days;
    }
}
