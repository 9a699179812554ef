/*
 * Picks the first profile from the device's loaded data, fetches that profile again by its token
 * and checks that the device answers with the same profile. The test succeeds only when a profile
 * exists, the fetch returns non-null and the tokens match. Otherwise the reason is stored in
 * Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    internal class GetProfileTest : ITest
    {
        public string Name => "Get Profile";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public Profile Profile { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // A null Profiles list makes FirstOrDefault throw ArgumentNullException. The catch
                // records it in Error, the same as the explicit checks.
                var selectedProf = deviceData.Profiles.FirstOrDefault();
                if (selectedProf == null)
                {
                    throw new Exception("Device don't have any profile");
                }

                Profile = await device.deviceHandler.DeviceProvider.GetProfile(selectedProf.Token);
                if (Profile == null)
                {
                    throw new Exception($"GetProfile failed devie didn't return the profile (token:{selectedProf.Token})");
                }
                // The tokens are compared with ordinal string equality, so a device answering
                // "Profile_1" to a request for "profile_1" fails.
                if (Profile.Token != selectedProf.Token)
                {
                    throw new Exception($"Device didn't return the requested profile (request token: {selectedProf.Token}, result token:{Profile.Token})");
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
            return Profile.ToJson();
        }
    }
}
