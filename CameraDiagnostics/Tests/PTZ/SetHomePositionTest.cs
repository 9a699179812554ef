/*
 * Checks that a PTZ device accepts storing a home position. It requires a non-empty PTZ address,
 * picks the first profile with a PTZ configuration and sends the set-home request for that
 * profile. Any exception is caught and its message kept in Error, leaving Succeeded false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Configurations.Config;

using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [Preset]
    class SetHomePositionTest : ITest
    {
        public string Name => "Set Home Position";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // An empty PTZ address means the device offers no PTZ service.
                if (String.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");

                var provider = device.GetPtzProvider();

                var data = await device.LoadDeviceData();
                var profile = data.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                    throw new Exception("There is no profile with PTZ configuration");

                // Awaited, so Succeeded reflects that the call completed.
                await provider.SetHomePosition(profile.Token);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        /// <summary>
        /// No data is recorded for this test, so callers get null.
        /// </summary>
        public string GetData()
        {
            return null;
        }
    }
}
