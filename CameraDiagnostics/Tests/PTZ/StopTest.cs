/*
 * Checks that a PTZ device accepts a stop command. It requires a non-empty PTZ address, takes the
 * first profile with a PTZ configuration and sends Stop for that profile's token. Any thrown
 * exception is caught, stored as Error and leaves Succeeded false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Configurations.Config;

using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    class StopTest : ITest
    {
        public string Name => "PTZ Stop";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // An empty PTZ address stands for a device without PTZ support.
                if (String.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");

                var provider = device.GetPtzProvider();

                var data = await device.LoadDeviceData();
                var profile = data.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                    throw new Exception("There is no profile with PTZ configuration");

                // Awaited, so a device-side failure marks the test as failed.
                await provider.Stop(profile.Token);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        /// <summary>
        /// This test records no data and returns null.
        /// </summary>
        public string GetData()
        {
            return null;
        }
    }
}
