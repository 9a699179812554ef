/*
 * Removes the video source configuration from a profile and then tries to re-add it, filling in
 * the source-specific calls for the sequence in RemoveTestBase.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class RemoveVideoSourceConfigurationTest : RemoveTestBase
    {
        public override string Name => "Remove Video Source Configuration";

        protected override Task AddCompatibleConfig(Profile profile, string compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddVideoSourceConfiguration(profile.Token, compatibleConfig);
        }

        protected override Profile GetSelectedProfile(Profile[] profiles)
        {
            // Returns null for a null array or when no non-fixed profile has a video source
            // configuration, and the base class turns that into an error.
            return profiles?.FirstOrDefault(x => x.VideoSourceConfiguration != null);
        }

        protected override Task RemoveCompatibleConfig(Profile profile)
        {
            return device.deviceHandler.DeviceProvider.RemoveVideoSourceConfiguration(profile.Token);
        }

        protected override string GetConfigToken(Profile profile)
        {
            // Read before removal, so the same token can be handed back to
            // AddVideoSourceConfiguration afterwards.
            return profile.VideoSourceConfiguration.Token;
        }
    }
}
