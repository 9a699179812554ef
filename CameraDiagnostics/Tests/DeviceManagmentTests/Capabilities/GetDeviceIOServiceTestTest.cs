/*
 * Mandatory service test that passes when the device's reported services include a non-empty
 * DeviceIO service address. The base class does the lookup and records the result.
 */
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    internal class GetDeviceIOServiceTestTest : GetServiceTestBase
    {
        public override string Name => "Get DeviceIO Service";

        protected override string GetServiceAddress(OnvifServicesData capabilities)
        {
            return capabilities.DeviceIOXAddr;
        }
    }
}
