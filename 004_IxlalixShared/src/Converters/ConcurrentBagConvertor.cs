using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Converters;

/// <summary>
/// System.Text.Json writes a ConcurrentBag as an array but cannot read one back; this reads the
/// array into a new bag.
/// </summary>
public class ConcurrentBagConvertor<T> : JsonConverter<ConcurrentBag<T>>
{
    public override ConcurrentBag<T>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var items = JsonSerializer.Deserialize<List<T>>(ref reader, options);
        return items == null ? null : new ConcurrentBag<T>(items);
    }

    public override void Write(Utf8JsonWriter writer, ConcurrentBag<T> value, JsonSerializerOptions options)
    {
        JsonSerializer.Serialize(writer, value.ToArray(), options);
    }
}
