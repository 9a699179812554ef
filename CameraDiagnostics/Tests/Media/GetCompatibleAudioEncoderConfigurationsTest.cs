/*
 * Supplies the audio encoder step to GetCompatibleBaseTest by mapping the compatible
 * configurations for a profile token to their tokens.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class GetCompatibleAudioEncoderConfigurationsTest : GetCompatibleBaseTest<string>
    {
        public override string Name => "Get Compatible Audio Encoder Configurations";
        protected override async Task<string[]> GetCompatibleConfigurations(string profileToken)
        {
            var res = await device.deviceHandler.DeviceProvider.GetCompatibleAudioEncoderConfigurations(profileToken);
            // A null or empty response becomes an empty array, so callers never receive null.
            if (res is null || !res.Any())
                return new string[]{ };

            return res.Select(c => c.Token).ToArray();
        }
    }
}
