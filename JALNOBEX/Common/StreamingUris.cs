using System;

namespace JALNOBEX.Common
{
    /// <summary>
    /// The addresses one media profile streams at, one per transport: RTP over UDP (unicast or
    /// multicast), RTSP (RTP interleaved over TCP), RTSP tunnelled over HTTP, and over HTTPS. A
    /// transport the device does not offer stays null.
    /// </summary>
    public class StreamingUris
    {
        public Uri udpUri { get; set; }
        public Uri rtspUri { get; set; }
        public Uri httpUri { get; set; }
        public Uri httpsUri { get; set; }
    }

    /// <summary>
    /// Helpers of StreamingUris.
    /// </summary>
    public static class StreamingUrisExtension
    {
        /// <summary>
        /// True when there are no addresses at all (also for null).
        /// </summary>
        public static bool IsEmpty(this StreamingUris uris)
        {
            return uris == null || (uris.udpUri == null && uris.rtspUri == null && uris.httpUri == null && uris.httpsUri == null);
        }
    }
}
