using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Extention to xml data.
    /// </summary>
    public static class XMLExtension
    {
        /// <summary>
        /// Deserialize xml into a given type.
        /// </summary>
        /// <typeparam name="T">The type of the object to deserialize.</typeparam>
        /// <param name="node">The given XmlNode.</param>
        /// <returns>The deserialized object.</returns>
        public static T Deserialize<T>(XmlNode node) where T : class, new()
        {
            // A null node gives null instead of an exception.
            if (node == null)
            {
                return null;
            }

            // The node's namespace is used as the default namespace, so namespaced XML matches a
            // type that has no namespace attributes.
            XmlSerializer serializer = new XmlSerializer(typeof(T), node.NamespaceURI);

            using (XmlNodeReader reader = new XmlNodeReader(node))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Get a single attribute value as string.
        /// </summary>
        /// <param name="xml">Xml as string.</param>
        /// <param name="tagName">The tag name.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns>The value or string.empty.</returns>
        public static string GetAttributeValue(string xml, string tagName, string attributeName)
        {
            // Null or empty input returns an empty string, but malformed XML still throws from
            // Parse.
            if (string.IsNullOrEmpty(xml))
                return string.Empty;

            var xdoc = XElement.Parse(xml);
            // The attribute name has no namespace, so a prefixed attribute is not found.
            var key = XName.Get(attributeName);
            XAttribute srcAttribute = null;

            // Tags match on local name only, ignoring namespace; the root is checked first, then
            // the first descendant in document order.
            if (xdoc.Name.LocalName == tagName)
                srcAttribute = xdoc.Attribute(key);
            else
            {
                var xElement = xdoc.Descendants().Where(p => p.Name.LocalName == tagName).FirstOrDefault();
                if (xElement != null)
                    srcAttribute = xElement.Attribute(key);
            }

            return srcAttribute?.Value ?? string.Empty;
        }
    }
}
