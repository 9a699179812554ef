/*
 * Checks the device service's GetServices message on the wire in both directions. The request is
 * written through `OnvifWire.Request`, and its body and addressing Action header are inspected. A
 * sample camera reply body is read back through `OnvifWire.Reply`, and the tests check that each
 * service's namespace, address, capabilities and version map onto the typed response.
 */
using System.Linq;
using System.Xml.Linq;
using JALNOBEX.Onvif.Contract.Types;
using Xunit;

namespace JALNOBEX.Tests.Onvif
{
    public class DeviceMessageTests
    {
        /// <summary>
        /// Namespaces are compared as `XName`s, so the prefixes a writer chooses do not matter.
        /// </summary>
        private static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        private static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";
        private static readonly XNamespace Env = OnvifWire.Soap12;
        private const string Action = "http://www.onvif.org/ver10/device/wsdl/GetServices";

        [Fact]
        public void GetServicesIsWrittenAsTdsGetServicesWithIncludeCapability()
        {
            // `true` fills IncludeCapability, which must appear as the single child of the body
            // element.
            var envelope = OnvifWire.Request(new GetServicesRequest(true), Action);

            var body = envelope.Element(Env + "Body").Elements().Single();
            Assert.Equal(Tds + "GetServices", body.Name);
            Assert.Equal(Tds + "IncludeCapability", body.Elements().Single().Name);
            Assert.Equal("true", body.Elements().Single().Value);
            // The action passed in must come out as the WS-Addressing Action header of the
            // envelope.
            Assert.Equal(Action, envelope.Element(Env + "Header").Elements(XNamespace.Get("http://www.w3.org/2005/08/addressing") + "Action").Single().Value);
        }

        [Fact]
        public void GetServicesResponseOfACameraGivesNamespaceAddressCapabilitiesAndVersion()
        {
            // The body uses `tds` and `tt` prefixes that `OnvifWire.Envelope` declares on the
            // envelope. The reply action is the request action with "Response" appended.
            var reply = OnvifWire.Reply<GetServicesResponse>(
                "<tds:GetServicesResponse>" +
                "<tds:Service><tds:Namespace>http://www.onvif.org/ver10/device/wsdl</tds:Namespace>" +
                "<tds:XAddr>http://192.168.0.90/onvif/device_service</tds:XAddr>" +
                "<tds:Capabilities><tds:Capabilities><tds:Misc AuxiliaryCommands=\"tt:IRLamp|On\"/></tds:Capabilities></tds:Capabilities>" +
                "<tds:Version><tt:Major>2</tt:Major><tt:Minor>60</tt:Minor></tds:Version></tds:Service>" +
                "<tds:Service><tds:Namespace>http://www.onvif.org/ver20/ptz/wsdl</tds:Namespace>" +
                "<tds:XAddr>http://192.168.0.90/onvif/ptz_service</tds:XAddr>" +
                "<tds:Version><tt:Major>2</tt:Major><tt:Minor>50</tt:Minor></tds:Version></tds:Service>" +
                "</tds:GetServicesResponse>",
                Action + "Response");

            Assert.Equal(2, reply.Service.Length);
            Assert.Equal("http://www.onvif.org/ver10/device/wsdl", reply.Service[0].Namespace);
            Assert.Equal("http://192.168.0.90/onvif/device_service", reply.Service[0].XAddr);
            // Capabilities is not typed: it comes back as an XML element whose local name is
            // Capabilities and whose namespace is the device service's.
            Assert.Equal("Capabilities", reply.Service[0].Capabilities.LocalName);
            Assert.Equal(Tds.NamespaceName, reply.Service[0].Capabilities.NamespaceURI);
            Assert.Equal(60, reply.Service[0].Version.Minor);
            Assert.Equal("http://192.168.0.90/onvif/ptz_service", reply.Service[1].XAddr);
            // The second service has no Capabilities element, so the property stays null rather
            // than empty.
            Assert.Null(reply.Service[1].Capabilities);
        }
    }
}
