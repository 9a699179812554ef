/*
 * Checks that a PTZ device can move to a stored preset. After confirming a PTZ address and finding
 * the first profile with a PTZ configuration, it lists that profile's presets, moves to the first
 * one and keeps it in Preset for GetData. Any exception ends the test with its message in Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Configurations.Config;

using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [Preset]
    class GoToPresetTest : ITest
    {
        public string Name => "Go To Preset";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public PTZPreset Preset { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                if (String.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");

                var provider = device.GetPtzProvider();


                var data = await device.LoadDeviceData();
                var profile = data.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                    throw new Exception("There is no profile with PTZ configuration");

                var presets = await provider.GetPTZPresets(profile.Token);

                // A null or empty list fails the test, as there is no preset to move to.
                if (presets == null || !presets.Any())
                    throw new Exception("GetPTZPresets failed devie didn't return any preset");

                Preset = presets.First();

                // Awaited, so an error the device returns is reported by this test.
                await provider.GotoPreset(Preset.PresetToken, profile.Token);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        /// <summary>
        /// Preset is null when StartTest has not run or failed before a preset was chosen.
        /// </summary>
        public string GetData()
        {
            return Preset.ToJson();
        }
    }
}
