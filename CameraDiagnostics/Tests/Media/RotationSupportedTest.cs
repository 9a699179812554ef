/*
 * Asks the device for its media capabilities and passes only if they report rotation support. The
 * capabilities are kept for GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;

namespace CameraDiagnostics.Tests.Media
{
    [Video]
    class RotationSupportedTest : ITest
    {
        public string Name => "Rotation Supported - GetMediaCapabilities";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public MediaCapabilities Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Options = await device.deviceHandler.DeviceProvider.GetMediaCapabilities();
                // A device that answers but reports Rotation as false leaves Succeeded false with
                // no Error text.
                if (Options != null && Options.Rotation)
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
            // Serializes whatever StartTest stored, which is the capabilities object the device
            // returned.
            return Options.ToJson();
        }
    }
}
