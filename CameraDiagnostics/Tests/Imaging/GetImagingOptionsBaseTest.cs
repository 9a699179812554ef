/*
 * Shared base for optional imaging checks. StartTest loads device data, picks the first video
 * source, and looks up the imaging options stored for that source's token. It then hands those
 * options to the subclass's GetSpecificOptions. Subclasses supply Name, the check and GetData, and
 * any exception the check throws is stored in Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Configurations.Config;

namespace CameraDiagnostics.Tests.Imaging
{
    [Imaging]
    public abstract class GetImagingOptionsBaseTest : ITest
    {
        public abstract string Name { get; }

        /// <summary>
        /// Implementations return true on success or throw with a message; the returned value
        /// becomes Succeeded directly.
        /// </summary>
        protected abstract bool GetSpecificOptions(ImagingOptions options, string sourceToken);

        public bool Succeeded { get; private set; }

        public abstract string GetData();

        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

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
               
                // The options come from the already-loaded device data, keyed by source token,
                // rather than from a separate GetImagingOptions call.
                if (!onvifData.ImagingOptions.TryGetValue(source.Token, out var resault))
                {
                    throw new Exception($"GetImagingOptions failed devie didn't return any options for video sorce:{source.Token}");

                }
                Succeeded = GetSpecificOptions(resault, source.Token);
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }
     


    }
}
