/*
 * Removes the audio source configuration from a profile and then tries to re-add it.
 * RemoveTestBase runs the sequence, and this class supplies the audio-specific profile choice,
 * token and device calls.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class RemoveAudioSourceConfigurationTest : RemoveTestBase
    {
        public override string Name => "Remove Audio Source Configuration";

        protected override Task AddCompatibleConfig(Profile profile, string compatibleConfig)
        {
            // Called after a successful removal with the token read beforehand, so the same
            // configuration is reattached to the same profile.
            return device.deviceHandler.DeviceProvider.AddAudioSourceConfiguration(profile.Token, compatibleConfig);
        }

        protected override Profile GetSelectedProfile(Profile[] profiles)
        {
            // Returns null when the array is null or when no non-fixed profile carries an audio
            // source configuration, and the base class reports that as a failure.
            return profiles?.FirstOrDefault(x => x.AudioSourceConfiguration != null);
        }

        protected override Task RemoveCompatibleConfig(Profile profile)
        {
            return device.deviceHandler.DeviceProvider.RemoveAudioSourceConfiguration(profile.Token);
        }

        protected override string GetConfigToken(Profile profile)
        {
            return profile.AudioSourceConfiguration.Token;
        }
    }
}
