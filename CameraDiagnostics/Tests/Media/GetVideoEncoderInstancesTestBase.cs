/*
 * Collects, for each video source configuration in the device data, the capabilities a subclass
 * reports for that source token, and exposes them as JSON. StartTest fails with an error when the
 * device data lists no source configurations, and any exception from a subclass call ends the run
 * with its message prepended to Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Configurations;
using static CameraDiagnostics.TestAttributes.ProfileAttribute;

namespace CameraDiagnostics.Tests.Media
{
    [CameraDiagnostics.TestAttributes.Profile]
    abstract class GetVideoEncoderInstancesTestBase : ITest
    {
        protected Device device;

        public abstract string Name { get; }

        public bool Succeeded { get; protected set; }

        public bool Mandatory => false;

        public string Error { get; protected set; }
        /// <summary>
        /// Rebuilt on each StartTest run, with one entry per source in the order the device data
        /// lists them.
        /// </summary>
        private List<VideoSourceCapabilities> _capabilities;

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.device = device;
                var devData = await device.LoadDeviceData();

                var vidsources = devData.VideoSourceConfigurations?.ToArray();
                if (vidsources == null || 0 == vidsources.Length)
                {
                    throw new Exception("Didn't find source configuration on the device");
                }
                _capabilities = new List<VideoSourceCapabilities>();
                foreach (var vidsource in vidsources)
                {
                    // Sources are queried one after another; the first failing call stops the
                    // rest.
                    _capabilities.Add(await GetVideoEncoderInstances(vidsource.Token));
                }
                if (_capabilities == null)
                {
                    throw new Exception("Didn't find number of instances");
                }
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }
            return Succeeded;
        }

        protected abstract Task<VideoSourceCapabilities> GetVideoEncoderInstances(string sourceToken);

        /// <summary>
        /// Serializes the list built by the last StartTest run.
        /// </summary>
        public string GetData()
        {
            return _capabilities.ToArray().ToJson();
        }
    }
}
