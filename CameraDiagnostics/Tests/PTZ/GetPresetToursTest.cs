/*
 * Checks that the device lists at least one preset tour for the first media profile with a PTZ
 * configuration, after confirming the device has a PTZ address. The tours are kept in Tours for
 * GetData to serialise. Every failure, including a null or empty list, ends in the catch block,
 * which copies the message to Error.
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
    class GetPresetToursTest : ITest
    {
        public string Name => "Get Preset Tours";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PresetTour[] Tours { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // A null or empty PTZ address means no PTZ service, so the provider is never
                // requested.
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

                // Tours are looked up by the media profile's token.
                Tours = await ptzProvider.GetPresetTours(profile.Token);

                if (Tours == null || !Tours.Any())
                {
                    throw new Exception("GetStatus failed devie didn't return any tours");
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
            return Tours.ToJson();
        }
    }
}
