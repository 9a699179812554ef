/*
 * Optional test that lists the device's relay outputs through the device provider and asks for the
 * output options of the first relay only. It passes when that second call returns at least one
 * option entry. Any exception, including the one thrown when there are no relays, is stored as
 * Error and leaves Succeeded false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;

namespace CameraDiagnostics.Tests.DeviceIO
{
    [DeviceIO]
    internal class GetRelayOptionsTest : ITest
    {
        public string Name => "Get Relay Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public RelayOutputOptions[] RelayOptions { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var relays = await device.deviceHandler.DeviceProvider.GetRelayOutputsAsync();
                if (relays == null || !relays.Any())
                    throw new Exception("Device didn't return any relays");
                // Only the first relay's token is queried. If the options come back null or empty,
                // no error is set and the test simply reports false.
                RelayOptions = await device.deviceHandler.DeviceProvider.GetRelayOutputOptionsAsync(relays.First().Token);
                if (RelayOptions != null && RelayOptions.Any())
                    Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return RelayOptions.ToJson();
        }
    }
}
