/*
 * Requests a snapshot URI for one profile and passes when the device returns a MediaUri with a
 * non-empty URI string. It uses the first profile that has both a video encoder and a video source
 * configuration. If there is none, it falls back to the first profile of any kind, so the request
 * is made whenever the device has at least one profile.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    internal class GetSnapshotUriTest : ITest
    {
        public string Name => "Get Snapshot Uri";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public MediaUri SnapshotUri { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                var selectedProf = deviceData.Profiles.FirstOrDefault(x => x.VideoEncoderConfiguration != null && x.VideoSourceConfiguration != null);
                if(selectedProf == null)
                {
                    selectedProf = deviceData.Profiles.FirstOrDefault();
                }
                // Reached only when the profile list is empty, since the fallback above takes any
                // first profile.
                if (selectedProf == null)
                {
                    throw new Exception("Device didn't return any profile with VideoEncoderConfiguration != null && VideoSourceConfiguration != null");
                }
                this.SnapshotUri = await device.deviceHandler.DeviceProvider.GetSnapshotUri(selectedProf.Token);
                // SnapshotUri keeps the device's answer even when this check throws, so GetData
                // still serializes it.
                if (this.SnapshotUri == null || string.IsNullOrEmpty(SnapshotUri.URI))
                {
                    throw new Exception($"GetSnapshotUri failed devie didn't return any uri");
                }
                this.Succeeded = true;
            }
            catch(Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.SnapshotUri.ToJson();
        }
    }
}
