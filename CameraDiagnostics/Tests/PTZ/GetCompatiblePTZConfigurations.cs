/*
 * Checks that the device reports compatible PTZ configurations for at least one profile. It uses
 * the kept device data, fails at once if that data lists no PTZ configurations, then queries the
 * profiles flagged AsProfile in order. A failing profile is skipped without recording an error.
 */
using System;
using System.Linq;
using CameraDiagnostics.TestAttributes;
using CameraDiagnostics.Tests;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Configurations.Config;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    class GetCompatiblePTZConfigurations : ITest
    {
        public string Name => "Get Compatible PTZ Configurations";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public PTZConfiguration[] Configs { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var dev = await device.LoadDeviceData();
                if (dev.PTZConfigurations == null || !dev.PTZConfigurations.Any())
                    throw new Exception("GetCompatiblePTZConfigurations failed devie didn't return any node");
                // The loop stops at the first profile that returns a non-empty array. Configs
                // keeps whatever the last queried profile returned.
                foreach (var profile in dev.Profiles.Where(x => x.AsProfile))
                {
                    try
                    {
                        Configs = await device.deviceHandler.DeviceProvider.GetCompatiblePTZConfigurations(profile.Token);
                        if (Configs != null && Configs.Any())
                        {
                            Succeeded = true;
                            break;
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            // Returns false with Error still null when no profile returned configurations.
            return Succeeded;

        }
        public string GetData()
        {
            return Configs.ToJson();
        }
    }
}
