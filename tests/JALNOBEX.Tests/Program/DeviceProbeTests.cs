using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using Xunit;

namespace JALNOBEX.Tests.Program
{
    /// <summary>
    /// The WS-Discovery probe the Valnebex Device test sends.
    /// </summary>
    [Collection(CameraStandInCollection.Name)]
    public class DeviceProbeTests
    {
        /// <summary>
        /// Nothing listens on UDP 3702 of 127.0.0.2 (a stand-in binds 127.0.0.1 only): the probe
        /// finds no device.
        /// </summary>
        [Fact]
        public async Task ProbeOfAHostWithNoCameraFindsNothing()
        {
            var found = await DeviceDiscovery.ProbeDevice(new[] { "127.0.0.2" }, 1000);

            Assert.Empty(found);
        }
    }
}
