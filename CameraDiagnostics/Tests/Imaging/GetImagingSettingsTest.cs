/*
 * Optional imaging test that reads the current imaging settings for the first video source and
 * keeps them for GetData. It fails with a message when there is no video source or when the device
 * returns null settings, and passes otherwise.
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
    public class GetImagingSettingsTest : ITest
    {
        public string Name { get { return "Get Imaging Settings"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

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
                // Reads settings through GetImagingSettings, not the option ranges returned by
                // GetImagingOptions.
                Settings = await device.deviceHandler.DeviceProvider.GetImagingSettings(source.Token);
                // A null result is turned into an exception so the shared catch stores a readable
                // message.
                if (Settings == null)
                {
                    throw new Exception("GetImagingSettings failed devie didn't return any settings");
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
            return Settings.ToJson();
        }
    }
}
