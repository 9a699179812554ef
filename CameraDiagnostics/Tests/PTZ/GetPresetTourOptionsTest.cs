/*
 * Checks that the device returns preset tour options for the first media profile carrying a PTZ
 * configuration, after confirming the device has a PTZ address. The options are kept in Options so
 * GetData can serialise them. Any exception along the way sets Error and leaves Succeeded false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [PresetTour]
    class GetPresetTourOptionsTest : ITest
    {
        public string Name => "Get Preset Tour Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZPresetTourOptions Options { get; private set; }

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

                // It is the profile token, not the PTZ configuration token, that the PTZ provider
                // calls below take.
                var profile = deviceData.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                {
                    throw new Exception("There is no profile with PTZ configuration");
                }

                this.Options = await ptzProvider.GetPresetTourOptions(profile.Token, null);

                // Only a null result fails the test. The contents of the options are not
                // inspected.
                if (Options == null)
                {
                    throw new Exception("GetPresetTourOptions failed devie return null");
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
            return Options.ToJson();
        }
    }
}
