/*
 * Checks that the device can return one PTZ configuration by token. The token comes from the first
 * configuration in the loaded device data. The device's answer is kept in Configuration for
 * GetData to serialise as JSON, and no PTZ-address check runs first.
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
    class GetPTZConfigurationTest : ITest
    {
        public string Name => "Get PTZ Configuration Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZConfiguration Configuration { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();

                // With no configuration in the loaded data there is no token to ask for, so the
                // test fails here.
                var configuration = deviceData?.PTZConfigurations?.FirstOrDefault();

                if (configuration == null)
                {
                    throw new Exception("Devie didn't return any PTZ configuration");
                }

                Configuration = await device.deviceHandler.DeviceProvider.GetPTZConfiguration(configuration.ConfigToken);

                // Only a null reply counts as failure.
                if (Configuration == null)
                {
                    throw new Exception("GetPTZConfiguration failed devie didn't return config");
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
            return Configuration.ToJson();
        }
    }
}
