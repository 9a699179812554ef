using Newtonsoft.Json;
using System;

namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Data used by the converters. Register an instance of this JSON converter if access to metadata is required while serializing/deserializing.
    /// </summary>
    public class FormatterData : JsonConverter
    {
        /// <summary>
        /// Direction (request or response) for the serialization/deserialization procedures.
        /// <para>To be used when JSON serialized to create/update/delete JSON attribute. At request level, we don't want to send read-only attributes.</para>
        /// <para>To be used when JSON serialized to calculate/compute JSON attribute. At response level, we don't want to send create/update/delete attributes.</para>
        /// </summary>
        public Direction Direction { get; set; }

        /// <summary>
        /// Indicates whether the JSON object will be created or will the schema will be created. (i.e. "Attribute":Value or  "Attribute":DataType).
        /// </summary>
        public bool CreateSchema { get; set; }

        /// <inheritdoc />
        public override bool CanConvert(Type objectType) => false;

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => null;

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { }
    }
}
