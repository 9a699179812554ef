namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml.Serialization;

    /// <summary>
    /// Base of the documented, extensible WSDL elements (wsdl:tExtensibleDocumented); named in
    /// the known-type lists of the event contracts only.
    /// </summary>
    [XmlType(TypeName = "tExtensibleDocumented", Namespace = "http://schemas.xmlsoap.org/wsdl/")]
    public class ExtensibleDocumented
    {
    }
}
