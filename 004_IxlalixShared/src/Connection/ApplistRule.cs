/*
 * Enum of applist rule kinds, converted to and from JSON by EnumConvertor; member names keep their
 * mixed casing as written.
 */
using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Converters;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Connection;

[JsonConverter(typeof(EnumConvertor<ApplistRule>))]
public enum ApplistRule
{
    app,
    stream,
    owner,
    Engine,
    Resource,
    AllStreams
}
