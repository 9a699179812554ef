/*
 * Checks the PTZ service's GetNodes message on the wire. The request is written through
 * `OnvifWire.Request` and must carry an empty body element. A sample camera reply with one node is
 * read back through `OnvifWire.Reply`. The tests check that attributes, Specified flags, repeated
 * elements and nested spaces become the typed node's values, arrays and enums, in document order.
 */
using System.Linq;
using System.Xml.Linq;
using JALNOBEX.Onvif.Contract.Types;
using Xunit;

namespace JALNOBEX.Tests.Onvif
{
    public class PtzMessageTests
    {
        private static readonly XNamespace Tptz = "http://www.onvif.org/ver20/ptz/wsdl";
        private static readonly XNamespace Env = OnvifWire.Soap12;
        /// <summary>
        /// The reply action is this value with "Response" appended.
        /// </summary>
        private const string Action = "http://www.onvif.org/ver20/ptz/wsdl/GetNodes";

        [Fact]
        public void GetNodesIsWrittenAsAnEmptyTptzGetNodes()
        {
            // GetNodesRequest has nothing to send, so the body holds only an empty GetNodes
            // element.
            var body = OnvifWire.Request(new GetNodesRequest(), Action).Element(Env + "Body").Elements().Single();

            Assert.Equal(Tptz + "GetNodes", body.Name);
            Assert.Empty(body.Elements());
        }

        [Fact]
        public void GetNodesResponseOfACameraGivesTheNodeWithItsSpacesAndPresetTours()
        {
            // One node with four supported spaces, two auxiliary commands and a preset tour
            // extension.
            var reply = OnvifWire.Reply<GetNodesResponse>(
                "<tptz:GetNodesResponse><tptz:PTZNode token=\"PTZNODETOKEN\" FixedHomePosition=\"false\"><tt:Name>PTZNODE</tt:Name>" +
                "<tt:SupportedPTZSpaces><tt:AbsolutePanTiltPositionSpace><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace</tt:URI>" +
                "<tt:XRange><tt:Min>-1</tt:Min><tt:Max>1</tt:Max></tt:XRange><tt:YRange><tt:Min>-1</tt:Min><tt:Max>1</tt:Max></tt:YRange></tt:AbsolutePanTiltPositionSpace>" +
                "<tt:AbsoluteZoomPositionSpace><tt:URI>http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace</tt:URI>" +
                "<tt:XRange><tt:Min>0</tt:Min><tt:Max>1</tt:Max></tt:XRange></tt:AbsoluteZoomPositionSpace>" +
                "<tt:ContinuousPanTiltVelocitySpace><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace</tt:URI>" +
                "<tt:XRange><tt:Min>-1</tt:Min><tt:Max>1</tt:Max></tt:XRange><tt:YRange><tt:Min>-1</tt:Min><tt:Max>1</tt:Max></tt:YRange></tt:ContinuousPanTiltVelocitySpace>" +
                "<tt:PanTiltSpeedSpace><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace</tt:URI>" +
                "<tt:XRange><tt:Min>0</tt:Min><tt:Max>1</tt:Max></tt:XRange></tt:PanTiltSpeedSpace></tt:SupportedPTZSpaces>" +
                "<tt:MaximumNumberOfPresets>255</tt:MaximumNumberOfPresets><tt:HomeSupported>true</tt:HomeSupported>" +
                "<tt:AuxiliaryCommands>tt:Wiper|On</tt:AuxiliaryCommands><tt:AuxiliaryCommands>tt:Wiper|Off</tt:AuxiliaryCommands>" +
                "<tt:Extension><tt:SupportedPresetTour><tt:MaximumNumberOfPresetTours>8</tt:MaximumNumberOfPresetTours>" +
                "<tt:PTZPresetTourOperation>Start</tt:PTZPresetTourOperation><tt:PTZPresetTourOperation>Stop</tt:PTZPresetTourOperation>" +
                "</tt:SupportedPresetTour></tt:Extension></tptz:PTZNode></tptz:GetNodesResponse>",
                Action + "Response");

            // `Single` also asserts that exactly one node was read.
            var node = reply.PTZNode.Single();
            Assert.Equal("PTZNODETOKEN", node.token);
            Assert.Equal("PTZNODE", node.Name);
            // The attribute is present with the value false, so the Specified flag must be true
            // while the value is false. That separates a sent false from an absent attribute.
            Assert.True(node.FixedHomePositionSpecified);
            Assert.False(node.FixedHomePosition);
            Assert.Equal(255, node.MaximumNumberOfPresets);
            Assert.True(node.HomeSupported);
            // Repeated AuxiliaryCommands elements become one array in document order, and their
            // text is kept unparsed.
            Assert.Equal(new[] { "tt:Wiper|On", "tt:Wiper|Off" }, node.AuxiliaryCommands);
            var spaces = node.SupportedPTZSpaces;
            // Each kind of space deserializes as an array, and the sample holds one of each, hence
            // `Single`.
            Assert.Equal("http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace", spaces.AbsolutePanTiltPositionSpace.Single().URI);
            // Range bounds are floats, so the text -1 reads as `-1f`.
            Assert.Equal(-1f, spaces.AbsolutePanTiltPositionSpace.Single().XRange.Min);
            Assert.Equal(1f, spaces.AbsoluteZoomPositionSpace.Single().XRange.Max);
            Assert.Equal(-1f, spaces.ContinuousPanTiltVelocitySpace.Single().YRange.Min);
            Assert.Equal(1f, spaces.PanTiltSpeedSpace.Single().XRange.Max);
            // The preset tour limit sits under Extension then SupportedPresetTour.
            Assert.Equal(8, node.Extension.SupportedPresetTour.MaximumNumberOfPresetTours);
            // Repeated operation elements become an enum array in document order: Start, then
            // Stop.
            Assert.Equal(new[] { PTZPresetTourOperation.Start, PTZPresetTourOperation.Stop }, node.Extension.SupportedPresetTour.PTZPresetTourOperation);
        }
    }
}
