/*
 * Creates a profile on the device, deletes it by its token, and then lists the profiles to confirm
 * that the token is gone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    class CreateDeleteProfileTest : ITest
    {

        public string Name => "Create And Delete Profile";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public Profile Profile { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // The created profile stays in Profile after deletion, so GetData can still report
                // it.
                Profile = await device.deviceHandler.DeviceProvider.CreateProfile("JalnobexCreateProfile", null);
                if(Profile is null)
                    throw new Exception($"CreateProfile return null profile");


                await device.deviceHandler.DeviceProvider.DeleteProfile(Profile.Token);
                var profiles = await device.deviceHandler.DeviceProvider.GetProfiles();
                // A null profile list counts as the profile being gone; only a listed entry with
                // the same token fails the test.
                if (!(profiles?.FirstOrDefault(x => x.Token == Profile.Token) is null))
                    throw new Exception($"Device didn't delete profile (token:{Profile.Token})");

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => Profile.ToJson();
    }
}
