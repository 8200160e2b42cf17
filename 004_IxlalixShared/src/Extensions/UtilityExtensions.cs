/*
 * Copies an object by round-tripping it through Json.NET with default settings, so only serialized
 * members survive.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Extensions;

public static class UtilityExtensions
{
    public static T? DeepCopy<T>(this T self) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(self));
}
