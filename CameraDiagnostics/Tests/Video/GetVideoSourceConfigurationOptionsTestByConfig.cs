/*
 * Lists the device's video source configurations, then asks for source configuration options using
 * the first configuration's token, with the second argument null. The test passes when that
 * options call returns a non-null object. Only the first configuration is queried, however long
 * the list is.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoSourceConfigurationOptionsTestByConfig : ITest
    {
        public string Name => "Get Video Source Configuration Options By Config";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public VideoSourceConfigurationOptions Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var configurations = await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurations();
                // Null and empty lists fail before the options call, since First below would throw
                // on an empty sequence.
                if (configurations == null||configurations.Any()==false)
                {
                    throw new Exception($"Error device didn't return any video source configuration");
                }
                this.Options = await device.deviceHandler.DeviceProvider.GetVideoSourceConfigurationOptions(configurations.First().Token, null);
                // A null options answer fails quietly: Succeeded stays false and Error stays
                // unset.
                if (this.Options != null)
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
