/*
 * Sheet status values 0 to 3, with Unknown first, serialized through EnumConvertor.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended;
[JsonConverter(typeof(Converters.EnumConvertor<SheetStatus>))]
public enum SheetStatus
{
    Unknown,
    Base,
    Community,
    Private
}
