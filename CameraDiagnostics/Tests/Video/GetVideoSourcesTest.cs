/*
 * Fetches the device's video sources and passes for any non-null array, including an empty one.
 * Unlike the configuration tests, having zero sources is not a failure. The array is kept in
 * Sources and serialized by GetData, and Mandatory reports true.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    public class GetVideoSourcesTest : ITest
    {
        public string Name => "Get Video Sources";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public VideoSource[] Sources { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.Sources = await device.deviceHandler.DeviceProvider.GetVideoSources();
                // Only a null answer fails here. An exception from the call is caught and its
                // message stored in Error.
                if (this.Sources == null)
                {
                    throw new Exception($"GetVideoSources failed devie didn't return any sources");
                }
                this.Succeeded = true;
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.Sources.ToJson();
        }
    }
}
