/*
 * Checks that the device lists at least one PTZ configuration, fetched straight from the device
 * provider without loading device data first. The array is kept in Configurations, and GetData
 * returns it as JSON.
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
    class GetPTZConfigurationsTest : ITest
    {
        public string Name => "Get PTZ Configurations";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Configurations = await device.deviceHandler.DeviceProvider.GetPTZConfigurations();

                // Both a null and an empty array fail the test, and the exception message becomes
                // Error.
                if (Configurations == null || !Configurations.Any())
                {
                    throw new Exception("GetNodes failed devie didn't return any PTZ configurations");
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
            return Configurations.ToJson();
        }
    }
}
