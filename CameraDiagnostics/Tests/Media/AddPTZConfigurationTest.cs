/*
 * Adds a PTZ configuration to the profile chosen by AddBaseTest, picking from all PTZ
 * configurations on the device.
 */
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class AddPTZConfigurationTest : AddBaseTest<PTZConfiguration>
    {
        public override string Name => "Add PTZ Configuration";

        protected override Task AddCompatibleConfig(Profile profile, PTZConfiguration compatibleConfig)
        {
            return device.deviceHandler.DeviceProvider.AddPTZConfiguration(profile.Token, compatibleConfig.ConfigToken);
        }

        protected override async Task<PTZConfiguration> GetCompatibleConfig(Profile profile)
        {
            var configs = await device.deviceHandler.DeviceProvider.GetPTZConfigurations();
            // Takes the first configuration whose token differs from the profile's current one; a
            // null or empty list gives null, which fails the test.
            return configs?.FirstOrDefault(x => x.ConfigToken != profile.PTZConfiguration?.ConfigToken);
        }
    }
}
