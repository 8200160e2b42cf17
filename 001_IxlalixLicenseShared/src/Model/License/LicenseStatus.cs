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
    InvalidFingerPrint
}
