/*
 * Checks that a device can drive focus manually. It loads device data, takes the first video
 * source and reads that source's imaging options. It then requires MANUAL among the auto-focus
 * modes, switches the current focus setting to MANUAL if needed, and issues a continuous focus
 * move. Any failed step throws, and the single catch copies the message into Error, leaving
 * Succeeded false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{
    [Imaging]
    class FocusMoveTest : ITest
    {
        public string Name => "Focus Move";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            JALNOBEX.NVR.Types.VideoSource sourceToUse = null;
            JALNOBEX.Common.Types.Options.ImagingOptions imagingOptions = null;
            try
            {
                var deviceData = await device.LoadDeviceData();
                // Only the first video source is tested, and any further sources are ignored.
                sourceToUse = deviceData.VideoSorces.FirstOrDefault();
                if (sourceToUse == null)
                    throw new Exception("Device didn't return any video source");

                imagingOptions = await device.deviceHandler.DeviceProvider.GetImagingOptions(sourceToUse.Token);
                // focusModes is null when the options, their Focus part or the mode value is
                // missing, so the next check covers all three cases.
                AutoFocusMode? focusModes = imagingOptions?.Focus?.AutoFocusModes;
                if (imagingOptions == null || focusModes == null)
                    throw new Exception("GetImagingOptions failed devie didn't return any focus options");

                // The modes are tested as a flag set, so a device reporting several modes passes
                // as long as MANUAL is one of them.
                if (!((AutoFocusMode)focusModes).HasFlag(AutoFocusMode.MANUAL))
                    throw new Exception("Device is not supporting menual focus");

                var imagingSettings = await device.deviceHandler.DeviceProvider.GetImagingSettings(sourceToUse.Token);
                if (imagingSettings?.Focus == null)
                    throw new Exception("GetImagingSettings failed devie didn't return any focus settings");

                // The settings are written only when the mode differs, so a device already in
                // MANUAL gets no write. The mode is not switched back afterwards.
                if (imagingSettings.Focus.AutoFocusMode != JALNOBEX.Common.Types.AutoFocusMode.MANUAL)
                {
                    imagingSettings.Focus.AutoFocusMode = AutoFocusMode.MANUAL;
                    await device.deviceHandler.DeviceProvider.SetImagingSettings(sourceToUse.Token, imagingSettings);
                }

                // The speed is the Max of the default speed range, or 1 when DefaultSpeed is null.
                // For example, a range with Max 5 moves at speed 5.
                await device.deviceHandler.DeviceProvider.FocusMove(sourceToUse.Token, new JALNOBEX.NVR.Types.FocusMove() { Continuous = new JALNOBEX.NVR.Types.ContinuousFocus() { Speed = imagingOptions.Focus.DefaultSpeed?.Max ?? 1 } });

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
            // The test has no result payload, so it serializes a null object.
            return ((object)null).ToJson();
        }
    }
}
