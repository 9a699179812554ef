/*
 * Sends audio back to a device through a control strategy instead of handling RTSP itself.
 * StartStream builds a transport with SendRTPBase.TransportFactory from the caller's
 * TransportInfo, wraps it in an RTSPControlStrategy for AUDIO_BACK media, and starts it while
 * holding lockerObj. DispatchBuffer forwards raw buffers to that transport, while DispatchFrame
 * and CheckIfAudioOutExists throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR;


namespace JALNOBEX.Provider.ONVIF
{
    public class ONVIF_OutStreamProvider : IAudioOutProvider
    {
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }
        object lockerObj = new object();
        private ILogger _log = new NullLog();
        private IStreamControlStrategy ControlStartegy;
        SendRTPBase transport;
        public  ONVIF_OutStreamProvider()
        {
           
        }

        #region abstract
        /// <summary>
        /// Before the first StartStream, the transport is null and buffers are dropped.
        /// </summary>
        public void DispatchBuffer(byte[] buffer, int size)
        {
            transport?.DispatchBuffer(buffer,size);
        }

        public void DispatchFrame(Frame frame)
        {
               throw new NotSupportedException();
        }
        #endregion
        public Task<bool> CheckIfAudioOutExists(Uri uri, User user)
        {
            throw new NotSupportedException();
        }
        public async Task<bool> StartStream(Uri url, User user, TransportInfo transportInfo)
        {
            lock (lockerObj)
            {
                try
                {
           
                    transport = SendRTPBase.TransportFactory(transportInfo.ProtocolType,url.ToString(), transportInfo.PortRange);
                    ControlStartegy = new RTSPControlStrategy(url, MediaType.AUDIO_BACK, user, transportInfo, transport, null, log);
              
                    ControlStartegy.Start().WaitForFinish();
                }
                catch (Exception)
                {
                    // A start failure is reported through onAbort(false); the returned task
                    // yields false.
                    onAbort?.Invoke(false);
                    return false;
                }
            }

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Stops the strategy if there is one, then clears it, so a repeated call does nothing and
        /// still returns true.
        /// </summary>
        public async Task<bool> StopStream()
        {
            if (ControlStartegy != null)
            {
                await ControlStartegy.Stop();
            }
            ControlStartegy = null;
            return await Task.FromResult(true); 
        }

        /// <summary>
        /// Handlers added to onEvent are discarded.
        /// </summary>
        public event OnEvent onEvent { add { } remove { } }

        public event OnAbort onAbort;
    }
}
