/*
 * Checks that a PTZ device can start a preset tour. It requires a PTZ address and a profile with a
 * PTZ configuration, asks for that profile's tours, keeps the first in Tour and sends the Start
 * operation for it. Failures at any step are caught and their message stored in Error.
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
    [PresetTour]
    class OperatePresetTourTest : ITest
    {
        public string Name => "Operate Preset Tour";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public PresetTour Tour { get; private set; }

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

                var tours = await provider.GetPresetTours(profile.Token);

                // A null or empty tour list leaves Tour null, which the next check turns into a
                // failure.
                Tour = tours?.FirstOrDefault();

                if (Tour == null)
                    throw new Exception("GetPresetTours failed devie didn't return any tour");

                // Only Start is sent; nothing in this test stops the tour afterwards.
                await provider.OperatePresetTour(profile.Token, Tour.Token, PTZPresetTourOperation.Start);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        /// <summary>
        /// Tour is null unless StartTest got as far as finding a tour.
        /// </summary>
        public string GetData()
        {
            return Tour.ToJson();
        }
    }
}
