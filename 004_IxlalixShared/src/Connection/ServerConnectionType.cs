/*
 * Lists seven distinct server connection types and routes their JSON serialization through
 * EnumConvertor. Every later member is an alias that takes the value of one of those seven, so
 * each alias compares equal to its type.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Connection;

[JsonConverter(typeof(Converters.EnumConvertor<ServerConnectionType>))]
public enum ServerConnectionType
{
    CERTIFICATE,
    DESKTOP,
    NTLM,
    QCS,
    WINDOWS,
    QLIKLOGIN,
    HEADER,
    // Names the service and UI use for the types above.
    Anonymous = DESKTOP,
    QlikSenseDesktop = DESKTOP,
    local = DESKTOP,
    /// <summary>
    /// CurrentWindowsUser takes CERTIFICATE's value, while HubWindows maps to WINDOWS and
    /// TrustedWindows maps to NTLM.
    /// </summary>
    CurrentWindowsUser = CERTIFICATE,
    TrustedWindows = NTLM,
    HubWindows = WINDOWS,
    Qcs = QCS,
    qcs = QCS,
    QlikSaaS = QCS,
    HubHeader = QLIKLOGIN,
    HubAnonymousHeader = HEADER,
    StaticHeader = HEADER,
    Proxy = HEADER
}
