/*
 * Checks that the device answers a request for PTZ configuration options. It takes the first PTZ
 * configuration from the loaded device data and passes that configuration's token to the device
 * provider. The returned options are kept in Options for GetData to serialise.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    class GetPTZConfigurationOptionsTest : ITest
    {
        public string Name => "Get PTZ Configuration Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZConfigurationOptions Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();

                // The null-conditionals let a null device data object or configuration list reach
                // the same failure as an empty list.
                var configuration = deviceData?.PTZConfigurations?.FirstOrDefault();

                if (configuration == null)
                {
                    throw new Exception("Devie didn't return any PTZ configuration");
                }

                this.Options = await device.deviceHandler.DeviceProvider.GetPTZConfigurationOptions(configuration.ConfigToken);

                // Only a null result fails. The option values themselves are not checked.
                if (Options == null)
                {
                    throw new Exception("GetPTZConfigurationOptions failed devie didn't return any options");
                }

                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return Options.ToJson();
        }
    }
}
