/*
 * Checks whether the device reports any auxiliary commands for its first PTZ node and records the
 * outcome in both Succeeded and Supported. The test is optional, and GetData returns the Supported
 * flag as JSON.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [System]
    public class AUXSupportedTest : ITest
    {
        public string Name { get { return "Auxiliary Option"; } }

        public bool Succeeded { get; private set; }

        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        public bool Supported { get; set; }
        
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var data = await device.LoadDeviceData();
                // If PTZNodes is null or empty, node is null, and that null token is still passed
                // to GetAuxiliaryCommands.
                var node = data.PTZNodes?.FirstOrDefault()?.Token;
                var commands = await device.deviceHandler.DeviceProvider.GetAuxiliaryCommands(node);
                // Both flags become true only when the returned Commands collection is non-null
                // and has at least one entry. An exception before this line skips both assignments
                // and leaves its message in Error.
                Succeeded = Supported = commands.Commands != null && commands.Commands.Any();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return Supported.ToJson();
        }
    }
}
