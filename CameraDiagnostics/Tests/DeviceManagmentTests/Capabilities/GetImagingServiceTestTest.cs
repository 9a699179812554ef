/*
 * Mandatory service test that passes when the reported services contain a non-empty imaging
 * service address. The base class does the lookup and records the result.
 */
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    internal class GetImagingServiceTestTest : GetServiceTestBase
    {
        public override string Name => "Get Imaging Service";

        protected override string GetServiceAddress(OnvifServicesData capabilities)
        {
            return capabilities.ImagingXAddr;
        }
    }
}
