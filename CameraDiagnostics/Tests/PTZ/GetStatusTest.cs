/*
 * Checks that the device reports a PTZ status for the first media profile with a PTZ
 * configuration, after confirming a PTZ address exists. The status is kept in Status for GetData
 * to serialise as JSON. Any exception's message goes to Error, and Succeeded is left false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    class GetStatusTest : ITest
    {
        public string Name => "Get Status Test";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZStatus Status { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // A null or empty PTZ address ends the test before a provider or device data is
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

                Status = await ptzProvider.GetStatus(profile.Token);

                // Only a null status fails. The status contents are not checked.
                if (Status == null)
                {
                    throw new Exception("GetStatus failed devie return null");
                }

                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }

            // Succeeded turns true only after every check passes, so returning it reports the
            // outcome.
            return Succeeded;
        }

        public string GetData()
        {
            return Status.ToJson();
        }
    }
}
