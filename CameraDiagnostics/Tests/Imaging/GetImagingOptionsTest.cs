/*
 * Optional imaging test that requests imaging options for the first video source directly from the
 * device provider and keeps the result for GetData. It passes when the device returns a non-null
 * options object. A missing video source or a null response throws, so the message lands in Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;

namespace CameraDiagnostics.Tests.Imaging
{
    [Imaging]
    public class GetImagingOptionsTest : ITest
    {
        public string Name { get { return "Get Imaging Options"; } }

        public bool Succeeded { get; private set; }
        
        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        public ImagingOptions Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var onvifData = await device.LoadDeviceData();
                // Only the first video source's token is used, so a device with several sources is
                // still tested once.
                var source = onvifData.VideoSorces.FirstOrDefault();
                if (source == null)
                {
                    throw new Exception("Device didn't return any video source");

                }
                // Unlike GetImagingOptionsBaseTest, this asks the device provider on every run
                // instead of reading the options held in the loaded device data.
                Options = await device.deviceHandler.DeviceProvider.GetImagingOptions(source.Token);
                if (Options == null)
                {
                    throw new Exception("GetImagingOptions failed devie didn't return any options");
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
            return Options.ToJson();
        }
    }
}
