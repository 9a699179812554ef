/*
 * Fetches every video source configuration from the device and passes when the array is non-null
 * and non-empty. The array is stored in Configurations either way, and GetData returns it as JSON.
 * Mandatory reports true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoSourceConfigurationsTest : ITest
    {
        public string Name => "Get Video Source Configurations";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public VideoSourceConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.Configurations = await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurations();
                // The null case and the empty case throw the same message, so Error does not tell
                // them apart.
                if (this.Configurations == null || this.Configurations.Any() == false)
                {
                    throw new Exception($"GetVideoSourceConfigurations didn't return any config");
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
