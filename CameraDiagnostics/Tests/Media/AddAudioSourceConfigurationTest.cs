/*
 * Specializes AddBaseTest for audio source configurations: one override picks a configuration the
 * device calls compatible with a profile, and the other attaches it to that profile by token.
 */
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class AddAudioSourceConfigurationTest : AddBaseTest<AudioSourceConfiguration>
    {
        public override string Name => "Add Audio Source Configuration";
        protected override Task AddCompatibleConfig(Profile profile, AudioSourceConfiguration compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddAudioSourceConfiguration(profile.Token,compatibleConfig.Token);
        }

        protected override async Task<AudioSourceConfiguration> GetCompatibleConfig(Profile profile)
        {
         var compatibleConfigs = await device.deviceHandler.DeviceProvider.GetCompatibleAudioSourceConfigurations(profile.Token);
          // Skips the source already attached: with A attached and A, B compatible it returns B; a
          // null list or no other entry returns null.
          return compatibleConfigs?.FirstOrDefault(x => x.Token != profile.AudioSourceConfiguration?.Token);
        }
    }
}
