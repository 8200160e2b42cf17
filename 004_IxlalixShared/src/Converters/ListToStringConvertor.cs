using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Converters;

/// <summary>
/// Reverse of StringToListConvertor: accepts a single string or an array of strings and always
/// writes one string (array items joined with ", ").
/// </summary>
internal class ListToStringConvertor : JsonConverter<string>
{
    public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartArray)
            return reader.GetString();
        List<string> items = [];
        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            items.Add(reader.GetString());
        return string.Join(", ", items);
    }

    public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value);
    }
}
