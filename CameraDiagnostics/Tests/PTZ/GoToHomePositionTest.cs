/*
 * Checks that a PTZ-capable device accepts a move to its home position. It loads the device data,
 * takes the first profile that has a PTZ configuration and sends the home move for that profile's
 * token. Any exception, including those raised for missing PTZ support or a missing profile, is
 * caught and its message stored in Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Configurations.Config;

using JALNOBEX.NVR.Types.Extensions;

namespace CameraDiagnostics.Tests.PTZ
{
    [Preset]
    class GoToHomePositionTest : ITest
    {
        public string Name => "Go To Home Position";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // An empty PTZ service address counts as no PTZ support.
                if (String.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");

                var provider = device.GetPtzProvider();

                var data = await device.LoadDeviceData();
                var profile = data.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                    throw new Exception("There is no profile with PTZ configuration");

                // The call is awaited, so a success here means the device completed the request
                // without an error.
                await provider.GotoHomePosition(profile.Token);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            // Stays false after any exception, since the flag is set only after the move returns.
            return Succeeded;
        }

        public string GetData()
        {
            return null;
        }
    }
}
