/*
 * Reads a List<string> from one JSON string or from an array of strings, and always writes an
 * array, so a single string is written back as a one-element array.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Converters;

internal class StringToListConvertor : JsonConverter<List<string>>
{
    public override List<string>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        List<string> ret = [];

        if (reader.TokenType == JsonTokenType.String)
        {
            ret.Add(reader.GetString());
            return ret;
        }
        // if it is an array of strings
        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
        {
            ret.Add(reader.GetString());
        }
        return ret;
    }

    public override void Write(Utf8JsonWriter writer, List<string> value, JsonSerializerOptions options)
    {
        writer.WriteStartArray();
        foreach (string v in value)
            writer.WriteStringValue(v);
        writer.WriteEndArray();
    }
}
