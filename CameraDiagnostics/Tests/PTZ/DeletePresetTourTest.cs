/*
 * Checks that a camera can delete a preset tour. It confirms PTZ support and finds the first
 * profile with a PTZ configuration. It then fetches that profile's tours and removes the first
 * one. A failure at any step is caught, its message is stored in Error, and Succeeded stays false.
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
    class DeletePresetTourTest : ITest
    {
        [PresetTour]
        public string Name => "Delete Preset Tour";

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

                // The null-conditional sends a null tour list into the same failure as an empty
                // one.
                this.Tour = tours?.FirstOrDefault();

                if (Tour == null)
                {
                    throw new Exception("GetPresetTours failed devie didn't return any tour");
                }

                // Unlike RemovePreset, this call takes the profile token first and the tour token
                // second.
                await ptzProvider.RemovePresetTour(profile.Token, Tour.Token);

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
