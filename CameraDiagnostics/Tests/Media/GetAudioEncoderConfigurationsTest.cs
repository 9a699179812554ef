/*
 * Lists the device's audio encoder configurations and passes when at least one is returned.
 * GetData serializes the array as received.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    class GetAudioEncoderConfigurationsTest : ITest
    {
        public string Name => "Get Audio Encoder Configurations";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioEncoderConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Configurations = await device.deviceHandler.DeviceProvider.GetAudioEncoderConfigurations();
                // A null array and an empty array both count as failure.
                if(Configurations is null || !Configurations.Any())
                    throw new Exception("GetAudioEncoderConfigurations didn't return any config");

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
