// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// AbstractStructure: a thin wrapper over a JObject holding engine-format JSON (q-prefixed names).
// Typed properties of the derived structures are views over that JObject; Get<T>("a/b") reads a path.
// Structures (de)serialise as their raw engine JSON with both Newtonsoft.Json and System.Text.Json.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Qlik.Engine;
using Qlik.Engine.Util;
using Stj = System.Text.Json;
using StjSerialization = System.Text.Json.Serialization;

namespace Qlik.Engine
{
    /// <summary>
    /// Keeps each structure as a view over one JObject of engine JSON. Get reads a slash path
    /// through objects and array indexes via StructurePath.Find, gives the default when the token
    /// is missing or null, and converts the token; a single nested structure is wrapped around the
    /// same sub-object, so edits made through it change the parent. Set creates any missing objects
    /// along the path and stores the value as a token. The Newtonsoft.Json and System.Text.Json
    /// converters write a structure as its JObject and read an object back by wrapping it with no
    /// session; System.Text.Json gives null for any non-object.
    /// </summary>
    [JsonConverter(typeof(StructureNewtonsoftConverter))]
    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public class AbstractStructure : IDisposable
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new StringEnumConverter() }
        });

        private JObject _json = new JObject();
        private JToken _value; // a plain value read as a structure (e.g. "visualization": "barchart")

        public ISession Session { get; set; }

        public AbstractStructure()
        {
        }

        /// <summary>The engine JSON this structure is a view of (shared by reference).</summary>
        public JObject GetJObject() => _json;

        internal void Bind(JObject json, ISession session = null)
        {
            _json = json ?? new JObject();
            Session = session;
        }

        public static T Wrap<T>(JObject json, ISession session = null) where T : AbstractStructure, new()
        {
            if (json == null)
            {
                return null;
            }

            var result = new T();
            result.Bind(json, session);
            return result;
        }

        internal static object WrapAs(Type type, JObject json, ISession session)
        {
            var result = (AbstractStructure)Activator.CreateInstance(type == typeof(AbstractStructure) ? typeof(AbstractStructure) : type);
            result.Bind(json, session);
            return result;
        }

        private JToken Token(string path) => StructurePath.Find(_json, path);

        public T Get<T>(string path) => Get(path, default(T));

        public T Get<T>(string path, T defaultValue)
        {
            var token = Token(path);
            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                return defaultValue;
            }

            return (T)Convert(token, typeof(T), Session);
        }

        internal static object Convert(JToken token, Type type, ISession session)
        {
            if (typeof(AbstractStructure).IsAssignableFrom(type))
            {
                return token is JObject o ? WrapAs(type, o, session) : type == typeof(AbstractStructure) ? new AbstractStructure { _value = token, Session = session } : null;
            }

            if (type == typeof(JToken) || type == typeof(object) && token is JContainer)
            {
                return token;
            }

            if (type.IsInstanceOfType(token))
            {
                return token;
            }

            if (type == typeof(object) && token is JValue v)
            {
                return v.Value;
            }

            var result = token.ToObject(type, Serializer);
            if (session != null && result is IEnumerable items and not string)
            {
                foreach (var item in items)
                {
                    if (item is AbstractStructure s)
                    {
                        s.Session = session;
                    }
                }
            }

            return result;
        }

        internal static JToken ToToken(object value)
        {
            return value switch
            {
                null => JValue.CreateNull(),
                AbstractStructure s => s.GetJObject(),
                JToken t => t,
                _ => JToken.FromObject(value, Serializer)
            };
        }

        public AbstractStructure Set(string path, object value)
        {
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var current = _json;
            for (var i = 0; i < parts.Length - 1; i++)
            {
                if (current[parts[i]] is not JObject next)
                {
                    next = new JObject();
                    current[parts[i]] = next;
                }

                current = next;
            }

            current[parts[^1]] = ToToken(value);
            return this;
        }

        public bool IsSet(string path) => Token(path) != null;

        public string PrintStructure() => PrintStructure(Formatting.Indented);

        public string PrintStructure(Formatting formatting) => (_value ?? _json).ToString(formatting);

        public T As<T>() where T : AbstractStructure, new() => Wrap<T>(_json, Session);

        public override string ToString() => _json.ToString(Formatting.None);

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Newtonsoft.Json: a structure is written and read as its engine JSON.</summary>
    public class StructureNewtonsoftConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(AbstractStructure).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            return AbstractStructure.WrapAs(objectType, JObject.Load(reader), null);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ((AbstractStructure)value).GetJObject().WriteTo(writer);
        }
    }

    /// <summary>System.Text.Json: a structure is written and read as its engine JSON.</summary>
    public class StructureStjConverterFactory : StjSerialization.JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeof(AbstractStructure).IsAssignableFrom(typeToConvert);

        public override StjSerialization.JsonConverter CreateConverter(Type typeToConvert, Stj.JsonSerializerOptions options)
        {
            return (StjSerialization.JsonConverter)Activator.CreateInstance(typeof(StructureStjConverter<>).MakeGenericType(typeToConvert));
        }

        private class StructureStjConverter<T> : StjSerialization.JsonConverter<T> where T : AbstractStructure
        {
            public override T Read(ref Stj.Utf8JsonReader reader, Type typeToConvert, Stj.JsonSerializerOptions options)
            {
                using var document = Stj.JsonDocument.ParseValue(ref reader);
                if (document.RootElement.ValueKind != Stj.JsonValueKind.Object)
                {
                    return null;
                }

                return (T)AbstractStructure.WrapAs(typeToConvert, JObject.Parse(document.RootElement.GetRawText()), null);
            }

            public override void Write(Stj.Utf8JsonWriter writer, T value, Stj.JsonSerializerOptions options)
            {
                writer.WriteRawValue(value.GetJObject().ToString(Formatting.None));
            }
        }
    }
}

namespace Qlik.Engine.Util
{
    /// <summary>Path lookup in engine JSON: "a/b/0/c", a leading '/' is allowed.</summary>
    public static class StructurePath
    {
        public static JToken Find(JToken root, string path)
        {
            var current = root;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (current is JObject o)
                {
                    current = o[part];
                }
                else if (current is JArray a && int.TryParse(part, out var index))
                {
                    current = index < a.Count ? a[index] : null;
                }
                else
                {
                    return null;
                }

                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }
    }
}
