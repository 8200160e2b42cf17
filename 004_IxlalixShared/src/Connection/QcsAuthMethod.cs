/*
 * Lists the authentication methods for QCS connections; ApiKey, OAuth, OAuth2 and ClientIdSecret
 * are aliases that hold the value of apikey or oauth.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Connection;

[JsonConverter(typeof(Converters.EnumConvertor<QcsAuthMethod>))]
public enum QcsAuthMethod
{
    apikey,
    oauth,
    ApiKey = apikey,
    OAuth = oauth,
    OAuth2 = oauth,
    ClientIdSecret = oauth
}
