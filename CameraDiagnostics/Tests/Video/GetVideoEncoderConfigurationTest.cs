/*
 * Takes the first video encoder configuration from the device's loaded data and fetches it again
 * by token. The test passes when the device returns a non-null configuration, and Mandatory
 * reports true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoEncoderConfigurationTest : ITest
    {
        public string Name => "Get Video Encoder Configuration";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public VideoEncoderConfiguration Configuration { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // A null VideoEncoderConfigurations list makes FirstOrDefault throw
                // ArgumentNullException, which ends up in Error. An empty list yields null and
                // produces the explicit message below.
                var selectedConfig = deviceData.VideoEncoderConfigurations.FirstOrDefault();
                if (selectedConfig == null)
                {
                    throw new Exception("Device didn't return any VideoEncoderConfiguration");
                }
                // The token of the fetched object is not compared with the request, so any
                // non-null answer counts.
                Configuration = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfiguration(selectedConfig.Token);
                if (Configuration == null)
                {
                    throw new Exception($"GetVideoEncoderConfiguration failed token:{selectedConfig.Token}");
                }
                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return this.Configuration.ToJson();
        }
    }
}
