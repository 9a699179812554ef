using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Provider.ONVIF;
using JALNOBEX.NVR.Types;
using JALNOBEX.Tests.Program;
using Xunit;

namespace JALNOBEX.Tests.Gateway
{
    /// <summary>
    /// The live stream as a caller joins it: the device handler for the camera stand-in, created as
    /// the program's Device.Init creates it, reads a profile's stream URIs; BaseGateway.AddStream and
    /// StartStream then bring the stand-in's H.264 frames through the ONVIF provider's RTSP client.
    /// </summary>
    [Collection(CameraStandInCollection.Name)]
    public class LiveStreamTests
    {
        private const string Password = "stream-password";
        private static readonly byte[] StartCode = { 0, 0, 0, 1 };

        /// <summary>
        /// Frames arrive over the transport asked for. The first is an I-frame that composes into
        /// Annex B with the SPS and PPS of the SDP (their NAL headers written back), P-frames follow,
        /// and stopping the stream tears the camera's session down.
        /// </summary>
        [Theory]
        [InlineData(CommunicationProtocol.TCP_RTSP, "interleaved 0-1 (root)")]
        [InlineData(CommunicationProtocol.UDP, "UDP to 127.0.0.1:")]
        public async Task FramesArriveFirstAKeyFrameWithItsParameterSets(CommunicationProtocol protocol, string transport)
        {
            using (var camera = new CameraStandIn("root", Password, CameraStandIn.FreeUdpPort()))
            {
                var frames = await Stream(camera, protocol, Password, received => received.Count >= 3);

                Assert.True(frames.Count >= 3, string.Join(Environment.NewLine, camera.Lines));
                Assert.Equal(FrameType.I, frames[0].Type);
                var annexB = frames[0].AnnexB;
                Assert.Equal(StartCode.Concat(new byte[] { 0x67 }), annexB.Take(5));
                Assert.True(IndexOf(annexB, 0x68) > 5 && IndexOf(annexB, 0x65) > IndexOf(annexB, 0x68), BitConverter.ToString(annexB, 0, 64));
                Assert.All(frames.Skip(1), f => Assert.Equal(FrameType.P, f.Type));
                Assert.Contains(camera.Lines, l => l.StartsWith("served  RTSP SETUP /Profile_1/track1 " + transport));
                Assert.True(SpinWait.SpinUntil(() => camera.Lines.Contains("served  RTSP TEARDOWN /Profile_1/ (root)"), 10000), string.Join(Environment.NewLine, camera.Lines));
            }
        }

        /// <summary>
        /// The camera refuses the digest of a wrong password: DESCRIBE fails, no frame arrives.
        /// </summary>
        [Fact]
        public async Task WrongPasswordIsRefusedAtDescribeAndNoFrameArrives()
        {
            using (var camera = new CameraStandIn("root", Password, CameraStandIn.FreeUdpPort()))
            {
                const string refused = "refused RTSP DESCRIBE /Profile_1: wrong digest for user 'root'";
                var frames = await Stream(camera, CommunicationProtocol.TCP_RTSP, "wrong-password", received => camera.Lines.Contains(refused));

                Assert.Contains(refused, camera.Lines);
                Assert.Empty(frames);
                Assert.DoesNotContain(camera.Lines, l => l.StartsWith("served  RTSP SETUP"));
            }
        }

        /// <summary>
        /// A camera not reachable yet: the ONVIF device provider (created by the locator as
        /// Device.Init's handler creates it) and a device client both fail to initialize. Once the
        /// stand-in listens on that port, initializing the same provider and client again works and
        /// reads the camera's device information.
        /// </summary>
        [Fact]
        public async Task ProviderThatFailedBeforeTheCameraListenedInitializesOnRetry()
        {
            ProviderLocatorTests.PutPlugin();
            var port = CameraStandIn.FreeTcpPort();
            var connection = new ConnectionData(new EndPoint { Host = "127.0.0.1", Port = port }, "root", Password, ServiceVersion.Media1);
            var provider = TenantInstance<ProviderLocator>.Instance.CreateProvider<IDeviceProvider>(ProviderIdentifier.Onvif);
            var client = new DeviceWCFClient(connection, new JALNOBEX.Log.NullLog(), false);

            await Assert.ThrowsAnyAsync<Exception>(() => provider.Initialize(connection, false));
            await Assert.ThrowsAnyAsync<Exception>(() => client.Initialize());

            using (var camera = new CameraStandIn("root", Password, CameraStandIn.FreeUdpPort(), port))
            {
                Assert.NotNull(await provider.Initialize(connection, false));
                Assert.Equal("OnvifCamera stand-in", (await provider.GetDeviceInformationAsync()).ModelName);
                await client.Initialize();
                Assert.Equal("OnvifCamera stand-in", client.DeviceInfo?.ModelName);
                provider.Dispose();
                client.Dispose();
            }
        }

        /// <summary>
        /// Runs the caller's lines until the condition holds (30 s at most), then stops and removes
        /// the stream: the frames' types and, for key frames, the frame composed as Annex B.
        /// </summary>
        private static async Task<List<(FrameType Type, byte[] AnnexB)>> Stream(CameraStandIn camera, CommunicationProtocol protocol, string password,
            Func<List<(FrameType Type, byte[] AnnexB)>, bool> until)
        {
            ProviderLocatorTests.PutPlugin();
            var gw = TenantLocator.Resolve<BaseGateway>();
            var connection = new ConnectionData(new EndPoint { Host = "127.0.0.1", Port = camera.Port }, "root", Password, ServiceVersion.Media1);
            using (var device = await gw.CreateDeviceHandler(connection, ProviderIdentifier.Onvif))
            {
                var receiver = new Receiver
                {
                    Token = "Profile_1",
                    mediaType = MediaType.VIDEO,
                    Uris = await device.DeviceProvider.GetStreamUri("Profile_1"),
                    user = new User { Name = "root", Password = password },
                    transportInfo = new TransportInfo { ProtocolType = protocol, PortRange = new Range<int>(5000, 9990) },
                };
                var frames = new List<(FrameType, byte[])>();
                var token = gw.AddStream(receiver, MediaType.VIDEO, null, ProviderIdentifier.Onvif);
                gw.StartStream(token).onFrame += frame =>
                {
                    byte[] annexB = null;
                    if (frame.IsKeyFrame)
                    {
                        annexB = new byte[frame.Size + 64];
                        Array.Resize(ref annexB, frame.ComposeFrame(annexB, annexB.Length, out _));
                    }
                    lock (frames)
                        frames.Add((frame.Type, annexB));
                };
                SpinWait.SpinUntil(() => { lock (frames) return until(frames); }, 30000);
                gw.StopStream(token);
                gw.RemoveStream(token, null);
                lock (frames)
                    return frames.ToList();
            }
        }

        /// <summary>Where the NAL unit of that header byte starts after a start code, or -1.</summary>
        private static int IndexOf(byte[] annexB, byte nalHeader)
        {
            for (var i = 0; i + 4 < annexB.Length; i++)
                if (annexB[i] == 0 && annexB[i + 1] == 0 && annexB[i + 2] == 0 && annexB[i + 3] == 1 && annexB[i + 4] == nalHeader)
                    return i;
            return -1;
        }
    }
}
