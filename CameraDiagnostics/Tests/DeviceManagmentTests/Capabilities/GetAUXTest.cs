/*
 * Optional test that fetches the auxiliary command options through the device provider, but only
 * when the reported services flag support for auxiliary commands. The public StartTest passes the
 * Device's handler to a private overload that holds the logic.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    [Services]
    public class GetAUXTest : ITest
    {
        public string Name => "Get AUX Commands";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public AuxCommandOptions AuxCommands { get; private set; }

        private async Task<bool> StartTest(DeviceHandler handler)
        {
            try
            {
                // Without that flag the test returns false at once and leaves Error null.
                if (!handler.DeviceProvider.GetServices().ProfileTAuxCommand)
                    return false;
                
                AuxCommands = await handler.DeviceProvider.GetAuxiliaryCommands("");
                // Passes only when the returned options contain at least one command.
                if (AuxCommands.Commands != null && AuxCommands.Commands.Any())
                    Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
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
