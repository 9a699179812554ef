/*
 * Mandatory network test that reads the device's network interface list and passes only when at
 * least one interface is returned. The array is kept for GetData to serialize.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [Network]
    class GetNetworkInterfacesTest : ITest
    {
        public string Name { get { return "Get Network Interfaces"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return true; } }

        public string Error { get; private set; }

        public DeviceNetworkInterface[] NetworkInterfaces { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try {

                NetworkInterfaces = await device.deviceHandler.DeviceProvider.GetNetworkInterfacesAsync();
                // A null array and an empty array both fail without setting Error, so a caller
                // sees Succeeded false with no message in those two cases.
                if(NetworkInterfaces != null && NetworkInterfaces.Any())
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
            return NetworkInterfaces.ToJson();
        }
    }
}
