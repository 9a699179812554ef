/*
 * Removes the video encoder configuration from a profile and then tries to re-add it.
 * RemoveTestBase drives the steps, and this class supplies the encoder-specific calls.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class RemoveVideoEncoderConfigurationTest : RemoveTestBase
    {
        public override string Name => "Remove Video Encoder Configuration";

        protected override Task AddCompatibleConfig(Profile profile, string compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(profile.Token, compatibleConfig);
        }

        protected override Profile GetSelectedProfile(Profile[] profiles)
        {
            // Returns null for a null array or when no non-fixed profile has a video encoder
            // configuration, and the base class treats that as a failure.
            return profiles?.FirstOrDefault(x => x.VideoEncoderConfiguration != null);
        }

        protected override Task RemoveCompatibleConfig(Profile profile)
        {
            return device.deviceHandler.DeviceProvider.RemoveVideoEncoderConfiguration(profile.Token);
        }

        protected override string GetConfigToken(Profile profile)
        {
            // An empty token here stops the test before the removal call.
            return profile.VideoEncoderConfiguration.Token;
        }
    }
}
