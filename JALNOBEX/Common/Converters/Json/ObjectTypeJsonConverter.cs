using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JALNOBEX.Common.Converters.Json
{
    /// <summary>
    /// Keeps the concrete type of values declared as T (an abstract or base type): writing adds
    /// the concrete type's name as "$objectType" beside the value's properties, and reading
    /// creates that type again.
    /// </summary>
    public class ObjectTypeJsonConverter<T> : JsonConverter
    {
        private const string TypeProperty = "$objectType";

        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var type = value.GetType();
            var json = new JObject { { TypeProperty, type.AssemblyQualifiedName } };
            foreach (var property in JObject.FromObject(value, CreateInner(serializer)).Properties())
                json.Add(property.Name, property.Value);
            json.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var json = JObject.Load(reader);
            var typeName = (string)json[TypeProperty];
            var type = typeName != null ? Type.GetType(typeName, true) : objectType;
            if (!objectType.IsAssignableFrom(type))
                throw new JsonSerializationException($"Type {type} is not a {objectType}.");

            json.Remove(TypeProperty);
            return json.ToObject(type, CreateInner(serializer));
        }

        /// <summary>
        /// The same settings without this converter, so the value's own properties are handled
        /// normally.
        /// </summary>
        private JsonSerializer CreateInner(JsonSerializer serializer)
        {
            var inner = new JsonSerializer
            {
                ContractResolver = serializer.ContractResolver,
                ReferenceLoopHandling = serializer.ReferenceLoopHandling,
                NullValueHandling = serializer.NullValueHandling
            };
            foreach (var converter in serializer.Converters)
                if (converter != this)
                    inner.Converters.Add(converter);
            return inner;
        }
    }
}
