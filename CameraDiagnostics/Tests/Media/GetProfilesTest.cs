/*
 * Fetches the full profile list straight from the device. The test fails when the list is null or
 * when two profiles share a token, and an empty array passes. The fetched array stays in Profiles
 * whether or not the checks pass, and GetData returns it as JSON.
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
    internal class GetProfilesTest : ITest
    {
        public string Name => "Get Profiles";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public Profile[] Profiles { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.Profiles = await device.deviceHandler.DeviceProvider.GetProfiles();
                if (this.Profiles == null)
                {
                    throw new Exception($"GetProfilse failed devie didn't return any profile");
                }

                // Groups the profiles by token and keeps only groups with more than one member.
                // For tokens A, B, A the query yields one entry {A, 2}, so the message names A.
                // The query is lazy and is evaluated again for both Any and First.
                var duplicateProfileTokens = this.Profiles
                             .GroupBy(x => x.Token)
                             .Select(y => new
                             {
                                 Token = y.Key,
                                 Count = y.Count()
                             })
                             .Where(p => p.Count > 1);
                if (duplicateProfileTokens.Any())
                {
                    throw new Exception($"Error device return 2 profiles with the same token:{duplicateProfileTokens.First().Token}");
                }

                this.Succeeded = true;
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.Profiles.ToJson();
        }
    }
}
