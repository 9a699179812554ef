/*
 * Optional test that pulses every relay output the device reports, one relay at a time. Each relay
 * is set InActive, held for 500 ms, then set Active. Passing only means that no call threw; the
 * state is never read back.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Logger;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceIO
{
    [DeviceIO]
    internal class SetRelayStateTest : ITest
    {
        public string Name => "Set Relay State";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public DigitalIOState State { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var relays = await device.deviceHandler.DeviceProvider.GetRelayOutputsAsync();

                if (relays == null || !relays.Any())
                    throw new Exception("Error device didn't return any relay");
                // State is fixed to Active before the loop because every relay ends in that state.
                // GetData reports this value, not anything read from the device.
                State = DigitalIOState.Active;
                // Relays are pulsed one after another, so the run time grows by at least half a
                // second for each relay.
                foreach (var relay in relays)
                {
                    // set low
                    await device.deviceHandler.DeviceProvider.SetRelayOutputStateAsync(relay.Token, DigitalIOState.InActive);
                    // delay
                    await Task.Delay(500);
                    // set high
                    await device.deviceHandler.DeviceProvider.SetRelayOutputStateAsync(relay.Token, DigitalIOState.Active);
                }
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
            return State.ToJson();
        }
    }
}
