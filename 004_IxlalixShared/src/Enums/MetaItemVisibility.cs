/*
 * Meta item visibility with fixed values 0 to 4, plus All at 7, serialized through EnumConvertor.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Enums;

[JsonConverter(typeof(Converters.EnumConvertor<MetaItemVisibility>))]
public enum MetaItemVisibility
{
    Unknown = 0,
    App = 1,
    Base = 2,
    Community = 3,
    Private = 4,
    All = 7
}
