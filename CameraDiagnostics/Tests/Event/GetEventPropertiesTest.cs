/*
 * Optional event test that requests the device's event properties and keeps them for GetData to
 * serialize. A null response is turned into an exception so that its message is stored in Error.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Event
{
    [Event]
    class GetEventPropertiesTest : ITest
    {
        public string Name { get { return "Get Event Properties"; } }

        public bool Succeeded { get; private set; }

        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        public EventProperties Properties { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Properties = await device.deviceHandler.DeviceProvider.GetEventPropertiesAsync();
                if (Properties == null)
                {
                    // Throwing here, rather than returning, routes the case through the shared
                    // catch. A null response therefore fails with a readable Error instead of a
                    // bare false.
                    throw new Exception($"GetEventPropertiesAsync failed devie return null");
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
            return Properties.ToJson();
        }
    }
}
