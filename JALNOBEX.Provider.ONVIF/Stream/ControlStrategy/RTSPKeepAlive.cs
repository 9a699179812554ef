/*
 * Keeps an RTSP session alive with a one-shot timer that sends GET_PARAMETER, or SET_PARAMETER if
 * that is the only one of the two that the session supports, and then re-arms itself. The interval
 * is half of (timeout − 5000) ms with a floor of 1000 ms: 60000 gives 27500, and 6000 gives 1000.
 * A terminated connection, an unsupported session or a timer failure disposes the timer. Other
 * errors are logged and the timer fires again later.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF.Stream.ControlStrategy
{
    public class RTSPKeepAlive : IDisposable
    {
        readonly int keepAliveTimeOut;
        readonly RTSP rtsp;
        readonly ILogger log;
        readonly string sourceName;
        public Timer keepAliveTimer { get; set; }
        /// <summary>
        /// Guards keepAliveTimer so that Dispose and re-arming do not overlap.
        /// </summary>
        readonly object timerLocker = new object();

        public RTSPKeepAlive(RTSP rtsp, string sourceName, int timeout, ILogger log)
        {
            this.rtsp = rtsp;
            this.log = log;
            this.sourceName = sourceName;
            this.keepAliveTimeOut = Math.Max((timeout - 5000) / 2, 1000);
            // The period is Infinite, so each firing is armed again by OnKeepAlive, and one
            // keep-alive finishes before the next starts.
            keepAliveTimer = new Timer(async (e) => { await OnKeepAlive(e); }, null, this.keepAliveTimeOut, System.Threading.Timeout.Infinite);
        }

        public void Stop()
        {
            SetKeepAliveTimer(System.Threading.Timeout.Infinite);
        }

        void SetKeepAliveTimer(int timeOut)
        {
            lock (timerLocker)
            {
                var timer = this.keepAliveTimer;
                // After Dispose the timer is null, so Stop and re-arming do nothing.
                if (timer == null) return;
                timer.Change(timeOut, System.Threading.Timeout.Infinite);
            }
        }

        public async Task OnKeepAlive(object source)
        {
            if (this.rtsp == null)
            {
                Dispose();
                return;
            }
            try
            {
                if ((rtsp.commandOptions & RTSP.Options.GET_PARAMETER) != 0)
                    await rtsp.GET_PARAMETER(60000);
                else if ((rtsp.commandOptions & RTSP.Options.SET_PARAMETER) != 0)
                    await rtsp.SET_PARAMETER(60000);
                else
                {
                    log.Info($"RTSP Abort keep-alive - No Command Option {sourceName}");
                    Dispose();
                    return;
                }
            }
            catch (RtspConnectionWasTerminateException)
            {
                log.Info($"RTSP keep-alive was Terminate - {sourceName}");
                Dispose();
                return;
            }
            catch (Exception ex)
            {
                // Other failures are only logged, so the timer below is still re-armed and the
                // keep-alive is tried again.
                log.Warn($"RTSP keep-alive failed - {sourceName} - {ex.Message}");
            }

            try
            {
                SetKeepAliveTimer(keepAliveTimeOut);
            }
            catch (Exception ex)
            {
                log.Warn($"RTSP keep-alive set timer fail- {sourceName} - {ex.Message}");
                Dispose();
            }
        }

        public void Dispose()
        {
            lock (timerLocker)
            {
                this.keepAliveTimer?.Dispose();
                keepAliveTimer = null;
            }
        }
    }
}
