/*
 * Checks for a non-empty PTZ service address using the base class lookup, but overrides Mandatory
 * to false so that the test is optional.
 */
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    public class GetPtzServiceTestTest : GetServiceTestBase
    {
        public override bool Mandatory { get => false; }

        public override string Name => "PTZ Supported";

        protected override string GetServiceAddress(OnvifServicesData capabilities)
        {
            return capabilities.PTZXAddr;
        }
    }
}
