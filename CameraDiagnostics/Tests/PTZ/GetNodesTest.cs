/*
 * Checks that the device reports at least one PTZ node. It calls the device provider directly,
 * without the PTZ-address check or profile lookup the preset tests use. The nodes are kept in
 * PTZNodes for GetData to serialise as JSON.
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
    class GetNodesTest : ITest
    {
        public string Name => "Get PTZ Nodes";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public PTZNode[] PTZNodes { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                PTZNodes = await device.deviceHandler.DeviceProvider.GetNodes();

                // A null or empty node array counts as failure, and the exception's message
                // becomes Error.
                if (PTZNodes == null || !PTZNodes.Any())
                {
                    throw new Exception("GetNodes failed devie didn't return any node");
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
            return PTZNodes.ToJson();
        }
    }
}
