/*
 * Checks that a PTZ device can update an existing preset in place. It finds the first profile with
 * a PTZ configuration, takes the first preset the device lists, saves it again under its own name
 * and token, and fails unless the device returns that same token. Errors are caught and their
 * message kept in Error.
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
    class UpdatePresetTest : ITest
    {
        public string Name => "Update Preset";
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

                if (presets == null || !presets.Any())
                    throw new Exception("GetPTZPresets failed devie didn't return any preset");

                Preset = presets.First();


                // The existing name and token are sent back, so the call targets the same preset.
                var newToken = await  provider.SetPreset(Preset.PresetName, Preset.PresetToken, profile.Token);

                // For example, a preset with token 3 answered with token 4 fails, and the message
                // shows 4.
                if(newToken != Preset.PresetToken)
                    throw new Exception($"Device return different token:{newToken}");
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return Preset.ToJson();
        }
    }
}
