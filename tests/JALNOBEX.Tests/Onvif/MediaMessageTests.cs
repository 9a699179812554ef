/*
 * Checks the media service's GetProfiles message on the wire. The request is written through
 * `OnvifWire.Request` and must carry an empty body element. A sample camera reply holding one
 * profile is read back through `OnvifWire.Reply`. The tests then walk the typed profile: its
 * attributes, its source bounds, its encoder's resolution, rate control, H264 and multicast
 * settings, and its PTZ node token.
 */
using System.Linq;
using System.Xml.Linq;
using JALNOBEX.Onvif.Contract.Types;
using Xunit;

namespace JALNOBEX.Tests.Onvif
{
    public class MediaMessageTests
    {
        private static readonly XNamespace Trt = "http://www.onvif.org/ver10/media/wsdl";
        private static readonly XNamespace Env = OnvifWire.Soap12;
        /// <summary>
        /// The reply action used below is this value with "Response" appended.
        /// </summary>
        private const string Action = "http://www.onvif.org/ver10/media/wsdl/GetProfiles";

        [Fact]
        public void GetProfilesIsWrittenAsAnEmptyTrtGetProfiles()
        {
            // The request takes no arguments, so its body is a lone GetProfiles element with no
            // children.
            var body = OnvifWire.Request(new GetProfilesRequest(), Action).Element(Env + "Body").Elements().Single();

            Assert.Equal(Trt + "GetProfiles", body.Name);
            Assert.Empty(body.Elements());
        }

        [Fact]
        public void GetProfilesResponseOfACameraGivesTheProfileWithItsConfigurations()
        {
            // One profile with source, encoder and PTZ configurations, as a camera sends it.
            var reply = OnvifWire.Reply<GetProfilesResponse>(
                "<trt:GetProfilesResponse><trt:Profiles fixed=\"true\" token=\"Profile_1\"><tt:Name>mainStream</tt:Name>" +
                "<tt:VideoSourceConfiguration token=\"VideoSourceToken\"><tt:Name>VideoSourceConfig</tt:Name><tt:UseCount>2</tt:UseCount>" +
                "<tt:SourceToken>VideoSource_1</tt:SourceToken><tt:Bounds x=\"0\" y=\"0\" width=\"1920\" height=\"1080\"></tt:Bounds></tt:VideoSourceConfiguration>" +
                "<tt:VideoEncoderConfiguration token=\"VideoEncoderToken_1\"><tt:Name>VideoEncoder_1</tt:Name><tt:UseCount>1</tt:UseCount>" +
                "<tt:Encoding>H264</tt:Encoding><tt:Resolution><tt:Width>1920</tt:Width><tt:Height>1080</tt:Height></tt:Resolution>" +
                "<tt:Quality>5</tt:Quality><tt:RateControl><tt:FrameRateLimit>25</tt:FrameRateLimit><tt:EncodingInterval>1</tt:EncodingInterval>" +
                "<tt:BitrateLimit>4096</tt:BitrateLimit></tt:RateControl><tt:H264><tt:GovLength>50</tt:GovLength><tt:H264Profile>Main</tt:H264Profile></tt:H264>" +
                "<tt:Multicast><tt:Address><tt:Type>IPv4</tt:Type><tt:IPv4Address>239.0.0.1</tt:IPv4Address></tt:Address><tt:Port>8860</tt:Port>" +
                "<tt:TTL>128</tt:TTL><tt:AutoStart>false</tt:AutoStart></tt:Multicast><tt:SessionTimeout>PT5S</tt:SessionTimeout></tt:VideoEncoderConfiguration>" +
                "<tt:PTZConfiguration token=\"PTZToken\"><tt:Name>PTZ</tt:Name><tt:UseCount>2</tt:UseCount><tt:NodeToken>PTZNODETOKEN</tt:NodeToken>" +
                "<tt:DefaultContinuousPanTiltVelocitySpace>http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace</tt:DefaultContinuousPanTiltVelocitySpace>" +
                "<tt:DefaultPTZTimeout>PT5S</tt:DefaultPTZTimeout></tt:PTZConfiguration>" +
                "</trt:Profiles></trt:GetProfilesResponse>",
                Action + "Response");

            // `Single` also asserts that exactly one profile was read.
            var profile = reply.Profiles.Single();
            // The token and fixed attributes land on lower-case members. `fixed` is a C# keyword,
            // so its member is written `@fixed`.
            Assert.Equal("Profile_1", profile.token);
            Assert.Equal("mainStream", profile.Name);
            Assert.True(profile.@fixed);
            Assert.Equal("VideoSource_1", profile.VideoSourceConfiguration.SourceToken);
            // Bounds values come from attributes on the Bounds element, not from child elements.
            Assert.Equal(1080, profile.VideoSourceConfiguration.Bounds.height);
            var encoder = profile.VideoEncoderConfiguration;
            Assert.Equal("VideoEncoderToken_1", encoder.token);
            // The Encoding text H264 must map onto the enum member of the same name.
            Assert.Equal(VideoEncoding.H264, encoder.Encoding);
            Assert.Equal(1920, encoder.Resolution.Width);
            // Rate control values read as integers: a frame rate limit of 25 and a bitrate limit
            // of 4096.
            Assert.Equal(25, encoder.RateControl.FrameRateLimit);
            Assert.Equal(4096, encoder.RateControl.BitrateLimit);
            Assert.Equal(H264Profile.Main, encoder.H264.H264Profile);
            Assert.Equal(50, encoder.H264.GovLength);
            // The multicast address is nested two levels deep, under Multicast then Address.
            Assert.Equal("239.0.0.1", encoder.Multicast.Address.IPv4Address);
            // The PTZ configuration is read in the same profile after the encoder, and its node
            // token is kept.
            Assert.Equal("PTZNODETOKEN", profile.PTZConfiguration.NodeToken);
        }
    }
}
