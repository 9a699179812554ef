namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Holds information about video source capabilities.
    /// </summary>
    public class VideoSourceCapabilities
    {
        /// <summary>
        /// Gets or sets the total number of streams.
        /// </summary>
        /// <value>
        /// The total number of streams.
        /// </value>
        public int TotalNumberOfStreams { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of concurrent jpeg streams.
        /// </summary>
        /// <value>
        /// The maximum jpeg streams.
        /// </value>
        public int MaxJPEGStreams { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of concurrent H264 streams.
        /// </summary>
        /// <value>
        /// The maximum H264 streams.
        /// </value>
        public int MaxH264Streams { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of concurrent H265 streams.
        /// </summary>
        /// <value>
        /// The maximum H265 streams.
        /// </value>
        public int MaxH265Streams { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of concurrent MPEG4 streams.
        /// </summary>
        /// <value>
        /// The maximum MPEG4 streams.
        /// </value>
        public int MaxMPEG4Streams { get; set; }
    }
}
