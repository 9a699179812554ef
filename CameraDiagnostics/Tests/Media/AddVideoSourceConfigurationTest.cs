/*
 * Adds a video source configuration to the profile chosen by AddBaseTest, taken from those the
 * device lists as compatible with that profile's token.
 */
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Media
{
    class AddVideoSourceConfigurationTest : AddBaseTest<VideoSourceConfiguration>
    {
        public override string Name => "Add Video Source Configuration";

        protected override Task AddCompatibleConfig(Profile profile, VideoSourceConfiguration compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddVideoSourceConfiguration(profile.Token, compatibleConfig.Token);
        }

        protected override async Task<VideoSourceConfiguration> GetCompatibleConfig(Profile profile)
        {
            var configurations = await device.deviceHandler.DeviceProvider.GetCompatibleVideoSourceConfigurations(profile.Token);
            // Returns null when the device lists nothing, or only the source already set on the
            // profile, and the base test then fails with its message.
            return configurations?.FirstOrDefault(x => x.Token != profile.VideoSourceConfiguration?.Token);
        }
    }
}
