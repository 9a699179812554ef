/*
 * Fetches one audio source configuration by token. The token comes from the first audio source
 * configuration in the loaded device data. The test passes when the device returns a non-null
 * configuration for it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    class GetAudioSourceConfigurationTest : ITest
    {
        public string Name => "Get Audio Source Configuration";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioSourceConfiguration Configuration { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // Only the first entry is used; an empty list throws just below.
                var selectedConfig = deviceData.AudioSourceConfiguration.FirstOrDefault();
                if (selectedConfig is null)
                    throw new Exception("Device didn't return any AudioSourceConfiguration");

                // The result is what GetData serializes.
                Configuration = await device.deviceHandler.DeviceProvider
                    .GetAudioSourceConfiguration(selectedConfig.Token);

                if(Configuration is null)
                    throw new Exception($"GetAudioSourceConfiguration failed token:{selectedConfig.Token}");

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
