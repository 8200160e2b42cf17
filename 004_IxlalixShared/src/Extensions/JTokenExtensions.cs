/*
 * Flattens a JToken to text. A string returns itself, and an array or object joins its values with
 * commas and no spaces, so ["a","b"] gives "a,b". Any other token type throws
 * InvalidOperationException.
 */
using Newtonsoft.Json.Linq;

namespace Ixlalix.Shared.Extensions;

public static class JTokenExtensions
{
    public static string StringValue(this JToken token)
    {
        return token.Type switch
        {
            JTokenType.Object or JTokenType.Array => string.Join(',', token.Values<string>()),
            JTokenType.String => token.Value<string>(),
            _ => throw new InvalidOperationException($"Unsupported JToken of type {token.Type}")
        };
    }
}
