/*
 * Requests video source configuration options with both arguments null and passes when the device
 * returns any non-null object. The content of the options is not inspected. An exception leaves
 * Succeeded false and puts its message in Error.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoSourceConfigurationOptionsTest : ITest
    {
        public string Name => "Get Video Source Configuration Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public VideoSourceConfigurationOptions Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.Options = await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurationOptions(null, null);
                // A null answer without an exception fails the test and leaves Error unset.
                if (this.Options != null )
                {
                    Succeeded = true;
                }
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.Options.ToJson();
        }
    }
}
