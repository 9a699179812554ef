/*
 * Gets, for one media profile, the tokens of the video source configurations the device reports as
 * compatible. GetCompatibleBaseTest calls it once per profile token.
 */
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    internal class GetCompatibleVideoSourceConfigurationsTest : GetCompatibleBaseTest<string>
    {
        public override string Name => "Get Compatible Video Source Configurations";

        protected override async Task<string[]> GetCompatibleConfigurations(string profileToken)
        {
            var configurations = await device.deviceHandler.DeviceProvider.GetCompatibleVideoSourceConfigurations(profileToken);
            // A null answer and an empty answer both become an empty array. The base class then
            // drops that profile.
            if (configurations == null || configurations.Any() == false)
            {
                return new string[] { };
            }
            return configurations.Select(c => c.Token).ToArray();
        }
    }
}
