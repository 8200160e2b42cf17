/*
 * System.Text.Json converter that reads a List<T> from either a JSON array or a single value,
 * wrapping a lone value as a one-element list. Writing is delegated to the serializer.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Converters;

internal class SingleToListJsonConverter<T> : JsonConverter<List<T>>
{
    public override List<T>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.StartArray)
        {
            var list = new List<T>();
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                // Deserialize consumes the whole element and leaves the reader on its last token,
                // so the loop's Read moves on to the next element or to the closing bracket.
                var item = JsonSerializer.Deserialize<T>(ref reader, options);
                list.Add(item);
            }
            return list;
        }
        else
        {
            T? item = JsonSerializer.Deserialize<T>(ref reader, options);
            return new List<T> { item };
        }
    }

    public override void Write(Utf8JsonWriter writer, List<T> value, JsonSerializerOptions options)
    {
        JsonSerializer.Serialize(writer, value, options);
    }
}
