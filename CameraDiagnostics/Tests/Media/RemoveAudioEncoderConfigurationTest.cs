/*
 * Supplies the audio-encoder parts of RemoveTestBase. These are which profile to use, how to read
 * its configuration token, and the device calls that add an audio encoder configuration to a
 * profile and remove it.
 */
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    internal class RemoveAudioEncoderConfigurationTest : RemoveTestBase
    {
        public override string Name => "Remove Audio Encoder Configuration";

        protected override Task AddCompatibleConfig(Profile profile, string compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddAudioEncoderConfiguration(profile.Token, compatibleConfig);
        }

        protected override Profile GetSelectedProfile(Profile[] profiles)
        {
            if (profiles == null)
            {
                return null;
            }
            return profiles.FirstOrDefault(x => x.AudioEncoderConfiguration != null);
        }

        protected override Task RemoveCompatibleConfig(Profile profile)
        {
            return device.deviceHandler.DeviceProvider.RemoveAudioEncoderConfiguration(profile.Token);
        }

        protected override string GetConfigToken(Profile profile)
        {
            // Reads AudioEncoderConfiguration without a null check. GetSelectedProfile only
            // returns profiles where it is non-null.
            return profile.AudioEncoderConfiguration.Token;
        }
    }
}
