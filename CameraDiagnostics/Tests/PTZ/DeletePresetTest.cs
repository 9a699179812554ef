/*
 * Checks that a camera can delete a PTZ preset. It removes the first preset listed for the first
 * media profile that has a PTZ configuration. The device must already hold at least one stored
 * preset. Errors from any step are caught, and their message is kept in Error.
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
    class DeletePresetTest : ITest
    {
        public string Name => "Delete Preset";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZPreset Preset { get; private set; }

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

                var profile = deviceData.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                {
                    throw new Exception("There is no profile with PTZ configuration");
                }

                var presets = await ptzProvider.GetPTZPresets(profile.Token);

                // A null or empty list fails the test, since there is nothing to delete.
                if (presets == null || !presets.Any())
                {
                    throw new Exception("GetPTZPresets failed devie didn't return any preset");
                }

                // The chosen preset is kept in Preset so GetData can report which one was removed.
                this.Preset = presets.First();

                await ptzProvider.RemovePreset(Preset.PresetToken, profile.Token);

                // This line is reached only when RemovePreset completes without throwing.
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
            return Preset.ToJson();
        }
    }
}
