using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Net.Http.Formatting;
using System.Reflection;

namespace JALNOBEX.Common.Serialization
{
    /// <summary>
    /// Json serializer by Newtonsofr implementation making sure all properties including private serialize into string.
    /// </summary>
    public class AllPropertiesJsonSerializer
    {
        /// <summary>
        /// Deserialize a type including private properties.
        /// </summary>
        /// <typeparam name="T">The type of object.</typeparam>
        /// <param name="value">Value as string.</param>
        /// <returns>Object of T.</returns>
        public T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, GetJsonSerializerSettings());
        }

        /// <summary>
        /// Deserialize a type including private properties with external converter.
        /// </summary>
        /// <typeparam name="T">The type of object.</typeparam>
        /// <param name="value">Value as string.</param>
        /// <param name="converter">The external converter.</param>
        /// <returns>Object of T.</returns>
        public T DeserializeObject<T>(string value, JsonConverter converter)
        {
            return JsonConvert.DeserializeObject<T>(value, GetJsonSerializerSettings(converter));
        }

        /// <summary>
        /// Serialize an object including private properties.
        /// </summary>
        /// <param name="externalDbData">The object.</param>
        /// <returns>Object value as string.</returns>
        public string SerializeObject(object externalDbData)
        {
            return JsonConvert.SerializeObject(externalDbData, GetJsonSerializerSettings());
        }

        /// <summary>
        /// Serialize an object including private properties with external converter.
        /// </summary>
        /// <param name="externalDbData">The object.</param>
        /// <param name="converter">The external converter.</param>
        /// <returns>Object value as string.</returns>
        public string SerializeObject(object externalDbData, JsonConverter converter)
        {
            return JsonConvert.SerializeObject(externalDbData, GetJsonSerializerSettings(converter));
        }

        private JsonSerializerSettings GetJsonSerializerSettings()
        {
            return new JsonSerializerSettings()
            {
                ContractResolver = new AllPropertiesResolver(),
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
        }

        private JsonSerializerSettings GetJsonSerializerSettings(JsonConverter converter)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.ContractResolver = new AllPropertiesResolver();
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            settings.Converters = new List<JsonConverter>();
            // A null converter is still added to the list.
            settings.Converters.Add(converter);
            return settings;
        }

        /// <summary>
        /// Builds on the Web API formatter resolver, then clears Ignored on every property so that
        /// members normally skipped are still written and read.
        /// </summary>
        private class AllPropertiesResolver : JsonContractResolver
        {
            public AllPropertiesResolver()
                : base(new JsonMediaTypeFormatter())
            {
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var prop = base.CreateProperty(member, memberSerialization);
                // Clearing this also overrides [JsonIgnore], so every member the base picks up is
                // serialized.
                prop.Ignored = false;
                return prop;
            }
        }
    }
}
