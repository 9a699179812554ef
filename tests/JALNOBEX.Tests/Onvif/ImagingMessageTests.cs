/*
 * Checks GetImagingSettings, an operation with a plain parameter rather than a message contract.
 * Both directions go through the client formatter that `OnvifWire.Formatter` takes from a channel
 * factory for the imaging contract. The request must put the video source token in the body. A
 * sample camera reply must deserialize into settings whose enums, float values and Specified flags
 * come out as the camera sent them.
 */
using System.Linq;
using System.ServiceModel.Channels;
using System.Xml.Linq;
using JALNOBEX.Onvif.Contract.Imaging;
using JALNOBEX.Onvif.Contract.Types;
using Xunit;

namespace JALNOBEX.Tests.Onvif
{
    public class ImagingMessageTests
    {
        private static readonly XNamespace Timg = "http://www.onvif.org/ver20/imaging/wsdl";
        private static readonly XNamespace Env = OnvifWire.Soap12;

        [Fact]
        public void GetImagingSettingsIsWrittenAsTimgGetImagingSettingsWithTheVideoSourceToken()
        {
            // The formatter is taken from the client operation named "GetImagingSettings". Writing
            // and reading therefore go through the same serializer setup the clients use.
            var formatter = OnvifWire.Formatter<AsyncImagingPortContract>("GetImagingSettings");

            // The single argument is the video source token. The message is written as SOAP 1.2
            // with WS-Addressing 1.0 and parsed back into XML to inspect the body.
            var body = OnvifWire.Text(formatter.SerializeRequest(MessageVersion.Soap12WSAddressing10, new object[] { "VideoSource_1" }))
                .Element(Env + "Body").Elements().Single();

            Assert.Equal(Timg + "GetImagingSettings", body.Name);
            Assert.Equal(Timg + "VideoSourceToken", body.Elements().Single().Name);
            Assert.Equal("VideoSource_1", body.Elements().Single().Value);
        }

        [Fact]
        public void GetImagingSettingsResponseOfACameraGivesTheSettingsTheProviderConverts()
        {
            var formatter = OnvifWire.Formatter<AsyncImagingPortContract>("GetImagingSettings");

            // The `object[1]` receives any out parameters of the one-argument operation. `Result`
            // unwraps the `Task` result when the contract's operation is asynchronous.
            var settings = OnvifWire.Result<ImagingSettings20>(formatter.DeserializeReply(OnvifWire.Envelope(
                "<timg:GetImagingSettingsResponse><timg:ImagingSettings>" +
                "<tt:BacklightCompensation><tt:Mode>OFF</tt:Mode></tt:BacklightCompensation>" +
                "<tt:Brightness>50</tt:Brightness><tt:ColorSaturation>55</tt:ColorSaturation><tt:Contrast>60</tt:Contrast>" +
                "<tt:Exposure><tt:Mode>AUTO</tt:Mode><tt:MinExposureTime>10</tt:MinExposureTime><tt:MaxExposureTime>40000</tt:MaxExposureTime></tt:Exposure>" +
                "<tt:Focus><tt:AutoFocusMode>MANUAL</tt:AutoFocusMode><tt:DefaultSpeed>1</tt:DefaultSpeed></tt:Focus>" +
                "<tt:IrCutFilter>AUTO</tt:IrCutFilter><tt:Sharpness>40</tt:Sharpness>" +
                "<tt:WideDynamicRange><tt:Mode>ON</tt:Mode><tt:Level>50</tt:Level></tt:WideDynamicRange>" +
                "<tt:WhiteBalance><tt:Mode>AUTO</tt:Mode></tt:WhiteBalance>" +
                "</timg:ImagingSettings></timg:GetImagingSettingsResponse>"), new object[1]));

            Assert.Equal(BacklightCompensationMode.OFF, settings.BacklightCompensation.Mode);
            // Optional value elements set their Specified flag when present, which is how a
            // brightness of 50 is told apart from no brightness.
            Assert.True(settings.BrightnessSpecified);
            Assert.Equal(50f, settings.Brightness);
            Assert.Equal(60f, settings.Contrast);
            Assert.Equal(ExposureMode.AUTO, settings.Exposure.Mode);
            // Numeric settings are floats, so 40000 reads as `40000f`.
            Assert.Equal(40000f, settings.Exposure.MaxExposureTime);
            Assert.Equal(AutoFocusMode.MANUAL, settings.Focus.AutoFocusMode);
            Assert.True(settings.IrCutFilterSpecified);
            // The IrCutFilter text AUTO maps onto the enum member of the same name.
            Assert.Equal(IrCutFilterMode.AUTO, settings.IrCutFilter);
            Assert.Equal(WideDynamicMode.ON, settings.WideDynamicRange.Mode);
            Assert.Equal(50f, settings.WideDynamicRange.Level);
            Assert.Equal(WhiteBalanceMode.AUTO, settings.WhiteBalance.Mode);
        }
    }
}
