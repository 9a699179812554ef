/*
 * Adds a video encoder configuration to the profile chosen by AddBaseTest, taken from those the
 * device lists as compatible with that profile.
 */
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class AddVideoEncoderConfigurationTest : AddBaseTest<VideoEncoderConfiguration>
    {
        public override string Name => "Add Video Encoder Configuration";

        protected override Task AddCompatibleConfig(Profile profile, VideoEncoderConfiguration compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(profile.Token, compatibleConfig.Token);
        }

        protected override async Task<VideoEncoderConfiguration> GetCompatibleConfig(Profile profile)
        {
            var configs = await device.deviceHandler.DeviceProvider.GetCompatibleVideoEncoderConfigurations(profile.Token);
            // Skips the encoder already on the profile; with none attached, the comparison is
            // against null and the first listed one is taken.
            return configs?.FirstOrDefault(x => x.Token != profile.VideoEncoderConfiguration?.Token);
        }
    }
}
