/*
 * Lists the license tiers, with alias names sharing values; the converter parses any of them.
 */
using Ixlalix.License.Shared.Converters;
using System.Text.Json.Serialization;

namespace Ixlalix.License.Shared.Model.License;

[JsonConverter( typeof( EnumConvertor<LicenseTier> ) )]
public enum LicenseTier
{
    NONE,
    DESKTOP,
    ENTERPRISE,
    Community = NONE,
    Standard = DESKTOP,
    Enterprise = ENTERPRISE,
    /// <summary>
    /// Trial follows Enterprise and takes the next value, 3, the only value with a single name.
    /// </summary>
    Trial,
    // Names the UI (006) uses for the tiers above.
    Unlicensed = NONE,
    Basic = NONE,
    Paid = DESKTOP,
    Pro = ENTERPRISE
}
