/*
 * Converts enum values for System.Text.Json: reading accepts a JSON number or a string, and
 * writing always emits the value's name as a JSON string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.License.Shared.Converters;

public class EnumConvertor<T> : JsonConverter<T>
{
    public override T? Read(
   ref Utf8JsonReader reader,
   Type typeToConvert,
   JsonSerializerOptions options )
    {
        string? value;
        if ( reader.TokenType == JsonTokenType.Number )
        {
            value = reader.GetInt32().ToString();
        }
        else if ( reader.TokenType == JsonTokenType.String )
        {
            value = reader.GetString() ?? "";
        }
        else
        {
            throw new JsonException();
        }

        // Name matching is case-sensitive, and an unknown name yields default(T) rather than an
        // error. Numeric text parses even when no member has that value.
        if ( !Enum.TryParse( typeToConvert, value, false, out var result ) )
        {
            return default;
        }

        return ( T? )result;
    }

    public override void Write(
        Utf8JsonWriter writer,
        T value,
        JsonSerializerOptions options )
    {
        writer.WriteStringValue( value?.ToString() );
    }
}
