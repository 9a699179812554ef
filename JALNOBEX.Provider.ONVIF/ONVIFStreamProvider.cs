/*
 * Wraps one RTSP media session behind the provider contract. StartStream first clears any earlier
 * session, then builds an RtpFrameBuilder for the media type, a transport that feeds packets into
 * that builder, and an RTSPControlStrategy that runs the RTSP exchange using both. The provider's
 * onFrame and onDescribe delegates are attached to the builder and strategy, and detached again in
 * CleanStream before those objects are stopped and released. A failure during start is not
 * rethrown and is reported through onAbort with false.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class ONVIFStreamProvider : IStreamProvider, IBaseEventProvider
    {
        private string url;
        private IStreamControlStrategy controlStartegy;
        private RtpFrameBuilder frameBuilder;

        private ILogger _log = new NullLog();

        public ILogger log
        {
            private get
            {
                return _log;
            }
            set
            {
                _log = value;
            }
        }

        public event OnDescribe onDescribe;
        public event OnFrame onFrame;
        public event OnEvent onEvent;
        public event OnAbort onAbort;

        private object lockerObj = new object();

        public ControlSessionInfo GetSessionInfo(Uri url, User user)
        {
            // The lock only serializes GetSessionInfo calls on this instance, and the probe opens
            // its own short-lived connection without touching the running stream.
            lock (lockerObj)
            {
                return RTSPControlStrategy.GetControlInfo(url, user, log);
            }
        }

        public DateTime GetLastReceiveTime()
        {
            // The builder is null before StartStream and after CleanStream, so calling this
            // outside a running stream throws.
            if (frameBuilder == null)
            {
                throw new Exception($"ONVIFStreamProvider - GetLastReceiveTime, frameBuilder is null");
            }

            return frameBuilder.LastPacketRcvTime;
        }

        public async Task StartStream(IFrameFactory factory, Uri url, User user, MediaType mediaType, TransportInfo transportInfo)
        {
            try
            {
                // Calling CleanStream first lets StartStream be called again on the same instance
                // without leaving the earlier strategy and builder running.
                await CleanStream();

                log.Info($"ONVIFStreamProvider: StartStream: - {url}");

                this.url = url.ToString();

                frameBuilder = new RtpFrameBuilder(factory, mediaType, this.url, log);
                // This adds the delegate value held right now, so handlers subscribed to the
                // provider afterwards are not reached by this builder.
                frameBuilder.onFrame += onFrame;

                var transport = ReceiveRTPBase.TransportFactory(transportInfo.ProtocolType, frameBuilder, url.ToString(), transportInfo.PortRange, log);
                controlStartegy = new RTSPControlStrategy(url, mediaType, user, transportInfo, transport, frameBuilder, log);
                controlStartegy.onDescribe += onDescribe;

                await controlStartegy.Start();
            }
            catch (Exception)
            {
                // Any objects created before the failure stay assigned until the next StopStream
                // or CleanStream releases them.
                onAbort?.Invoke(false);
            }
        }

        public async Task StopStream()
        {
            log.Info($"ONVIFStreamProvider: StopStream: - {url}");
            await CleanStream();
        }

        /// <summary>
        /// The strategy is stopped before the builder is disposed because its Stop disposes the
        /// transport that pushes packets into the builder.
        /// </summary>
        public async Task CleanStream()
        {
            if (controlStartegy != null)
            {
                controlStartegy.onDescribe -= onDescribe;
                await controlStartegy.Stop();
                controlStartegy = null;
            }

            if (frameBuilder != null)
            {
                frameBuilder.onFrame -= onFrame;
                frameBuilder.Dispose();
                frameBuilder = null;
            }
        }
    }
}
