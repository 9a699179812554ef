/*
 * Fetches all video encoder configurations from the device and passes when the array is non-null
 * and holds at least one entry. The array stays in Configurations even when it is empty, so
 * GetData serializes exactly what the device sent. Mandatory reports true.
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
    internal class GetVideoEncoderConfigurationsTest : ITest
    {
        public string Name => "Get Video Encoder Configurations";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public VideoEncoderConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.Configurations = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurations();
                // An empty array fails here, whereas GetProfilesTest accepts an empty profile
                // list.
                if (this.Configurations == null || this.Configurations.Any()==false)
                {
                    throw new Exception($"GetVideoEncoderConfigurations didn't return any config");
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
            return this.Configurations.ToJson();
        }
    }
}
