/*
 * Checks that a camera can store a PTZ preset. It confirms the device has a PTZ address, then
 * picks the first media profile carrying a PTZ configuration. It asks the device to save a preset
 * under a fixed name and reads that profile's presets back to find the returned token. Any
 * exception along the way becomes the Error text and leaves Succeeded false.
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
    public class CreatePresetTest : ITest
    {
        public string Name => "Create Preset";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZPreset Preset { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // A null or empty PTZ address means the device has no PTZ service, so the test
                // stops before asking for a provider.
                if (string.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                {
                    throw new Exception("PTZ is not supported");
                }

                var ptzProvider = device.GetPtzProvider();

                var deviceData = await device.LoadDeviceData();

                var profile = deviceData.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                {
                    throw new Exception("There is no profile with PTZ configuration");
                }

                this.Preset = new PTZPreset
                {
                    PresetName = "Preset 1"
                };

                // The token the device returns is the one the later lookup and removal use.
                Preset.PresetToken = await ptzProvider.SetPreset(Preset.PresetName, null, profile.Token);

                var presets = await ptzProvider.GetPTZPresets(profile.Token);

                // Passing needs the returned token to appear in the list. A null list fails too.
                if (presets == null || presets.All(x => x.PresetToken != Preset.PresetToken))
                {
                    throw new Exception("Error device didn't create the new preset");
                }

                // Success is set before cleanup, so a failed removal cannot undo the result, and
                // its exception is swallowed.
                this.Succeeded = true;

                try
                {
                    await ptzProvider.RemovePreset(Preset.PresetToken, profile.Token);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return Preset.ToJson();
        }
    }
}
