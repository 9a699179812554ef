/*
 * Takes the first video source configuration from the device's loaded data and fetches it again by
 * token. The test passes when the device returns a non-null configuration, and Mandatory reports
 * true.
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
    internal class GetVideoSourceConfigurationTest : ITest
    {
        public string Name => "Get Video Source Configuration";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        /// <summary>
        /// Holds the fetched configuration, which GetData serializes.
        /// </summary>
        public JALNOBEX.Common.Types.VideoSourceConfiguration Configuration { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // A null VideoSourceConfigurations list throws ArgumentNullException inside
                // FirstOrDefault, which is caught below. An empty list yields null and produces
                // the explicit message.
                var selectedConfig = deviceData.VideoSourceConfigurations.FirstOrDefault();
                if (selectedConfig == null)
                {
                    throw new Exception("Device didn't return any VideoSourceConfiguration");
                }
                Configuration = await device.deviceHandler.DeviceProvider.GetVideoSourceConfiguration(selectedConfig.Token);
                if (Configuration == null)
                {
                    throw new Exception($"GetVideoSourceConfiguration failed token:{selectedConfig.Token}");
                }
                // No field of the returned configuration is compared with the one that was
                // selected.
                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return this.Configuration.ToJson();
        }
    }
}
