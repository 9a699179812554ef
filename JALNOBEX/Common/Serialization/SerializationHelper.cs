using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace JALNOBEX.Common.Serialization
{
    /// <summary>
    /// Helper methods for serialize and deserialize (xml, datacontract).
    /// </summary>
    public class SerializationHelper
    {
        /// <summary>
        /// Deserialize a type from xml.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="xml">Xml as string.</param>
        /// <returns>The type instance from the xml.</returns>
        public static T FromXml<T>(String xml)
        {
            // Null xml makes StringReader throw.
            using (StringReader stringReader = new StringReader(xml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(stringReader);
            }
        }

        /// <summary>
        /// Serialize an object type into xml.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <returns>Xml representing the object.</returns>
        public static string ToXml(object obj)
        {
            return ToXml(obj, XmlIndent.No);
        }

        /// <summary>
        /// Serialize an object into xml with indentation option. If indent yes then the xml string will be indented.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <param name="indent">Indentate or not the xml string. Options are <see cref="XmlIndent"/>.</param>
        /// <returns>Xml representing the object.</returns>
        public static string ToXml(object obj, XmlIndent indent)
        {
            // Null is rejected with NullReferenceException rather than ArgumentNullException;
            // callers catching one type should note this.
            if (obj == null)
            {
                throw new System.NullReferenceException();
            }
            
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix-to-namespace pair stops the xsi and xsd namespace declarations from
            // being written on the root.
            ns.Add("", "");

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = (indent == XmlIndent.Yes);
            // No declaration, so the output can be embedded in other XML; a StringWriter would
            // also claim utf-16 in it.
            settings.OmitXmlDeclaration = true;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    XmlSerializer serializer = new XmlSerializer(obj.GetType());
                    serializer.Serialize(xmlWriter, obj, ns);
                    // Read inside the XmlWriter using block; writing the elements has already
                    // flushed them here, and the writer is not needed after.
                    return stringWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Serialize an object to file. The object must be serializable.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="fileName">The file path and name to write the object into.</param>
        /// <returns>Task.</returns>
        public static async Task SaveObject(object obj, string fileName)
        {
            // Overwrites an existing file; written with the StreamWriter default UTF-8 encoding.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                await writer.WriteAsync(ToXml(obj, XmlIndent.Yes)).ConfigureAwait(false);
                await writer.FlushAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Read and deserialize an object from a given file.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="fileName">The file path and name to read the object from.</param>
        /// <returns>The object.</returns>
        public static async Task<T> ReadObject<T>(string fileName)
        {
            var ret = default(T);
            using (StreamReader reader = new StreamReader(fileName))
            {
                ret = FromXml<T>(await reader.ReadToEndAsync().ConfigureAwait(false));
            }
            return ret;
        }

        /// <summary>
        /// Deserialize using DataContract serialization.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="obj">The object.</param>
        /// <returns>Xml result of the serialization.</returns>
        public static string DataContractSerialize<T>(T obj)
        {
            return DataContractSerialize(obj, typeof(T));
        }

        /// <summary>
        /// Deserialize using DataContract serialization.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="objectType">The type of the object.</param>
        /// <returns>Xml result of the serialization.</returns>
        public static string DataContractSerialize(object obj, Type objectType)
        {
            // SerializeReadOnlyTypes lets types with get-only data members be written.
            var settings = new DataContractSerializerSettings
            {
                SerializeReadOnlyTypes = true,
            };

            // The reader does not own a separate buffer: WriteObject fills the stream, and the
            // position is rewound before reading it back as text.
            using (var memoryStream = new MemoryStream())
            using (var reader = new StreamReader(memoryStream))
            {
                var serializer = new DataContractSerializer(objectType, settings);
                serializer.WriteObject(memoryStream, obj);
                memoryStream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Deserialize using DataContract serialization, also specify the know added types as additional parameter.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="objectType">The type of the object.</param>
        /// <param name="knowTypes">Collection of addition types for the serialize.</param>
        /// <returns>Xml result of the serialization.</returns>
        public static string DataContractSerialize(object obj, Type objectType, IEnumerable<Type> knowTypes)
        {
            var settings = new DataContractSerializerSettings
            {
                SerializeReadOnlyTypes = true,
                KnownTypes = knowTypes
            };

            using (var memoryStream = new MemoryStream())
            using (var reader = new StreamReader(memoryStream))
            {
                var serializer = new DataContractSerializer(objectType, settings);
                serializer.WriteObject(memoryStream, obj);
                memoryStream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Deserialize using DataContract serialization.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="xml">The serialized data as xml string.</param>
        /// <returns>The object.</returns>
        public static T DataContractDeserialize<T>(string xml)
        {
            // Null or empty input gives default(T) rather than an exception; the non-generic
            // overload has no such check.
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }

            return (T)DataContractDeserialize(xml, typeof(T), null);
        }

        /// <summary>
        /// Deserialize using DataContract serialization, also specify the know added types as additional parameter.
        /// </summary>
        /// <param name="xml">The serialized data as xml string.</param>
        /// <param name="type">The type of the object.</param>
        /// <param name="knowTypes">Collection of addition types for the deserialize.</param>
        /// <returns>The object.</returns>
        public static object DataContractDeserialize(string xml, Type type, IEnumerable<Type> knowTypes = null)
        {
            // A null knowTypes list means only the type itself and its attribute-declared known
            // types are used.
            var settings = new DataContractSerializerSettings
            {
                KnownTypes = knowTypes
            };

            using (var memoryStream = new MemoryStream())
            {
                // Encoded as UTF-8, so the text must not declare a different encoding.
                byte[] data = Encoding.UTF8.GetBytes(xml);
                memoryStream.Write(data, 0, data.Length);
                memoryStream.Position = 0;
                var deserializer = new DataContractSerializer(type, settings);
                return deserializer.ReadObject(memoryStream);
            }
        }

        /// <summary>
        /// Clone an object utilizing DataContract serialization.
        /// </summary>
        /// <param name="obj">The object type [T].</param>
        /// <returns>The object type [T].</returns>
        public static object DataContractClone(object obj)
        {
            // Throws on a null object; the clone is of the runtime type, and a type needing extra
            // known types may fail here.
            var xml = DataContractSerialize(obj, obj.GetType());
            return DataContractDeserialize(xml, obj.GetType(), null);
        }

        /// <summary>
        /// Serialize a given object into XmlElement utilizing XmlSerializer.
        /// </summary>
        /// <param name="capabilities">The object to serialize.</param>
        /// <param name="capabilitiesType">The object type.</param>
        /// <param name="nameSpace">Namespace of the object.</param>
        /// <returns>XmlElement represting the object serialized.</returns>
        public static XmlElement ToXmlElement(object capabilities, Type capabilitiesType, string nameSpace)
        {
            var serializer = new XmlSerializer(capabilitiesType, nameSpace);
            var stringBuilder = new StringBuilder();
            using (var writer = XmlWriter.Create(stringBuilder))
            {
                serializer.Serialize(writer, capabilities);
            }

            var xml = new XmlDocument();
            xml.LoadXml(stringBuilder.ToString());
            return xml.DocumentElement;
        }

        /// <summary>
        /// Utilizing DataContract serialization to serialize an object into file. The object to serialize must be serializable.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="obj">The object to serialize.</param>
        /// <param name="filePath">The file full path to save the object into.</param>
        public static void DataContractSerializeToFile<T>(T obj, string filePath)
        {
            // Uses the compile-time T, so a derived runtime object must be declared as a known
            // type.
            File.WriteAllText(filePath, DataContractSerialize(obj));
        }

        /// <summary>
        /// Utilizing DataContract deserialization to deserialize an object from file.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="filePath">The file full path to read the object from.</param>
        /// <returns>The object.</returns>
        public static T DataContractDeserializeFile<T>(string filePath)
        {
            return DataContractDeserialize<T>(File.ReadAllText(filePath));
        }

        /// <summary>
        /// Utilizing DataContract serialization to serialize an object into file asynchronously. The object to serialize must be serializable.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="objectToSerizalize">The object to serialize.</param>
        /// <param name="filePath">The file full path to save the object into.</param>
        /// <returns>Task.</returns>
        public static async Task DataContractSerializeToFileAsync<T>(T objectToSerizalize, string filePath)
        {
            var settings = new DataContractSerializerSettings
            {
                SerializeReadOnlyTypes = true,
            };

            using (var memoryStream = new MemoryStream())
            using (var streamReader = new StreamReader(memoryStream))
            {
                var serializer = new DataContractSerializer(typeof(T), settings);
                serializer.WriteObject(memoryStream, objectToSerizalize);
                memoryStream.Position = 0;
                // FileMode.Create truncates an existing file only after serialization has
                // succeeded, so a serializer error leaves the old file in place.
                using (var filestream = File.Open(filePath, FileMode.Create))
                {
                    // Without ConfigureAwait(false) the continuation goes back to the caller's
                    // context, unlike SaveObject.
                    await memoryStream.CopyToAsync(filestream);
                }
            }
        }

        /// <summary>
        /// Utilizing DataContract deserialization to deserialize an object from file asynchronously.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="filePath">The file full path to read the object from.</param>
        /// <returns>The object.</returns>
        public static async Task<T> DataContractDeserializeFileAsync<T>(string filePath)
        {
            // SerializeReadOnlyTypes affects only writing; it has no effect here.
            var settings = new DataContractSerializerSettings
            {
                SerializeReadOnlyTypes = true,
            };

            using (var memoryStream = new MemoryStream())
            {
                using (var filestream = File.Open(filePath, FileMode.Open))
                {
                    await filestream.CopyToAsync(memoryStream);
                    memoryStream.Position = 0;
                }

                var serializer = new DataContractSerializer(typeof(T), settings);
                return (T)serializer.ReadObject(memoryStream);
            }
        }
    }
}
