/*
 * Asks the device for audio encoder configuration options, passing null for both arguments. The
 * test passes only when at least one option comes back.
 */
using System;
using System.Text;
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
    class GetAudioEncoderConfigurationOptionsTest : ITest
    {
        public string Name => "Get Audio Encoder Configuration Options";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public AudioEncoderConfigurationOption[] Options { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var res = await device.deviceHandler.DeviceProvider.GetAudioEncoderConfigurationOptions(null, null);
                // A null response leaves Options null.
                Options = res?.Options;
                // A null or empty result ends as a failure without throwing, so Error keeps
                // whatever value it already had.
                if (!(Options is null) && Options.Any())
                {
                    Succeeded = true;
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => Options.ToJson();
    }
}
