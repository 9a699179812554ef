/*
 * Requests audio source configuration options with null for both arguments. The test passes only
 * when the result lists at least one available input token.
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
    class GetAudioSourceConfigurationOptionsTest : ITest
    {
        public string Name => "Get Audio Source Configuration Options";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public string[] InputTokensAvailable { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var res = await device.deviceHandler.DeviceProvider.GetAudioSourceConfigurationOptions(null, null);
                // A null response leaves the token array null.
                InputTokensAvailable = res?.InputTokensAvailable;
                // A null or empty array is a failure without an exception, so Error keeps whatever
                // value it already had.
                if (!(InputTokensAvailable is null) && InputTokensAvailable.Any())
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

        public string GetData() => InputTokensAvailable.ToJson();
    }
}
