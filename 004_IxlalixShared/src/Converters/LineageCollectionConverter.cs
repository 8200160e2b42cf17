/*
 * Json.NET converter that builds a LineageCollection from either an object or a bare array. Object
 * input is bound normally first. Only when that leaves LineageMetas empty does the code search the
 * object's properties, ignoring case, for an array under LineageMetas and then under LineageMeta.
 * Array input becomes the list directly, null becomes null, and any other token type throws.
 * Writing passes the value back to the serializer unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Converters;

public sealed class LineageCollectionConverter : JsonConverter
{
    public override bool CanConvert(Type objectType) =>
        objectType == typeof(LineageCollection);

    public override object? ReadJson(
        JsonReader reader,
        Type objectType,
        object? existingValue,
        JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        // Buffering the whole token lets the code check its shape and bind it more than once.
        var token = JToken.ReadFrom(reader);

        switch (token.Type)
        {
            case JTokenType.Object:
            {
                var obj = (JObject)token;
                var collection = obj.ToObject<LineageCollection>(serializer) ?? new LineageCollection();

                // A matching array replaces the list. When neither name holds an array, the
                // collection is returned with whatever binding produced for LineageMetas, which
                // may still be null.
                if (collection.LineageMetas is null || collection.LineageMetas.Count == 0)
                {
                    // If someone passed { "LineageMeta": [...] } instead of { "LineageMetas": [...] }
                    if (TryGetPropertyIgnoreCase(obj, "LineageMetas", out var metas) &&
                        metas.Type == JTokenType.Array)
                    {
                        collection.LineageMetas = metas.ToObject<List<Model.Extended.LineageMeta>>(serializer) ?? [];
                    }
                    else if (TryGetPropertyIgnoreCase(obj, "LineageMeta", out var meta1) &&
                             meta1.Type == JTokenType.Array)
                    {
                        collection.LineageMetas = meta1.ToObject<List<Model.Extended.LineageMeta>>(serializer) ?? [];
                    }
                }

                return collection;
            }

            case JTokenType.Array:
            {
                // JSON is already an array -> it's just the list
                var metas = token.ToObject<List<Model.Extended.LineageMeta>>(serializer) ?? [];
                return new LineageCollection { LineageMetas = metas };
            }

            default:
                throw new JsonSerializationException($"Unexpected token type '{token.Type}' when parsing LineageInfo. Expected Array or Object.");
        }
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (value is null)
        {
            writer.WriteNull();
        }
        else
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Returns the first property whose name matches ordinally while ignoring case, so
    /// "lineagemeta" matches "LineageMeta". On a miss, the out value is a JSON null token and the
    /// result is false.
    /// </summary>
    private static bool TryGetPropertyIgnoreCase(JObject obj, string name, out JToken value)
    {
        foreach (var prop in obj.Properties())
        {
            if (string.Equals(prop.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                value = prop.Value;
                return true;
            }
        }

        value = JValue.CreateNull();
        return false;
    }
}
