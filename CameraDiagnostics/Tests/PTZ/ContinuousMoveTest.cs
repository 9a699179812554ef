/*
 * Checks continuous PTZ movement. The device must expose a PTZ URI, a profile with a PTZ
 * configuration, and options for that configuration with a continuous pan-tilt space. A move at
 * the largest speeds those options allow is then sent with a five-second timeout. Any exception
 * becomes Error, and the test succeeds only when Move returns without throwing.
 */
using System;
using System.Linq;
using CameraDiagnostics.TestAttributes;
using CameraDiagnostics.Tests;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;

namespace CameraDiagnostics.Tests.PTZ
{
    [PTZManagment]
    class ContinuousMoveTest : ITest
    {
        public string Name => "PTZ Continuous Move";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public PtzContinuesCommand Command{ get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                if (string.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");
				var ptzProvider = device.GetPtzProvider();

				OnvifDeviceData dev = await device.LoadDeviceData();
                Profile testProfile = dev.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);
                if (testProfile == null)
                    throw new Exception("There is no profile with PTZ configuration");
				// Options are looked up by the configuration token of the first profile that has a
				// PTZ configuration.
				if (!dev.PTZOptions.TryGetValue(testProfile.PTZConfiguration.ConfigToken, out PTZConfigurationOptions options))
					throw new Exception($"Device didn't return options for PTZConfig token:{testProfile.PTZConfiguration.ConfigToken}");
				if(options?.Spaces?.ContinuousPanTiltSpace == null)
					throw new Exception($"Device not support continuous move");
                // Pan-tilt speed is set only when both the X and Y maximums are above zero. For
                // example, maximums of 1 and 1 give a speed of (1,1), while a Y maximum of 0
                // leaves PanTilt null. Zoom follows the same rule with its own X maximum. "PT5S"
                // is an ISO 8601 duration of five seconds.
                Command = new PtzContinuesCommand()
                {
                    Speed = new PTZVector()
                    {
                        PanTilt = options.Spaces?.ContinuousPanTiltSpace?.XRange?.Max >0 && options.Spaces?.ContinuousPanTiltSpace?.YRange?.Max > 0 ? new Vector2D()
						{

							X = options.Spaces?.ContinuousPanTiltSpace?.XRange?.Max ?? 0,
							Y = options.Spaces?.ContinuousPanTiltSpace?.YRange?.Max ?? 0,
						}:null,
						Zoom = options.Spaces?.ContinuousZoomSpace?.XRange?.Max > 0 ? new Vector1D()
						{
							X = options.Spaces.ContinuousZoomSpace.XRange.Max,
						}:null,
					},
					TimeOut = $"PT5S",
				};
				await ptzProvider.Move(Command, testProfile.Token); // if an exception was thrown the test failed.
				Succeeded = true;
				ptzProvider = null;
			}
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;

        }
        public string GetData()
        {
            return Command.ToJson();
        }
    }
}
