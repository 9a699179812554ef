/*
 * Supplies GetVideoEncoderInstancesTestBase with the device's guaranteed number of video encoder
 * instances for a given video source token.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    class GetGuaranteedVideoEncoderInstancesTest: GetVideoEncoderInstancesTestBase
    {
        public override string Name => "Get Source Configuration Guaranteed Number of Encoder Instances"; 

        protected override async Task<VideoSourceCapabilities> GetVideoEncoderInstances(string sourceToken)
        {
            // Returns the provider's result unchanged, using the device handle inherited from the
            // base class.
            return  await device.deviceHandler.DeviceProvider.GetGuaranteedNumberOfVideoEncoderInstances(sourceToken);
        }
    }
}
