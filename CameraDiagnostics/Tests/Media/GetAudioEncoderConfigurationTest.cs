/*
 * Fetches one audio encoder configuration by token. The token comes from the first configuration
 * in the loaded device data. The test passes when the device returns a non-null configuration for
 * that token.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    class GetAudioEncoderConfigurationTest : ITest
    {
        public string Name => "Get Audio Encoder Configuration";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioEncoderConfiguration Configuration { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // Only the first configuration is checked; an empty list throws just below.
                var selectedConfig = deviceData.AudioEncoderConfigurations.FirstOrDefault();
                if (selectedConfig is null)
                    throw new Exception("Device didn't return any AudioEncoderConfiguration");

                // The configuration returned here is what GetData serializes.
                Configuration = await device.deviceHandler.DeviceProvider
                    .GetAudioEncoderConfiguration(selectedConfig.Token);

                if(Configuration is null)
                    throw new Exception($"GetAudioEncoderConfiguration failed token:{selectedConfig.Token}");

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => Configuration.ToJson();
    }
}
