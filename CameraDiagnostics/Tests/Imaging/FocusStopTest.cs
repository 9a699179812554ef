/*
 * Optional imaging test that issues a focus stop on the first video source. It requires the
 * imaging options to list AUTO among the auto-focus modes, then reads the current imaging
 * settings. If focus is not already AUTO, it switches it through SetImagingSettings, and then it
 * calls FocusStop. The test passes only if every one of these calls completes without throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{
    [Imaging]
    class FocusStopTest : ITest
    {
        public string Name { get { return "Focus Stop"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var onvifData = await device.LoadDeviceData();
                // Only the first video source is tested; any other sources are ignored.
                var source = onvifData.VideoSorces.FirstOrDefault();
                if (source == null)
                {
                    throw new Exception("Device didn't return any video source");

                }
                var resualt = await device.deviceHandler.DeviceProvider.GetImagingOptions(source.Token);

                var focusMode = resualt?.Focus;
                if (focusMode == null || !focusMode.AutoFocusModes.HasValue)
                {
                    throw new Exception($"GetImagingOptions failed devie didn't return any focus options");
                }

                // AutoFocusModes is a flag set, so HasFlag passes whenever AUTO is one of several
                // listed modes.
                if (!focusMode.AutoFocusModes.Value.HasFlag(AutoFocusMode.AUTO))
                {
                    throw new Exception($"Device is not supporting menual focus");
                }

                var imagingSettings = await device.deviceHandler.DeviceProvider.GetImagingSettings(source.Token);

                if (imagingSettings?.Focus == null)
                {
                    throw new Exception($"GetImagingSettings failed devie didn't return any focus settings");
                }

                // The change is written back only when needed, so a device already in AUTO
                // receives no SetImagingSettings call. The fetched settings object is modified in
                // place before it is sent.
                if (imagingSettings.Focus.AutoFocusMode != AutoFocusMode.AUTO)
                {
                    imagingSettings.Focus.AutoFocusMode = AutoFocusMode.AUTO;
                    await device.deviceHandler.DeviceProvider.SetImagingSettings(source.Token, imagingSettings);
                }

                await device.deviceHandler.DeviceProvider.FocusStop(source.Token);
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
            // This test collects no data, so a null object is serialized.
            return ((object)null).ToJson();
        }
    }
}
