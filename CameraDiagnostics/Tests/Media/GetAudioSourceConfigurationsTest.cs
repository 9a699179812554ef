/*
 * Lists the device's audio source configurations and passes when the array is non-null and
 * non-empty. GetData serializes whatever was received.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    class GetAudioSourceConfigurationsTest : ITest
    {
        public string Name => "Get Audio Source Configurations";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioSourceConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Configurations = await device.deviceHandler.DeviceProvider.GetAudioSourceConfigurations();
                // A null array and an empty array both fail the test.
                if(Configurations is null || !Configurations.Any())
                    throw new Exception("GetAudioSourceConfigurations didn't return any config");

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => Configurations.ToJson();
    }
}
