using System;

namespace JALNOBEX.NVR.Types
{
    public class TrackEx
    {
        /// <summary>
        /// Track information
        /// </summary>
        public Track TrackInfo { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time of the first recording on this track.
        /// </value>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time of the last recording on the track.
        /// </value>
        public DateTime? EndTime { get; set; }
    }
}
