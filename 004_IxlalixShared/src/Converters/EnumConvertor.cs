/*
 * Reads an enum of type T from either a JSON integer or a JSON string, and writes it back as a
 * string, so numeric input comes out as text on the next write.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Converters;

public class EnumConvertor<T> : JsonConverter<T>
{
    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        string valueToParse = "";

        if (reader.TokenType == JsonTokenType.Number)
        {
            valueToParse = reader.GetInt32().ToString();
        }
        else if (reader.TokenType == JsonTokenType.String)
        {
            valueToParse = reader.GetString();
        }
        else
        {
            throw new JsonException();
        }

        // Numeric text such as "99" parses even when no member has that value. Name matching is
        // case-sensitive, and unparseable text yields default(T) rather than an error.
        return Enum.TryParse(typeToConvert, valueToParse, out object? result) ? (T)result : default;
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString());
    }
}
