/*
 * Lists the device's audio sources and passes when the call returns a non-null array. GetData
 * serializes that array.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    public class GetAudioSourcesTest : ITest
    {
        public string Name => "Get Audio Sources";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioSource[] Sources { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Sources = await device.deviceHandler.DeviceProvider.GetAudioSources();
                // Only a null result fails; an empty array still passes.
                if(Sources is null)
                    throw new Exception("GetAudioSources failed devie didn't return any sources");

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => Sources.ToJson();
    }
}
