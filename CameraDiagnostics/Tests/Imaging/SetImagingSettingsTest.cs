/*
 * Optional imaging test that checks whether the device accepts a settings change on the first
 * video source. It reads the option ranges and the current settings, moves brightness to an end of
 * the range, and writes the settings back. It then reads them again and passes only if the device
 * reports the new brightness. Devices without a brightness range or without visual settings fail
 * with a message.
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
    class SetImagingSettingsTest : ITest
    {
        public string Name { get { return "Set Imaging Options"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        /// <summary>
        /// Holds the settings as modified and sent, so GetData shows the brightness that was
        /// written rather than the value first read.
        /// </summary>
        public ImagingSettings Settings { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var onvifData = await device.LoadDeviceData();
                var source = onvifData.VideoSorces.FirstOrDefault();
                if (source == null)
                {
                    throw new Exception("Device didn't return any video source");

                }
                var options = await device.deviceHandler.DeviceProvider.GetImagingOptions(source.Token);

                if (options == null)
                {
                    throw new Exception("GetImagingOptions failed devie didn't return any options");
                }

                Settings = await device.deviceHandler.DeviceProvider.GetImagingSettings(source.Token);
                if (Settings == null)
                {
                    throw new Exception("GetImagingSettings failed devie didn't return any settings");
                }

                if (options.VisualSettings?.Brightness != null && Settings.VisualSettings != null)
                {
                    // If brightness already sits at the maximum, it is set to the minimum;
                    // otherwise it is set to the maximum. The new value therefore differs from the
                    // current one unless Min equals Max. Example: for a range of 0 to 100, a
                    // current value of 100 gives 0, and a current value of 40 gives 100.
                    Settings.VisualSettings.Brightness = options.VisualSettings.Brightness.Max == Settings.VisualSettings.Brightness ? options.VisualSettings.Brightness.Min : options.VisualSettings.Brightness.Max;
                    await device.deviceHandler.DeviceProvider.SetImagingSettings(source.Token, Settings);
                    var newSettings = await device.deviceHandler.DeviceProvider.GetImagingSettings(source.Token);
                    // Exact equality compares the value that was sent with what the device reports
                    // back. A null reply, or a reply without visual settings, also counts as not
                    // updated.
                    if (newSettings?.VisualSettings?.Brightness != Settings.VisualSettings.Brightness)
                    {
                        throw new Exception("Error device didn't update the new settings");
                        
                    }
                    Succeeded = true;
                    // Returning here skips the unsupported-brightness throw that follows this
                    // block.
                    return Succeeded;
                }
                throw new Exception("Device is not support brightness settings");



            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return Settings.ToJson();
        }
    }
}
