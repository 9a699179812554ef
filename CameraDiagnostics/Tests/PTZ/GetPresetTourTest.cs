/*
 * Checks that the device can return a single preset tour by token. It confirms PTZ support and
 * takes the first profile with a PTZ configuration. It lists that profile's tours to obtain a
 * token, then asks for that tour on its own. A device with no tours fails before the single lookup
 * runs.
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
    class GetPresetTourTest : ITest
    {
        public string Name => "Get Preset Tour";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PresetTour Tour { get; private set; }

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

                var tours = await ptzProvider.GetPresetTours(profile.Token);

                // A null or empty list stops the test, since there is no tour token to request.
                if (tours == null || !tours.Any())
                {
                    throw new Exception("GetPresetTours failed devie didn't return any tours");
                }

                string tourToken = tours.First().Token;

                // The tour is fetched again by profile and tour token rather than reused from the
                // list, so this lookup is what decides the result.
                Tour = await ptzProvider.GetPresetTour(profile.Token, tourToken);

                // Null from the single lookup fails the test even though the list held the tour.
                if (Tour == null)
                {
                    throw new Exception("GetPresetTour failed devie return null");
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
            return Tour.ToJson();
        }
    }
}
