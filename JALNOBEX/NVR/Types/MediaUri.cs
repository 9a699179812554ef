namespace JALNOBEX.NVR.Types
{
    public class MediaUri
    {
        /// <summary>
        /// Address of the media stream.
        /// </summary>
        public string URI { get; set; }
        /// <summary>
        /// Indicates if the Uri is only valid once. If ‘true’ the Uri becomes invalid after the first RTSP connection.
        /// The usage of the Uri for other protocols than RTSP shall also trigger the invalidation of it.
        /// </summary>
        public bool InvalidAfterConnect { get; set; }

        /// <summary>
        /// Indicates if the Uri is only valid until the media resource is rebooted. 
        /// The way a client can get a new Uri is implementation defined.
        /// </summary>
        public bool InvalidAfterReboot { get; set; }

        /// <summary>
        /// Duration how long the Uri is valid. This parameter shall be set to PT0S to indicate that 
        /// this Uri is always valid. 
        /// If the Timeout is not set, the Uri shall be always valid(Please refer to
        /// the RTSP specification for further details).
        /// </summary>
        public string Timeout { get; set; }
    }
}
