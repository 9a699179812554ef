/*
 * Reads the auxiliary PTZ commands of the first node the device reports. The public StartTest
 * passes the device's handler to the private overload, which succeeds when that node lists at
 * least one command.
 */
using System;
using System.Linq;
using CameraDiagnostics.TestAttributes;
using CameraDiagnostics.Tests;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    public class GetPTZAUXTest : ITest
    {
        public string Name => "Get PTZ AUX Commands";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public AuxCommandOptions AuxCommands { get; private set; }

        private async Task<bool> StartTest(DeviceHandler handler)
        {
            try
            {
                var nodes = await handler.DeviceProvider.GetNodes();
                if (nodes == null || !nodes.Any())
                    throw new Exception("GetAUXTest failed devie didn't return any node");


                // Only the first node is used. AuxCommands is set even when its command list is
                // empty, so GetData still has an object to serialize.
                AuxCommands = new AuxCommandOptions() { Commands = nodes.First().AuxiliaryCommands };
                if (AuxCommands.Commands !=null && AuxCommands.Commands.Any())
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

        public Task<bool> StartTest(Device device)
        {
            return StartTest(device.deviceHandler);
        }
        public string GetData()
        {
            return AuxCommands.ToJson();
        }
    }
}
