/*
 * Lists the license states, read and written through the custom converter. Each alias shares a
 * value with a primary state, so parsing an alias yields that state.
 */
using Ixlalix.License.Shared.Converters;
using System.Text.Json.Serialization;

namespace Ixlalix.License.Shared.Model.License;

[JsonConverter( typeof( EnumConvertor<LicenseStatus> ) )]
public enum LicenseStatus
{
    NOT_VALIDATED,
    VALID,
    INVALID,
    NOT_FOUND,
    EXPIRED,
    SUSPENDED,
    ERROR,
    MACHINE_LIMIT_EXCEEDED,
    USAGE_COUNT_EXCEEDED,
    STALE,
    InvalidFingerPrint,
    Blocked,
    Revoked,
    // Names the UI (006) uses for the states above.
    None = NOT_VALIDATED,
    Valid = VALID,
    Active = VALID,
    Invalid = INVALID,
    NotFound = NOT_FOUND,
    Expired = EXPIRED,
    Suspended = SUSPENDED,
    CantConnect = ERROR,
    MachineLimitExceeded = MACHINE_LIMIT_EXCEEDED,
    /// <summary>
    /// Maps to STALE, not EXPIRED, so IsExpired does not treat it as expired.
    /// </summary>
    LicenseExpired = STALE
}
