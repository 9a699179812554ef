/*
 * Removes the PTZ configuration from a profile and then tries to re-add it, using the sequence in
 * RemoveTestBase and supplying the PTZ-specific device calls.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class RemovePTZConfigurationTest : RemoveTestBase
    {
        public override string Name => "Remove PTZ Configuration";

        protected override Task AddCompatibleConfig(Profile profile, string compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddPTZConfiguration(profile.Token, compatibleConfig);
        }

        protected override Profile GetSelectedProfile(Profile[] profiles)
        {
            // Returns null for a null array or when no profile has a PTZ configuration.
            return profiles?.FirstOrDefault(x => x.PTZConfiguration != null);
        }

        protected override Task RemoveCompatibleConfig(Profile profile)
        {
            return device.deviceHandler.DeviceProvider.RemovePTZConfiguration(profile.Token);
        }

        protected override string GetConfigToken(Profile profile)
        {
            // The token comes from ConfigToken rather than Token. If it is null or empty, the base
            // class fails before anything is removed.
            return profile.PTZConfiguration.ConfigToken;
        }
    }
}
