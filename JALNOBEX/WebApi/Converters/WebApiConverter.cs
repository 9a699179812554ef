/*
 * Json.NET converter that writes an object either as its values or as a schema describing each
 * property's type, and reads objects back by filling a new instance. Writing first hands off to
 * any registered converter that claims the runtime type. Otherwise it finds a FormatterData
 * instance among the serializer's converters to learn the direction and the mode, and falls back
 * to writing response values when none is registered. Public instance properties marked as ignored
 * for the current direction are dropped, and the rest are written in name order. In schema mode,
 * simple types become fixed labels from the table built in the constructor, enums list their
 * allowed names, and collections become arrays holding a label or a sample element.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Serializes a .NET class and any of its properties to JSON.
    /// </summary>
    public class WebApiConverter : JsonConverter
    {
        /// <summary>
        /// Maps each supported primitive-like type, and its nullable form, to the label written in
        /// schema mode. Lookups use the exact type, so a type not listed here, such as uint, falls
        /// through to the enum, collection or scalar branches.
        /// </summary>
        private Dictionary<Type, string> simpleTypes;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebApiConverter"/> class.
        /// </summary>
        public WebApiConverter()
        {
            // The table is filled once per converter instance and is only read afterwards.
            simpleTypes = new Dictionary<Type, string>();
            simpleTypes.Add(typeof(byte), "Byte");
            simpleTypes.Add(typeof(byte?), "[Optional] Byte");
            simpleTypes.Add(typeof(bool), "Boolean");
            simpleTypes.Add(typeof(bool?), "[Optional] Boolean");
            simpleTypes.Add(typeof(char), "Char");
            simpleTypes.Add(typeof(char?), "[Optional] Char");
            simpleTypes.Add(typeof(short), "Short");
            simpleTypes.Add(typeof(short?), "[Optional] Short");
            simpleTypes.Add(typeof(int), "Int");
            simpleTypes.Add(typeof(int?), "[Optional] Int");
            simpleTypes.Add(typeof(long), "Long");
            simpleTypes.Add(typeof(long?), "[Optional] Long");
            simpleTypes.Add(typeof(float), "Float");
            simpleTypes.Add(typeof(float?), "[Optional] Float");
            simpleTypes.Add(typeof(double), "Double");
            simpleTypes.Add(typeof(double?), "[Optional] Double");
            simpleTypes.Add(typeof(decimal), "Decimal");
            simpleTypes.Add(typeof(decimal?), "[Optional] Decimal");
            simpleTypes.Add(typeof(string), "String");
            simpleTypes.Add(typeof(DateTime), "DateTime");
            simpleTypes.Add(typeof(DateTime?), "[Optional] DateTime");
            // DateTimeOffset shares the DateTime labels, so the schema output is the same for both
            // types.
            simpleTypes.Add(typeof(DateTimeOffset), "DateTime");
            simpleTypes.Add(typeof(DateTimeOffset?), "[Optional] DateTime");
            simpleTypes.Add(typeof(TimeSpan), "TimeSpan (ISO 8601 format: PnYnMnDTnHnMnS)");
            simpleTypes.Add(typeof(TimeSpan?), "[Optional] TimeSpan (ISO 8601 format: PnYnMnDTnHnMnS)");
            simpleTypes.Add(typeof(Guid), "Guid");
            simpleTypes.Add(typeof(Guid?), "[Optional] Guid");
        }
        #endregion

        #region Protected & Public Methods

        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            // Because this throws, the converter is meant to be applied by attribute; if it were
            // added to a serializer's Converters collection, the CanConvert lookups in ReadJson
            // and WriteJson would throw as soon as they reached it.
            throw new NotImplementedException("No need to implement this method when using this converter as '[JsonConverter(typeof(WebApiConverter))]' on classes.");
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A registered converter that claims the target type takes over reading entirely.
            // FormatterData returns false from CanConvert, so it is never picked here.
            JsonConverter converter = serializer.Converters.FirstOrDefault(c => c.CanConvert(objectType));
            if (converter != null)
            {
                return converter.ReadJson(reader, objectType, existingValue, serializer);
            }

            // Types carrying [Serializable] are rejected with InvalidOperationException before
            // anything is read.
            var serializableAttribute = objectType.GetCustomAttribute<SerializableAttribute>();
            if (serializableAttribute != null)
            {
                throw new InvalidOperationException(string.Format("'{0}' encountered a problem. Cannot convert type '{1}' as long as it is marked as [Serializable]. Remove the [Serializable] attribute.", nameof(WebApiConverter), objectType));
            }

            if (reader.TokenType == JsonToken.StartObject || reader.TokenType == JsonToken.StartArray)
            {
                // The object is buffered into a JObject so a fresh reader can replay it; copying
                // culture, date and float settings keeps values parsed the same way the outer
                // reader would parse them.
                JObject jObject = JObject.Load(reader);
                JsonReader jReader = jObject.CreateReader();
                jReader.Culture = reader.Culture;
                jReader.DateParseHandling = reader.DateParseHandling;
                jReader.DateTimeZoneHandling = reader.DateTimeZoneHandling;
                jReader.FloatParseHandling = reader.FloatParseHandling;

                // The target type needs a parameterless constructor, since
                // Activator.CreateInstance builds the instance before the serializer fills its
                // members.
                var instance = Activator.CreateInstance(objectType);
                serializer.Populate(jReader, instance);
                return instance;
            }

            // Any other token, such as a null or a primitive value, produces null.
            return null;
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value goes through the serializer, which writes a JSON null.
            if (value == null)
            {
                serializer.Serialize(writer, null);
            }
            else
            {
                var type = value.GetType();

                // Same hand-off as in ReadJson: the first registered converter claiming the
                // runtime type writes the whole value.
                JsonConverter converter = serializer.Converters.FirstOrDefault(c => c.CanConvert(type));
                if (converter != null)
                {
                    converter.WriteJson(writer, value, serializer);
                }
                else
                {
                    // FormatterData is matched by exact type, so a subclass of it is not found.
                    // Without one, values are written rather than a schema, and properties marked
                    // ResponseIgnore are hidden.
                    var formatterData = serializer.Converters.Where(c => c.GetType() == typeof(FormatterData)).FirstOrDefault() as FormatterData;

                    if (formatterData == null)
                    {
                        formatterData = new FormatterData()
                        {
                            CreateSchema = false,
                            Direction = Direction.Response
                        };
                    }

                    var properties = new List<PropertyInfo>();
                    foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        var requestIgnore = property.GetCustomAttribute<RequestIgnoreAttribute>();
                        var responseIgnore = property.GetCustomAttribute<ResponseIgnoreAttribute>();
                        // Example: a property with only RequestIgnore is dropped when Direction is
                        // Request but kept for Response; a property carrying both attributes is
                        // dropped in either direction.
                        var ignoreProperty = (requestIgnore != null && formatterData.Direction == Direction.Request)
                            || (responseIgnore != null && formatterData.Direction == Direction.Response);

                        if (!ignoreProperty)
                        {
                            properties.Add(property);
                        }
                    }

                    // Sorting by name makes the output order independent of reflection order, so
                    // "Amount" is written before "Name".
                    var orderedProperties = properties.OrderBy(p => p.Name);

                    if (!formatterData.CreateSchema)
                    {
                        //create object
                        writer.WriteStartObject();

                        // Each property value goes back through the serializer, so nested objects
                        // use their own converters and the serializer's settings.
                        foreach (var property in orderedProperties)
                        {
                            //name from describing datatype
                            writer.WritePropertyName(property.Name);
                            //value
                            serializer.Serialize(writer, property.GetValue(value, null));
                        }

                        writer.WriteEndObject();
                    }
                    else
                    {
                        // creates schema
                        writer.WriteStartObject();

                        foreach (var property in orderedProperties)
                        {
                            //name from describing datatype
                            writer.WritePropertyName(property.Name);

                            // Exact-type lookup: an int? property is written as "[Optional] Int",
                            // a string property as "String".
                            if (simpleTypes.ContainsKey(property.PropertyType))
                            {
                                writer.WriteValue(simpleTypes[property.PropertyType]);
                            }
                            else if (property.PropertyType.IsEnum || (property.PropertyType.IsGenericType && property.PropertyType.GenericTypeArguments.Any() && property.PropertyType.GenericTypeArguments[0].IsEnum))
                            {
                                // Reached for enums and for generic types whose first type
                                // argument is an enum, such as Nullable<Color> or List<Color>; in
                                // the generic case the enum is taken from that argument, so
                                // List<Color> is described here rather than as an array.
                                var propertyType = property.PropertyType.IsEnum ? property.PropertyType : property.PropertyType.GenericTypeArguments[0];
                                IEnumerable<string> enumValues;

                                // check if any occurence of EnumSpecificValuesAttribute in the current property
                                var specificEnumValues = property.GetCustomAttribute<EnumSpecificValuesAttribute>();
                                // The attribute's list is used only when its EnumType equals the
                                // resolved enum; otherwise every defined name is listed. Its
                                // values are turned into strings with ToString, which gives the
                                // member name for an enum value.
                                if (specificEnumValues != null && specificEnumValues.EnumType == propertyType)
                                {
                                    // take only those values that are specified in the enum-related properties
                                    enumValues = specificEnumValues.Values.Select(v => v.ToString());
                                }
                                else
                                {
                                    // do not filter enum values
                                    enumValues = Enum.GetNames(propertyType);
                                }

                                // filter out values that should be ommited given schema mode parameters
                                var enumFilteredValues = new List<string>();
                                // Names are sorted alphabetically, and each one is looked up as a
                                // member so its RequestIgnore and ResponseIgnore attributes can
                                // filter it with the same direction rule used for properties.
                                foreach (var enumValue in enumValues.OrderBy(s => s))
                                {
                                    var field = propertyType.GetMember(enumValue)[0];
                                    var requestIgnore = field.GetCustomAttribute<RequestIgnoreAttribute>();
                                    var responseIgnore = field.GetCustomAttribute<ResponseIgnoreAttribute>();
                                    var ignoreProperty = (requestIgnore != null && formatterData.Direction == Direction.Request)
                                        || (responseIgnore != null && formatterData.Direction == Direction.Response);

                                    if (!ignoreProperty)
                                    {
                                        enumFilteredValues.Add(enumValue);
                                    }
                                }

                                // from the remaining value, create serialized enum value string
                                var enumString = string.Join(", ", enumFilteredValues);

                                // difference between normal enums and flags
                                if (enumFilteredValues.Count == 1)
                                {
                                    // Exactly one remaining name is written bare, for example
                                    // "Red". Zero names fall to the else branch and produce a
                                    // label with an empty list.
                                    writer.WriteValue(enumString);
                                }
                                else
                                {
                                    // A [Flags] enum is labelled as accepting several values at
                                    // once; otherwise names Red and Green give "Enum. Single
                                    // value: Green, Red".
                                    var hasFlag = propertyType.GetCustomAttribute<FlagsAttribute>() != null;
                                    if (hasFlag)
                                    {
                                        writer.WriteValue(string.Format("Enum. Multiple distinct values: {0}", enumString));
                                    }
                                    else
                                    {
                                        writer.WriteValue(string.Format("Enum. Single value: {0}", enumString));
                                    }
                                }
                            }
                            else if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string))
                            {
                                //array
                                writer.WriteStartArray();

                                //type of array

                                //get element type:
                                Type elementType = null;
                                //array
                                if (property.PropertyType.HasElementType)
                                {
                                    // Arrays such as int[] take their element type directly.
                                    elementType = property.PropertyType.GetElementType();
                                }
                                    //generic list
                                else if (property.PropertyType.IsGenericType)
                                {
                                    // Generic collections use their first type argument, for
                                    // example string for List<string>; for Dictionary<string, int>
                                    // this also yields string.
                                    elementType = property.PropertyType.GetGenericArguments().FirstOrDefault();
                                }
                                else
                                {
                                    // A non-generic class implementing IEnumerable<T> uses T; a
                                    // plain IEnumerable falls back to object, which is not in the
                                    // table and so goes to the branch that reads the actual value.
                                    elementType = property.PropertyType.GetInterfaces()
                                        .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                                        .Select(i => i.GetGenericArguments()[0])
                                        .FirstOrDefault() ?? typeof(object);
                                }

                                //type within array is simple
                                if (simpleTypes.ContainsKey(elementType))
                                {
                                    // A simple element type yields a one-label array, for example
                                    // ["String"] for List<string>.
                                    writer.WriteValue(simpleTypes[elementType]);
                                }
                                else
                                {
                                    //type within array is not simple
                                    //take element as last argument (some kind of throwaway element)
                                    if (elementType.IsAbstract)
                                    {
                                        //the values within the array are abstract (thus, being inheriting types)
                                        serializer.Serialize(writer, property.GetValue(value));
                                    }
                                    else
                                    {
                                        //the values within the array are not abstract (inheriting types are unknown)
                                        if (property.GetValue(value) is IEnumerable listValue)
                                        {
                                            // For a concrete element type, only the first element
                                            // of the actual collection is written as a sample; a
                                            // null or empty collection leaves the array empty.
                                            IEnumerator enumerator = listValue.GetEnumerator();

                                            //if there are entries within the array, the type of the first is serialized.
                                            if (enumerator.MoveNext())
                                            {
                                                // The sample goes through the same serializer, so an
                                                // element type that also uses this converter is
                                                // described in schema form too, since the same
                                                // FormatterData is found again.
                                                serializer.Serialize(writer, enumerator.Current);
                                            }
                                        }
                                    }
                                }

                                // Closes the array opened before the element type was resolved,
                                // whichever branch ran.
                                writer.WriteEndArray();
                            }
                            else
                            {
                                //scalar type, we may immediately serialize it.
                                serializer.Serialize(writer, property.GetValue(value));
                            }
                        }
                        // Closes the schema object after every kept property has been described.
                        writer.WriteEndObject();
                    }
                }
            }
        }
        #endregion
    }
}
