/*
 * Wraps an array of RuleItem for rule service responses.
 */
namespace JALNOBEX.Onvif.Contract.Rule
{
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;

    [XmlType(
    Namespace = "http://www.vendor.example/ver1/RuleResponse/wsdl")]
    [DataContract]
    public class RuleResponse
    {
        /// <summary>
        /// Each item is written as its own RuleElements element, with no enclosing list element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.vendor.example/ver1/Rule/wsdl", Order = 0)]
        [XmlElement("RuleElements")]
        public RuleItem[] Rules;
    }
}
