/*
 * Optional test that changes the settings of the device's first relay output, reads them back and
 * then restores the originals. New settings are built from the relay's current settings when no
 * options are reported, and from the first option entry otherwise. After they are written, the
 * relays are fetched again, the updated relay is found by token, and its idle state, mode and
 * delay are compared with what was sent. The restore write sits in a finally block, so it runs
 * whether verification passes or throws. Succeeded is set only after verification and restore both
 * complete.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Logger;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceIO
{
    [DeviceIO]
    internal class SetRelayOutputSettingsTest : ITest
    {
        public string Name => "Set Relay Settings";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public IOSettings NewSettings { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var relays = await device.deviceHandler.DeviceProvider.GetRelayOutputsAsync();
                if (relays == null || !relays.Any())
                    throw new Exception("Device didn't return any relays");
                var relay = relays.First();
                // Kept so the relay can be restored after verification.
                var oldSeettings = relay.Settings;
                var options = await device.deviceHandler.DeviceProvider.GetRelayOutputOptionsAsync(relay.Token);
                if (options == null || !options.Any())
                {
                    // Without options the test still goes on, and this note stays in Error even if
                    // the test then passes. The fallback flips both current values and uses a
                    // fixed 5 second delay. For example, a Bistable relay whose idle state is Open
                    // is set to Monostable and Closed.
                    Error = "Device didn't return any options";
                     NewSettings = new IOSettings()
                    {
                        Delay = TimeSpan.FromSeconds(5),
                        Mode = relay.Settings.Mode == DigitalIOMode.Bistable ? DigitalIOMode.Monostable : DigitalIOMode.Bistable,
                        IdleState = relay.Settings.IdleState == IOIdleState.Open ? IOIdleState.Closed : IOIdleState.Open
                    };
                }
                else
                {
                    // With options, the idle state is still flipped, but mode and delay take the
                    // first value of the first option. FirstOrDefault gives the element type's
                    // default value when either list is empty.
                    var option = options.First();
                    NewSettings = new IOSettings()
                    {
                        IdleState = relay.Settings.IdleState == IOIdleState.Open ? IOIdleState.Closed : IOIdleState.Open,
                        Mode = option.Modes.FirstOrDefault(),
                    };
                    NewSettings.Delay = option.DelayTimes.FirstOrDefault();
                }
                await device.deviceHandler.DeviceProvider.SetRelayOutputSettingsAsync(relay.Token, NewSettings);
                try
                {
                var newRelays = await device.deviceHandler.DeviceProvider.GetRelayOutputsAsync();
                if (newRelays == null || !newRelays.Any())
                    throw new Exception("Device didn't return any relays after set settings");
                var newRelay = newRelays.FirstOrDefault(x => x.Token == relay.Token);
                if (newRelay == null)
                    throw new Exception("Error cano't find relay that was updated");
                // Any mismatch in idle state, mode or delay throws; the restore step below still
                // runs.
                if (newRelay.Settings.IdleState != NewSettings.IdleState ||
                    newRelay.Settings.Mode != NewSettings.Mode ||
                    newRelay.Settings.Delay != NewSettings.Delay)
                    throw new Exception($"Error the new settings was not udpatd in device, old settings:(IdleState:{newRelay.Settings.IdleState}, " +
                        $"Mode:{newRelay.Settings.Mode}, Delay:{newRelay.Settings.Delay}");
                }
                finally
                {
                    // Restores the originals whether or not verification succeeds.
                    await device.deviceHandler.DeviceProvider.SetRelayOutputSettingsAsync(relay.Token, oldSeettings);
                }

                Succeeded = true;
            }
            catch (Exception e)
            {
                // Puts the exception message in front of any note already in Error, such as the
                // one about missing options.
                Error = $"{e.Message}, {Error}";
            }
            return Succeeded;
        }

        public string GetData()
        {
            return NewSettings.ToJson();
        }
    }
}
