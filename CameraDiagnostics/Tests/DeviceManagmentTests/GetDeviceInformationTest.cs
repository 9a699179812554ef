/*
 * Mandatory system test that fetches the device information record from the device provider. It
 * passes when a non-null record comes back, and GetData serializes that record to JSON.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [System]
    public class GetDeviceInformationTest : ITest
    {

        public string Name { get { return "Get Device Information"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return true; } }

        public string Error { get; private set; }

        public DeviceInfo DeviceInformation { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                
                DeviceInformation = await device.deviceHandler.DeviceProvider.GetDeviceInformationAsync();
                // A null result is not treated as an error here. Succeeded stays false and Error
                // stays unset, unlike a thrown exception, whose message goes to Error.
                if (DeviceInformation != null)
                {
                    Succeeded = true;
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return DeviceInformation.ToJson();
        }
    }
}
