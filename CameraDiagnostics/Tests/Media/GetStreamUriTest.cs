/*
 * Requests streaming URIs for one profile, chosen the same way as in the snapshot test. That is
 * the first profile with both video encoder and video source configurations, or else the first
 * profile. Mandatory reports true, and GetData serializes whatever the device returned.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    internal class GetStreamUriTest : ITest
    {
        public string Name => "Get Stream Uri";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public StreamingUris Uris { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                var selectedProf = deviceData.Profiles.FirstOrDefault(x => x.VideoEncoderConfiguration != null && x.VideoSourceConfiguration != null);
                if (selectedProf == null)
                {
                    // This fallback means the exception below only fires when the profile list is
                    // empty.
                    selectedProf = deviceData.Profiles.FirstOrDefault();
                }
                if (selectedProf == null)
                {
                    throw new Exception("Device didn't return any profile with VideoEncoderConfiguration != null && VideoSourceConfiguration != null");
                }
                this.Uris = await device.deviceHandler.DeviceProvider.GetStreamUri(selectedProf.Token);
                // The test passes if any one of the UDP, RTSP, HTTPS or HTTP URIs is non-null. A
                // null Uris object throws NullReferenceException here, and the catch records it in
                // Error.
                this.Succeeded = Uris.udpUri != null||Uris.rtspUri!=null||Uris.httpsUri!=null||Uris.httpUri!=null;
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.Uris.ToJson();
        }
    }
}
