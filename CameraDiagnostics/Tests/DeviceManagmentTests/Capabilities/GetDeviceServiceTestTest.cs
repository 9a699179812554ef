/*
 * Mandatory service test that passes when the reported services contain a non-empty device service
 * address. The lookup and the result handling come from the base class.
 */
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    internal class GetDeviceServiceTestTest : GetServiceTestBase
    {
        public override string Name => "Get Device Service";

        protected override string GetServiceAddress(OnvifServicesData capabilities)
        {
            return capabilities.DeviceXAddr;
        }
    }
}
