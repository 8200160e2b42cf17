using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Connection;

/// <summary>
/// Uses the custom EnumConvertor, so member names are the persisted connection type values.
/// </summary>
[JsonConverter(typeof(Converters.EnumConvertor<ServerConnectionType>))]
public enum ServerConnectionType
{
    CERTIFICATE,
    DESKTOP,
    NTLM,
    QCS,
    WINDOWS,
    QLIKLOGIN,
    HEADER
}
