/*
 * Checks that the device reports at least one stored PTZ preset for the first media profile
 * carrying a PTZ configuration. It confirms a PTZ address exists and loads device data to find
 * that profile. It then asks the PTZ provider for the profile's presets and keeps them in Presets
 * for GetData.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [Preset]
    class GetPresetsTest : ITest
    {
        public string Name => "Get Presets";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZPreset[] Presets { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                if (string.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                {
                    throw new Exception("PTZ is not supported");
                }

                var ptzProvider = device.GetPtzProvider();

                var deviceData = await device.LoadDeviceData();

                // FirstOrDefault picks the first matching profile in the device's order, and other
                // PTZ profiles are not tried.
                var profile = deviceData.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                {
                    throw new Exception("There is no profile with PTZ configuration");
                }

                Presets = await ptzProvider.GetPTZPresets(profile.Token);

                // A device with PTZ but no saved presets fails here, as does a null reply.
                if (Presets == null || !Presets.Any())
                {
                    throw new Exception("GetPTZPresets failed devie didn't return any preset");
                }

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
            return Presets.ToJson();
        }    
    }
}
