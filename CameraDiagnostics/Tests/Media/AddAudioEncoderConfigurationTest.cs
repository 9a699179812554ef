/*
 * Specializes AddBaseTest for audio encoder configurations: one override picks a configuration the
 * device calls compatible with a profile, and the other attaches it to that profile by token.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class AddAudioEncoderConfigurationTest : AddBaseTest<AudioEncoderConfiguration>
    {
        public override string Name => "Add Audio Encoder Configuration";
        protected override Task AddCompatibleConfig(Profile profile, AudioEncoderConfiguration compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddAudioEncoderConfiguration(profile.Token, compatibleConfig.Token);
        }

        protected override async Task<AudioEncoderConfiguration> GetCompatibleConfig(Profile profile)
        {


            var compatibleConfigs = await device.deviceHandler.DeviceProvider.GetCompatibleAudioEncoderConfigurations(profile.Token);
            // Skips the encoder already attached: with A attached and A, B compatible it returns
            // B; a null list or no other entry returns null.
            return compatibleConfigs?.FirstOrDefault(x => x.Token != profile.AudioEncoderConfiguration?.Token);
        }
    }
}
