/*
 * Describes the XML shape of a model document: a Models root holds Model entries, each with a list
 * of names, a tag, and high- and low-stream Resolution lists. Model turns either list into the
 * common VideoResolution type.
 */
using System.Xml.Serialization;

namespace JALNOBEX.Provider.ONVIF.Device
{
    /// <summary>
    /// The namespace is empty, so the document's elements must be unqualified. The root element
    /// must be named Models.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "Models")]
    [XmlType(AnonymousType = true)]
    public class ModelsData
    {
        /// <summary>
        /// XmlElement makes Model entries repeat directly under the root, with no wrapper element
        /// around them.
        /// </summary>
        [XmlElement("Model")]
        public Model[] Model { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class Model
    {
        /// <summary>
        /// XmlArrayItem means Names is read from a wrapper element whose children are Name
        /// elements.
        /// </summary>
        [XmlArrayItem("Name", IsNullable = false)]
        public string[] Names { get; set; }

        public string Tag { get; set; }

        [XmlArrayItem("Resolution", IsNullable = false)]
        public Resolution[] HighStream { get; set; }

        [XmlArrayItem("Resolution", IsNullable = false)]
        public Resolution[] LowStream { get; set; }

        public Common.Types.VideoResolution[] GetResolutions(bool isHighStream)
        {
            if (isHighStream)
            {
                return GetResolutions(HighStream);
            }
            else
            {
                return GetResolutions(LowStream);
            }
        }

        /// <summary>
        /// Only Width and Height are copied; the Name attribute is dropped. If the list element was
        /// absent from the XML the result is null, not an empty array, so a Model without LowStream
        /// returns null from GetResolutions(false).
        /// </summary>
        private Common.Types.VideoResolution[] GetResolutions(Resolution[] resolutions)
        {
            if (resolutions == null)
            {
                return null;
            }

            var res = new Common.Types.VideoResolution[resolutions.Length];

            for (int i = 0; i < resolutions.Length; ++i)
            {
                res[i] = new Common.Types.VideoResolution
                {
                    Height = resolutions[i].Height,
                    Width = resolutions[i].Width
                };
            }

            return res;
        }
    }

    [XmlType(AnonymousType = true)]
    public class Resolution
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Width and Height are ushort, so an attribute value outside 0 to 65535 makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute]
        public ushort Width { get; set; }

        [XmlAttribute]
        public ushort Height { get; set; }
    }
}
