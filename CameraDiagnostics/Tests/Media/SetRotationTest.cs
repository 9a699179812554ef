/*
 * Exercises image rotation on the first video source configuration. It reads the configuration
 * options and picks ON when the device lists it, OFF otherwise. It then writes a rotation with the
 * first non-zero degree, reads the configuration back to confirm mode and degree, and writes the
 * original rotation back. Options holds the device's rotate options for GetData. Any failing step
 * throws, and the catch records the message in Error, leaving Succeeded false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Video]
    class SetRotationTest : ITest
    {
        public string Name => "Set Rotation";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public RotateOptions Options { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var existingVideoSources =
                    await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurations();
                if (existingVideoSources == null ||
                    !existingVideoSources.Any())
                    throw new Exception("Error device didn't return any video source configuration");
                var firstVideoSource = existingVideoSources.First();
                var options = await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurationOptions(firstVideoSource.Token, null);
                // Options is stored before any checks, so GetData can report the device's rotate
                // options even when the test later fails.
                Options = options?.Rotate;
                // Modes must contain at least one value defined in RotateMode. Otherwise the test
                // fails with 'No rotation options'.
                if (options?.Rotate?.Modes != null && options.Rotate.Modes.Any(x => Enum.IsDefined(typeof(RotateMode), x)))
                {
                    // The current Rotate value is kept so it can be written back once the check
                    // passes.
                    var currentRotation = firstVideoSource.Rotate;
                    var rotate = options.Rotate.Modes.Any(x => x == RotateMode.ON)
                        ? RotateMode.ON
                        : RotateMode.OFF;
                    if (rotate == RotateMode.ON)
                    {
                        // A degree list holding only zeros is treated as empty, because a zero
                        // degree is never used as the test value.
                        if (Options.DegreeList == null || !Options.DegreeList.Any(x => x != 0))
                            throw new Exception("Error device have rotation mode 'ON' but the 'DegreeList' is empty");
                    }
                    // The degree is the first non-zero entry. For example, DegreeList [0, 90, 180]
                    // gives Degree 90.
                    firstVideoSource.Rotate = new Rotate()
                    {
                        Mode = rotate,
                        Degree = Options.DegreeList.First(x => x != 0)
                    };
                    await device.deviceHandler.DeviceProvider.SetVideoSourceConfiguration(firstVideoSource);
                    var videoConfig = await device.deviceHandler.DeviceProvider.GetVideoSourceConfiguration(firstVideoSource.Token);
                    // Both mode and degree must match what was sent, and a readback with a null
                    // Rotate fails the check.
                    if (videoConfig == null ||
                        videoConfig.Rotate?.Mode != rotate ||
                        videoConfig.Rotate?.Degree != firstVideoSource.Rotate.Degree)
                    {
                        throw new Exception($"Error device didn't update rotation settings");
                    }
                    // The original rotation is restored only after the readback has matched.
                    firstVideoSource.Rotate = currentRotation;
                    await device.deviceHandler.DeviceProvider.SetVideoSourceConfiguration(firstVideoSource);
                    Succeeded = true;
                }
                else
                {
                    throw new Exception($"No rotation options");
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return Options.ToJson();
        }
    }
}
